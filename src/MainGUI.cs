/*
 * Main window that takes a URL and a format choice, keeps the choice and output folder in
 * AppSettings, and starts downloads. A single URL goes through StartDownload, which builds
 * arguments with YtDlpCommandBuilder, creates the output folder, then runs a DownloadSession
 * inside a modal DownloadStatusForm. Queued links go through MultipleLinksDownloadRunner using the
 * shared _multipleLinksState. While a child dialog is open, its Shown handler hides this window,
 * and its FormClosed handler or the code after ShowDialog brings it back.
 * _keepMainWindowHiddenAfterDownloadStatus passes state from the status form's FormClosed handler
 * to StartDownload.
 */
using System;
using System.Windows.Forms;

namespace MiniLoadNG
{
    public partial class MainGUI : Form
    {
        private readonly AppSettings _settings;
        /// <summary>
        /// One state object lives as long as the window, so links entered in the multiple-links
        /// dialog stay pending after it closes and StartSmartDownload can run them later.
        /// </summary>
        private readonly MultipleLinksState _multipleLinksState = new MultipleLinksState();

        /// <summary>
        /// Reset to false before each status dialog and set to true only when that download
        /// succeeded, so the FormClosed handler leaves this window hidden and StartDownload
        /// re-shows it after ShowDialog returns.
        /// </summary>
        private bool _keepMainWindowHiddenAfterDownloadStatus;

        public MainGUI()
        {
            // Loaded before anything else so _settings is set before MainGUI_Load checks a radio
            // button, whose CheckedChanged handler writes to it.
            _settings = AppSettings.Load();
            
            InitializeComponent();
            Text = AppInfo.AppTitle;
        }

        private void MainGUI_Load(object sender, EventArgs e)
        {
            // The stored int is cast without a range check; an unknown value such as 7 hits the
            // default branch. Checking that radio raises CheckedChanged, which saves
            // OriginalFormat's index back, so the setting is normalised.
            ApplySelectedMode((DownloadMode)_settings.SelectedFormatIndex);
            BOX_URL.Focus();            
        }

        private void BTN_Download_Click(object sender, EventArgs e)
        {
            // Enter also lands here because BTN_Download is the form's AcceptButton.
            StartSmartDownload();
        }

        private void BTN_DLChannel_Click(object sender, EventArgs e)
        {
            StartDownload(true);
        }

        private void BTN_DLFile_Click(object sender, EventArgs e)
        {
            // The dialog gets the current mode and folder plus the shared state object, so its
            // edits survive between openings.
            using (var dialog = new MultipleLinksForm(
                GetSelectedMode(),
                _settings.OutputFolder,
                _multipleLinksState))
            {
                try
                {
                    // The handlers hide this window while the dialog is open and restore it on
                    // close. They are detached in finally even if ShowDialog throws.
                    dialog.Shown += MultipleLinksForm_Shown;
                    dialog.FormClosed += MultipleLinksForm_FormClosed;
                    dialog.ShowDialog(this);
                }
                finally
                {
                    dialog.Shown -= MultipleLinksForm_Shown;
                    dialog.FormClosed -= MultipleLinksForm_FormClosed;
                }
            }            
        }

        private void BTN_OutputFolder_Click(object sender, EventArgs e)
        {
            using (var dialog = new OutputFolderForm(_settings.OutputFolder))
            {
                dialog.ShowDialog(this);

                // Compared ignoring case, so "C:\Music" and "c:\music" count as the same folder
                // and nothing is saved.
                if (string.Equals(
                    _settings.OutputFolder,
                    dialog.SelectedOutputFolder,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                _settings.OutputFolder = dialog.SelectedOutputFolder;
                SaveSettings();
            }
        }

        private void FormatRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Switching options raises this event twice, once for the radio being unchecked and
            // once for the one being checked. The unchecked call is skipped so settings are saved
            // once per change.
            var radio = sender as RadioButton;

            if (radio == null || !radio.Checked)
            {
                return;
            }

            _settings.SelectedFormatIndex = (int)GetSelectedMode();
            SaveSettings();
        }

        private void BTN_Help_Click(object sender, EventArgs e)
        {
            string error;

            if (!ExternalTools.TryOpenReadme(out error))
            {
                SoundEffects.PlayError();

                MessageBox.Show(
                    this,
                    error,
                    "Help error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void LNK_Website_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string error;

            if (!ExternalTools.TryOpenWebsite(out error))
            {
                MessageBox.Show(
                    this,
                    error,
                    AppInfo.GetWindowTitle("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void BTN_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+U focuses the URL box and also selects its text. Returning true stops the key
            // from being processed further.
            if (keyData == (Keys.U | Keys.Alt))
            {
                BOX_URL.Focus();
                BOX_URL.SelectAll();
                return true;
            }

            if (keyData == (Keys.W | Keys.Alt))
            {
                // Alt+W calls the link handler directly with an args object built from a null
                // link.
                LNK_Website_LinkClicked(LNK_Website, new LinkLabelLinkClickedEventArgs(null));
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void StartDownload(bool isPlaylistDownload)
        {
            // Trimmed first, so a whitespace-only box counts as empty and shows the prompt.
            string inputUrl = BOX_URL.Text.Trim();

            if (string.IsNullOrEmpty(inputUrl))
            {
                MessageBox.Show(
                    this,
                    "Before starting the download, paste a link first.",
                    "Where you go!",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                BOX_URL.Focus();
                return;
            }

            var selectedMode = GetSelectedMode();

            string arguments = isPlaylistDownload
                ? YtDlpCommandBuilder.BuildPlaylistDownloadArguments(
                    selectedMode,
                    inputUrl,
                    _settings.OutputFolder)
                : YtDlpCommandBuilder.BuildMainDownloadArguments(
                    selectedMode,
                    inputUrl,
                    _settings.OutputFolder);

            // Thumbnails are requested only for the two MP3 modes.
            bool includeThumbnail =
                selectedMode == DownloadMode.Mp3_256Kbps ||
                selectedMode == DownloadMode.Mp3_128Vbr;

            try
            {
                // Succeeds when the folder already exists. Any failure, such as a bad path or
                // denied access, shows its message and aborts before a session is created.
                System.IO.Directory.CreateDirectory(_settings.OutputFolder);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    this,
                    ex.Message,
                    AppInfo.GetWindowTitle("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }

            // Both objects are disposed when the block exits, including the early return when
            // starting fails.
            using (var session = new DownloadSession(arguments, includeThumbnail))
            using (var statusForm = new DownloadStatusForm(session))
            {
                string startError;

                // The download is started before the dialog is shown. If it fails to start, the
                // dialog never appears and this window stays visible.
                if (!statusForm.StartDownload(out startError))
                {
                    MessageBox.Show(
                        this,
                        startError,
                        AppInfo.GetWindowTitle("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

                    return;
                }

                try
                {
                    // The field is shared across runs, so it is cleared before each dialog.
                    _keepMainWindowHiddenAfterDownloadStatus = false;

                    statusForm.Shown += DownloadStatusForm_Shown;
                    statusForm.FormClosed += DownloadStatusForm_FormClosed;
                    statusForm.DownloadFinishedNotificationRequested += DownloadStatusForm_DownloadFinishedNotificationRequested;

                    statusForm.ShowDialog(this);
                }
                finally
                {
                    statusForm.Shown -= DownloadStatusForm_Shown;
                    statusForm.FormClosed -= DownloadStatusForm_FormClosed;
                    statusForm.DownloadFinishedNotificationRequested -= DownloadStatusForm_DownloadFinishedNotificationRequested;
                }

                // On success the FormClosed handler left this window hidden. It is shown and
                // activated here, after ShowDialog returns. The Visible check covers the case
                // where the finished notification already showed it.
                if (statusForm.DownloadFinishedSuccessfully)
                {
                    if (!Visible)
                    {
                        Show();
                    }

                    Activate();
                }
            }

            BOX_URL.Focus();
        }

        private void StartSmartDownload()
        {
            // Uses the same whitespace rule as StartDownload's trim. Both filled: ask the user
            // (Yes runs the links, No runs the URL, Cancel does nothing). Only links pending: run
            // them. Otherwise run the single URL, which shows the prompt when the box is empty.
            bool hasMainUrl = !string.IsNullOrWhiteSpace(BOX_URL.Text);
            bool hasPendingMultipleLinks =
                MultipleLinksDownloadRunner.HasPendingLinks(_multipleLinksState);

            if (hasMainUrl && hasPendingMultipleLinks)
            {
                DialogResult result = MessageBox.Show(
                    this,
                    "Both single URL and multiple links are filled. Yes downloads multiple links. No downloads the single URL.",
                    "Select download source",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    RunMultipleLinksFromMainWindow();
                    return;
                }

                if (result == DialogResult.No)
                {
                    StartDownload(false);
                }

                return;
            }

            if (hasPendingMultipleLinks)
            {
                RunMultipleLinksFromMainWindow();
                return;
            }

            StartDownload(false);
        }

        private void RunMultipleLinksFromMainWindow()
        {
            // TryRun's result is ignored. This window is made visible and activated afterwards in
            // every case.
            MultipleLinksDownloadRunner.TryRun(
                this,
                GetSelectedMode(),
                _settings.OutputFolder,
                _multipleLinksState);

            if (!Visible)
            {
                Show();
            }

            Activate();
        }

        private void SaveSettings()
        {
            try
            {
                // A failed save is swallowed. The values stay in effect in memory for this session
                // and the user is not told.
                _settings.Save();
            }
            catch
            {
            }
        }

        private DownloadMode GetSelectedMode()
        {
            // If no radio is checked, OriginalFormat is returned.
            if (RB_BestAudio.Checked)
            {
                return DownloadMode.BestAudio;
            }

            if (RB_Mp3_128.Checked)
            {
                return DownloadMode.Mp3_128Vbr;
            }

            if (RB_Mp3_256.Checked)
            {
                return DownloadMode.Mp3_256Kbps;
            }

            return DownloadMode.OriginalFormat;
        }

        private void ApplySelectedMode(DownloadMode mode)
        {
            switch (mode)
            {
                case DownloadMode.BestAudio:
                    RB_BestAudio.Checked = true;
                    break;

                case DownloadMode.Mp3_128Vbr:
                    RB_Mp3_128.Checked = true;
                    break;

                case DownloadMode.Mp3_256Kbps:
                    RB_Mp3_256.Checked = true;
                    break;

                default:
                    RB_OriginalFormat.Checked = true;
                    break;
            }
        }

        private void MultipleLinksForm_Shown(object sender, EventArgs e)
        {
            Hide();
        }

        private void MultipleLinksForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Show();
            Activate();
        }

        private void DownloadStatusForm_Shown(object sender, EventArgs e)
        {
            Hide();
        }

        private void DownloadStatusForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            var statusForm = sender as DownloadStatusForm;

            // Only a successful download sets the flag, which stops the Show below. StartDownload
            // then re-shows the window itself.
            if (statusForm != null && statusForm.DownloadFinishedSuccessfully)
            {
                _keepMainWindowHiddenAfterDownloadStatus = true;
            }

            if (_keepMainWindowHiddenAfterDownloadStatus)
            {
                return;
            }

            Show();
            Activate();
        }

        private void DownloadStatusForm_DownloadFinishedNotificationRequested(object sender, EventArgs e)
        {
            // If the sender is not a Form, the finished dialog is owned by this window instead.
            var statusForm = sender as Form;

            using (var finishedForm = new FinishedForm())
            {
                // When the finished dialog closes, the status form is hidden and the main window
                // is shown, so the user returns to the main window before the status dialog
                // finishes closing.
                finishedForm.FormClosing += (finishedSender, finishedArgs) =>
                {
                    if (statusForm != null && statusForm.Visible)
                    {
                        statusForm.Hide();
                    }

                    if (!Visible)
                    {
                        Show();
                    }
                };

                finishedForm.ShowDialog(statusForm ?? this);
            }
        }
    }
}
