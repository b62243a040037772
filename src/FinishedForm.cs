using System;
using System.Windows.Forms;

namespace MiniLoadNG
{
    /// <summary>
    /// Tells that the download has finished. OK, Enter and Esc close it.
    /// </summary>
    internal class FinishedForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label LBL_Finished;
        private Button BTN_OK;

        public FinishedForm()
        {
            InitializeComponent();
            Text = AppInfo.GetWindowTitle("Download finished");
        }

        private void BTN_OK_Click(object sender, EventArgs e)
        {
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
            LBL_Finished = new Label();
            BTN_OK = new Button();
            SuspendLayout();

            LBL_Finished.AutoSize = true;
            LBL_Finished.Location = new System.Drawing.Point(12, 15);
            LBL_Finished.Name = "LBL_Finished";
            LBL_Finished.Size = new System.Drawing.Size(160, 15);
            LBL_Finished.TabIndex = 0;
            LBL_Finished.Text = "The download has finished.";

            BTN_OK.DialogResult = DialogResult.OK;
            BTN_OK.Location = new System.Drawing.Point(148, 44);
            BTN_OK.Name = "BTN_OK";
            BTN_OK.Size = new System.Drawing.Size(90, 28);
            BTN_OK.TabIndex = 1;
            BTN_OK.Text = "&OK";
            BTN_OK.UseVisualStyleBackColor = true;
            BTN_OK.Click += BTN_OK_Click;

            AcceptButton = BTN_OK;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = BTN_OK;
            ClientSize = new System.Drawing.Size(250, 84);
            Controls.Add(BTN_OK);
            Controls.Add(LBL_Finished);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FinishedForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Download finished";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
