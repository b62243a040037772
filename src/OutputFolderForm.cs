/*
 * Lets the user choose the folder downloads are written to. SelectedOutputFolder holds the result;
 * it starts from the given value, or AppPaths.DownloadsDirectory if that is blank. It then follows
 * every edit of the text box and is set by the folder browser, which confirms the choice and
 * closes the form. Callers read the property after the form closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MiniLoadNG
{
    internal class OutputFolderForm : Form
    {
        private IContainer components;
        private TextBox BOX_OutputFolder;
        private Button BTN_SelectFolder;
        private Button BTN_Back;

        public OutputFolderForm(string outputFolder)
        {
            InitializeComponent();
            Text = AppInfo.GetWindowTitle("Output folder");
            // A null, empty or whitespace-only argument falls back to the downloads directory.
            SelectedOutputFolder = string.IsNullOrWhiteSpace(outputFolder)
                ? AppPaths.DownloadsDirectory
                : outputFolder;
            // Setting Text raises TextChanged, which stores the trimmed text; " D:\Out " would
            // become "D:\Out".
            BOX_OutputFolder.Text = SelectedOutputFolder;
        }

        public string SelectedOutputFolder { get; private set; }

        private void BTN_SelectFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Select output folder";
                // Browsing opens at the current folder only if it exists, otherwise at
                // AppPaths.BaseDirectory.
                dialog.SelectedPath = GetExistingPath();
                dialog.ShowNewFolderButton = true;

                // A cancelled dialog or an empty path leaves the current selection as it is.
                if (dialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.SelectedPath))
                {
                    return;
                }

                SelectedOutputFolder = dialog.SelectedPath;
                BOX_OutputFolder.Text = SelectedOutputFolder;
                MessageBox.Show(
                    this,
                    "Folder " + SelectedOutputFolder + " has been selected",
                    "Done",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // The form closes right after the confirmation; no separate accept step is needed.
                Close();
            }
        }

        private void BTN_Back_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BOX_OutputFolder_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke updates the result with no check that the folder exists, so Back
            // keeps whatever was typed.
            SelectedOutputFolder = BOX_OutputFolder.Text.Trim();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Alt | Keys.F4))
            {
                // Alt+F4 quits the whole application instead of closing only this dialog.
                Application.Exit();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private string GetExistingPath()
        {
            if (!string.IsNullOrWhiteSpace(SelectedOutputFolder) && Directory.Exists(SelectedOutputFolder))
            {
                return SelectedOutputFolder;
            }
            else
            {
                return AppPaths.BaseDirectory;
            }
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
            BOX_OutputFolder = new TextBox();
            BTN_SelectFolder = new Button();
            BTN_Back = new Button();
            SuspendLayout();
            
            BOX_OutputFolder.Location = new System.Drawing.Point(12, 12);
            BOX_OutputFolder.Name = "BOX_OutputFolder";
            BOX_OutputFolder.Size = new System.Drawing.Size(420, 23);
            BOX_OutputFolder.TabIndex = 0;
            BOX_OutputFolder.TextChanged += BOX_OutputFolder_TextChanged;
            
            BTN_SelectFolder.Location = new System.Drawing.Point(438, 12);
            BTN_SelectFolder.Name = "BTN_SelectFolder";
            BTN_SelectFolder.Size = new System.Drawing.Size(120, 28);
            BTN_SelectFolder.TabIndex = 1;
            BTN_SelectFolder.Text = "Browse for &folder";
            BTN_SelectFolder.UseVisualStyleBackColor = true;
            BTN_SelectFolder.Click += BTN_SelectFolder_Click;
            
            BTN_Back.Location = new System.Drawing.Point(438, 48);
            BTN_Back.Name = "BTN_Back";
            BTN_Back.Size = new System.Drawing.Size(120, 28);
            BTN_Back.TabIndex = 2;
            BTN_Back.Text = "&Back";
            BTN_Back.UseVisualStyleBackColor = true;
            BTN_Back.Click += BTN_Back_Click;
            
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = BTN_Back;
            ClientSize = new System.Drawing.Size(570, 89);
            Controls.Add(BTN_Back);
            Controls.Add(BTN_SelectFolder);
            Controls.Add(BOX_OutputFolder);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "OutputFolderForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Output folder";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
