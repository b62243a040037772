/*
 * Shows a small fixed dialog that runs the yt-dlp update check once it is displayed, copies the
 * result into two read-only properties, then closes itself so the caller can read them.
 */
using System;
using System.Windows.Forms;

namespace MiniLoadNG
{
    internal class YtDlpUpdateStatusForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label LBL_Status;

        public YtDlpUpdateStatusForm()
        {
            InitializeComponent();
            Text = "Checking for YT DLP updates";
        }

        public bool UpdateWasDownloaded { get; private set; }

        public bool CheckWasAttempted { get; private set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Queuing the check delays it until OnShown has returned, so the form is already
            // visible while the blocking call runs.
            BeginInvoke(new Action(RunUpdateCheck));
        }

        private void RunUpdateCheck()
        {
            YtDlpUpdateCheckResult result = YtDlpUpdateChecker.CheckNow();
            CheckWasAttempted = result.CheckWasAttempted;
            UpdateWasDownloaded = result.UpdateWasDownloaded;
            // Close comes only after both properties are set.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LBL_Status = new Label();
            SuspendLayout();

            LBL_Status.AutoSize = true;
            LBL_Status.Location = new System.Drawing.Point(12, 12);
            LBL_Status.Name = "LBL_Status";
            LBL_Status.Size = new System.Drawing.Size(182, 15);
            LBL_Status.TabIndex = 0;
            LBL_Status.Text = "Checking for YT DLP updates...";

            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(230, 42);
            ControlBox = false;
            Controls.Add(LBL_Status);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "YtDlpUpdateStatusForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Checking for YT DLP updates";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
