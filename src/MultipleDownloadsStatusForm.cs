/*
 * Shows the progress of a multi-link download run by a DownloadSession. The constructor subscribes
 * to the session's output, progress and completion events, and StartDownload then starts the
 * session. Each handler first moves itself onto the UI thread. Output lines are appended to the
 * log and passed to the tracker, which reports when a new link begins and the overall percentage.
 * While the session runs, any attempt to close the form becomes a confirmation prompt instead;
 * _canClose lets the close go through once completion has been handled. On close the handlers are
 * detached and the session is disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MiniLoadNG
{
    internal class MultipleDownloadsStatusForm : Form
    {
        /// <summary>
        /// OnFormClosed disposes this session, so the form owns it from construction on.
        /// </summary>
        private readonly DownloadSession _session;
        private readonly MultipleDownloadsProgressTracker _tracker;
        /// <summary>
        /// Set once completion has been handled or the session has finished successfully, so that
        /// OnFormClosing stops turning closes into cancellation prompts.
        /// </summary>
        private bool _canClose;
        private IContainer components;
        private TextBox BOX_Output;
        private Label LBL_Status;
        private Label LBL_CurrentFile;
        private ProgressBar PB_CurrentFile;
        private Label LBL_OperationProgress;
        private ProgressBar PB_OperationProgress;
        private Button BTN_Cancel;

        public MultipleDownloadsStatusForm(DownloadSession session, int totalItems)
        {
            _session = session;
            _tracker = new MultipleDownloadsProgressTracker(totalItems);
            InitializeComponent();
            Text = AppInfo.GetWindowTitle("Multiple downloads status");
            // Subscribing before StartDownload ensures that events raised as soon as the session
            // starts reach the form.
            _session.OutputReceived += Session_OutputReceived;
            _session.ProgressChanged += Session_ProgressChanged;
            _session.Completed += Session_Completed;
        }

        /// <summary>
        /// True only after a completion that was not cancelled and had exit code 0; callers read it
        /// once the dialog has closed.
        /// </summary>
        public bool DownloadFinishedSuccessfully { get; private set; }

        /// <summary>
        /// If the session fails to start, this returns false with the session's message and the UI
        /// stays in its "Preparing download..." state; on success it plays the start sound and
        /// resets the operation bar to 0.
        /// </summary>
        public bool StartDownload(out string errorMessage)
        {
            if (!_session.TryStart(out errorMessage))
            {
                return false;
            }

            SoundEffects.PlayDownloadStarted();
            LBL_Status.Text = "Download in progress";
            LBL_CurrentFile.Text = "Current file download";
            UpdateOperationProgress(0);
            return true;
        }

        /// <summary>
        /// Closing through the title bar or Alt+F4 while the session runs is cancelled and becomes
        /// the interrupt prompt. Session_Completed sets _canClose before it calls Close, so its own
        /// close passes through here.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_canClose || !_session.IsRunning)
            {
                base.OnFormClosing(e);
                return;
            }

            e.Cancel = true;
            RequestCancellation();
        }

        /// <summary>
        /// After completion Session_Completed relabels this button "Close". The same button
        /// therefore either closes the form or asks whether to interrupt.
        /// </summary>
        private void BTN_Cancel_Click(object sender, EventArgs e)
        {
            if (!_session.IsRunning)
            {
                Close();
                return;
            }

            RequestCancellation();
        }

        private void Session_OutputReceived(object sender, DownloadOutputReceivedEventArgs e)
        {
            // Session events may arrive on a worker thread. BeginInvoke queues the same handler
            // with the same arguments on the UI thread without blocking the sender, and on that
            // second call InvokeRequired is false.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DownloadOutputReceivedEventArgs>(Session_OutputReceived), sender, e);
                return;
            }

            AppendOutputLine(e.Line);

            int linkNumber;
            int processedLinks;
            int operationPercent;
            // Only lines the tracker recognises as the start of a new link reset the per-file bar
            // and update the status, for example to "Processing link 3 of 5".
            if (_tracker.TryProcessOutputLine(e.Line, out linkNumber, out processedLinks, out operationPercent))
            {
                ResetCurrentFileProgress();
                LBL_Status.Text = "Processing link " + linkNumber + " of " + _tracker.TotalItems;
                UpdateOperationProgress(operationPercent);
            }
        }

        private void Session_ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DownloadProgressChangedEventArgs>(Session_ProgressChanged), sender, e);
                return;
            }

            // The designer starts this bar as Marquee; it switches to Continuous once a real
            // percentage arrives.
            PB_CurrentFile.Style = ProgressBarStyle.Continuous;
            // e.Percent must lie within the bar's default 0 to 100 range, or the assignment
            // throws.
            PB_CurrentFile.Value = e.Percent;
            LBL_CurrentFile.Text = "Current file download: " + e.Percent + "%";
        }

        private void Session_Completed(object sender, DownloadCompletedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<object, DownloadCompletedEventArgs>(Session_Completed), sender, e);
                return;
            }

            // There are three outcomes. On cancel, the form stays open. On exit code 0, the form
            // records success and closes itself. Any other exit code keeps the form open with an
            // error status.
            if (e.WasCanceled)
            {
                LBL_Status.Text = "Download interrupted";
            }
            else if (e.ExitCode == 0)
            {
                PB_CurrentFile.Style = ProgressBarStyle.Continuous;
                PB_CurrentFile.Value = 100;
                LBL_CurrentFile.Text = "Current file download: 100%";
                UpdateOperationProgress(_tracker.CompleteOperation());
                LBL_Status.Text = "Download finished";
                DownloadFinishedSuccessfully = true;
                SoundEffects.PlayDownloadFinished();
                // Set before Close so that OnFormClosing lets this close through instead of
                // prompting.
                _canClose = true;
                Close();
                return;
            }
            else
            {
                LBL_Status.Text = "Download ended with an error";
            }

            // On the cancel and error paths, the button is re-enabled (RequestCancellation
            // disables it) and relabelled, so the user closes the form manually.
            BTN_Cancel.Text = "Close";
            BTN_Cancel.Enabled = true;
            _canClose = true;
        }

        private void RequestCancellation()
        {
            // Once a cancel has been requested, repeated clicks or close attempts return here
            // without prompting again.
            if (_session.CancellationRequested)
            {
                return;
            }

            DialogResult result = MessageBox.Show(
                this,
                "Are you sure to interrupt the current download?",
                "Interrupt download",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (result != DialogResult.Yes)
            {
                // The session may stop while the prompt is open; if it finished successfully,
                // declining still closes the form.
                if (!_session.IsRunning && DownloadFinishedSuccessfully)
                {
                    _canClose = true;
                    Close();
                }

                return;
            }

            // Disabling the button blocks a second request until Session_Completed re-enables it.
            BTN_Cancel.Enabled = false;
            LBL_Status.Text = "Cancelling download...";
            _session.Cancel();
        }

        private void AppendOutputLine(string line)
        {
            // A separator is added only between lines, so the log never starts with a blank line.
            if (BOX_Output.TextLength > 0)
            {
                BOX_Output.AppendText(Environment.NewLine);
            }

            BOX_Output.AppendText(line);
        }

        private void ResetCurrentFileProgress()
        {
            PB_CurrentFile.Style = ProgressBarStyle.Continuous;
            PB_CurrentFile.Value = 0;
            LBL_CurrentFile.Text = "Current file download: 0%";
        }

        private void UpdateOperationProgress(int percent)
        {
            PB_OperationProgress.Style = ProgressBarStyle.Continuous;
            // Same 0 to 100 limit as the per-file bar.
            PB_OperationProgress.Value = percent;
            LBL_OperationProgress.Text = "Operation progress: " + percent + "%";
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Handlers are detached before the session is disposed, so the disposed session holds
            // no references back to this form.
            _session.OutputReceived -= Session_OutputReceived;
            _session.ProgressChanged -= Session_ProgressChanged;
            _session.Completed -= Session_Completed;
            _session.Dispose();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            BOX_Output = new TextBox();
            LBL_Status = new Label();
            LBL_CurrentFile = new Label();
            PB_CurrentFile = new ProgressBar();
            LBL_OperationProgress = new Label();
            PB_OperationProgress = new ProgressBar();
            BTN_Cancel = new Button();
            SuspendLayout();
            
            BOX_Output.Location = new System.Drawing.Point(12, 35);
            BOX_Output.Multiline = true;
            BOX_Output.Name = "BOX_Output";
            BOX_Output.ReadOnly = true;
            BOX_Output.ScrollBars = ScrollBars.Vertical;
            BOX_Output.Size = new System.Drawing.Size(636, 292);
            BOX_Output.TabIndex = 1;
            
            LBL_Status.AutoSize = true;
            LBL_Status.Location = new System.Drawing.Point(12, 12);
            LBL_Status.Name = "LBL_Status";
            LBL_Status.Size = new System.Drawing.Size(126, 15);
            LBL_Status.TabIndex = 0;
            LBL_Status.Text = "Preparing download...";
            
            LBL_CurrentFile.AutoSize = true;
            LBL_CurrentFile.Location = new System.Drawing.Point(12, 339);
            LBL_CurrentFile.Name = "LBL_CurrentFile";
            LBL_CurrentFile.Size = new System.Drawing.Size(123, 15);
            LBL_CurrentFile.TabIndex = 2;
            LBL_CurrentFile.Text = "Current file download";
            
            PB_CurrentFile.AccessibleDescription = "Shows the current file download percentage.";
            PB_CurrentFile.AccessibleName = "Current file download";
            PB_CurrentFile.Location = new System.Drawing.Point(12, 357);
            PB_CurrentFile.Name = "PB_CurrentFile";
            PB_CurrentFile.Size = new System.Drawing.Size(510, 23);
            PB_CurrentFile.Style = ProgressBarStyle.Marquee;
            PB_CurrentFile.TabIndex = 3;
            PB_CurrentFile.TabStop = true;
            
            LBL_OperationProgress.AutoSize = true;
            LBL_OperationProgress.Location = new System.Drawing.Point(12, 388);
            LBL_OperationProgress.Name = "LBL_OperationProgress";
            LBL_OperationProgress.Size = new System.Drawing.Size(123, 15);
            LBL_OperationProgress.TabIndex = 4;
            LBL_OperationProgress.Text = "Operation progress: 0%";
            
            PB_OperationProgress.AccessibleDescription = "Shows how much of the multiple download operation has been processed.";
            PB_OperationProgress.AccessibleName = "Operation progress";
            PB_OperationProgress.Location = new System.Drawing.Point(12, 406);
            PB_OperationProgress.Name = "PB_OperationProgress";
            PB_OperationProgress.Size = new System.Drawing.Size(510, 23);
            PB_OperationProgress.Style = ProgressBarStyle.Continuous;
            PB_OperationProgress.TabIndex = 5;
            PB_OperationProgress.TabStop = true;
            
            BTN_Cancel.Location = new System.Drawing.Point(528, 387);
            BTN_Cancel.Name = "BTN_Cancel";
            BTN_Cancel.Size = new System.Drawing.Size(120, 42);
            BTN_Cancel.TabIndex = 6;
            BTN_Cancel.Text = "&Cancel download";
            BTN_Cancel.UseVisualStyleBackColor = true;
            BTN_Cancel.Click += BTN_Cancel_Click;
            
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(660, 442);
            Controls.Add(BTN_Cancel);
            Controls.Add(PB_OperationProgress);
            Controls.Add(LBL_OperationProgress);
            Controls.Add(PB_CurrentFile);
            Controls.Add(LBL_CurrentFile);
            Controls.Add(LBL_Status);
            Controls.Add(BOX_Output);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MultipleDownloadsStatusForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Multiple downloads status";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
