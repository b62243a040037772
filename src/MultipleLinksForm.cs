/*
 * Lets the user type or load a list of links for a multi-link download. The text, the loaded file
 * path, the read-only flag and the Clear button's visibility are copied from a shared
 * MultipleLinksState on construction and back to it on start and on close, so reopening the form
 * restores them. Loading a file fills the box and locks it until Clear is pressed. Start download
 * saves the state and hands off to MultipleLinksDownloadRunner.TryRun, and the form closes only if
 * that returns true. Exit and Alt+F4 quit the whole application.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MiniLoadNG
{
    internal class MultipleLinksForm : Form
    {
        private readonly DownloadMode _mode;
        private readonly string _outputFolder;
        /// <summary>
        /// The caller supplies this object and it outlives the form. It is the only place the
        /// form's contents persist between openings.
        /// </summary>
        private readonly MultipleLinksState _state;
        private string _loadedFilePath;
        private IContainer components;
        private Label LBL_Links;
        private TextBox BOX_Links;
        private Button BTN_LoadFile;
        private Button BTN_StartDownload;
        private Button BTN_Back;
        private Button BTN_Clear;
        private Button BTN_Exit;

        public MultipleLinksForm(DownloadMode mode, string outputFolder, MultipleLinksState state)
        {
            _mode = mode;
            _outputFolder = outputFolder;
            _state = state;
            InitializeComponent();
            Text = AppInfo.GetWindowTitle("Download multiple links");
            // Runs after InitializeComponent because it writes into the controls created there.
            RestoreState();
        }

        private void BTN_LoadFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
                dialog.Title = AppInfo.GetWindowTitle("Load links from file");

                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                try
                {
                    // If reading throws (missing file, no access), none of the following lines
                    // run. The box keeps its previous text and the error is shown below.
                    BOX_Links.Text = File.ReadAllText(dialog.FileName);
                    _loadedFilePath = dialog.FileName;
                    // Locks the loaded list against hand edits; Clear is the way back to typing.
                    BOX_Links.ReadOnly = true;
                    BTN_Clear.Visible = true;
                    BOX_Links.Focus();
                    BOX_Links.SelectionStart = BOX_Links.TextLength;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(
                        this,
                        ex.Message,
                        AppInfo.GetWindowTitle("Error"),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        private void BTN_StartDownload_Click(object sender, EventArgs e)
        {
            // Saves first, so the state handed to the runner holds the box's current contents.
            SaveState();

            if (!MultipleLinksDownloadRunner.TryRun(this, _mode, _outputFolder, _state))
            {
                BOX_Links.Focus();
                return;
            }

            Close();
        }

        private void BTN_Back_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BTN_Exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void BTN_Clear_Click(object sender, EventArgs e)
        {
            // Reset to an empty string rather than null, so the saved state never carries a stale
            // path.
            _loadedFilePath = string.Empty;
            BOX_Links.Clear();
            BOX_Links.ReadOnly = false;
            BTN_Clear.Visible = false;
            BOX_Links.Focus();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+F4 quits the application instead of only closing this dialog, matching the Exit
            // button.
            if (keyData == (Keys.Alt | Keys.F4))
            {
                Application.Exit();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Saving here covers every way out, including Back, Esc through CancelButton, and a
            // successful start.
            SaveState();
            base.OnFormClosed(e);
        }

        private void RestoreState()
        {
            BOX_Links.Text = _state.LinksText;
            _loadedFilePath = _state.LoadedFilePath;
            BOX_Links.ReadOnly = _state.IsReadOnly;
            BTN_Clear.Visible = _state.ShowClearButton;
        }

        private void SaveState()
        {
            _state.LinksText = BOX_Links.Text;
            _state.LoadedFilePath = _loadedFilePath;
            _state.IsReadOnly = BOX_Links.ReadOnly;
            _state.ShowClearButton = BTN_Clear.Visible;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BOX_Links has AcceptsReturn set, so Enter inside it adds a line break instead of
        /// triggering AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            LBL_Links = new Label();
            BOX_Links = new TextBox();
            BTN_LoadFile = new Button();
            BTN_StartDownload = new Button();
            BTN_Back = new Button();
            BTN_Clear = new Button();
            BTN_Exit = new Button();
            SuspendLayout();
            
            LBL_Links.AutoSize = true;
            LBL_Links.Location = new System.Drawing.Point(12, 9);
            LBL_Links.Name = "LBL_Links";
            LBL_Links.Size = new System.Drawing.Size(329, 15);
            LBL_Links.TabIndex = 0;
            LBL_Links.Text = "Paste all links. Put each link on a new line before downloading.";
            
            BOX_Links.AcceptsReturn = true;
            BOX_Links.AcceptsTab = false;
            BOX_Links.AccessibleName = "Paste all links";
            BOX_Links.Location = new System.Drawing.Point(12, 32);
            BOX_Links.Multiline = true;
            BOX_Links.Name = "BOX_Links";
            BOX_Links.ScrollBars = ScrollBars.Vertical;
            BOX_Links.Size = new System.Drawing.Size(500, 250);
            BOX_Links.TabIndex = 1;
            
            BTN_LoadFile.Location = new System.Drawing.Point(528, 32);
            BTN_LoadFile.Name = "BTN_LoadFile";
            BTN_LoadFile.Size = new System.Drawing.Size(140, 32);
            BTN_LoadFile.TabIndex = 2;
            BTN_LoadFile.Text = "&Load from file";
            BTN_LoadFile.UseVisualStyleBackColor = true;
            BTN_LoadFile.Click += BTN_LoadFile_Click;
            
            BTN_Clear.Location = new System.Drawing.Point(528, 72);
            BTN_Clear.Name = "BTN_Clear";
            BTN_Clear.Size = new System.Drawing.Size(140, 32);
            BTN_Clear.TabIndex = 3;
            BTN_Clear.Text = "&Clear";
            BTN_Clear.UseVisualStyleBackColor = true;
            BTN_Clear.Visible = false;
            BTN_Clear.Click += BTN_Clear_Click;
            
            BTN_StartDownload.Location = new System.Drawing.Point(528, 112);
            BTN_StartDownload.Name = "BTN_StartDownload";
            BTN_StartDownload.Size = new System.Drawing.Size(140, 32);
            BTN_StartDownload.TabIndex = 4;
            BTN_StartDownload.Text = "Start &download";
            BTN_StartDownload.UseVisualStyleBackColor = true;
            BTN_StartDownload.Click += BTN_StartDownload_Click;
            
            BTN_Back.Location = new System.Drawing.Point(528, 152);
            BTN_Back.Name = "BTN_Back";
            BTN_Back.Size = new System.Drawing.Size(140, 32);
            BTN_Back.TabIndex = 5;
            BTN_Back.Text = "&Back";
            BTN_Back.UseVisualStyleBackColor = true;
            BTN_Back.Click += BTN_Back_Click;
            
            BTN_Exit.Location = new System.Drawing.Point(528, 192);
            BTN_Exit.Name = "BTN_Exit";
            BTN_Exit.Size = new System.Drawing.Size(140, 32);
            BTN_Exit.TabIndex = 6;
            BTN_Exit.Text = "&Exit";
            BTN_Exit.UseVisualStyleBackColor = true;
            BTN_Exit.Click += BTN_Exit_Click;
            
            AcceptButton = BTN_StartDownload;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = BTN_Back;
            ClientSize = new System.Drawing.Size(680, 295);
            Controls.Add(BTN_Exit);
            Controls.Add(BTN_Clear);
            Controls.Add(BTN_Back);
            Controls.Add(BTN_StartDownload);
            Controls.Add(BTN_LoadFile);
            Controls.Add(BOX_Links);
            Controls.Add(LBL_Links);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "MultipleLinksForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Download multiple links";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
