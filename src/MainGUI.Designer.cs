namespace MiniLoadNG
{
    partial class MainGUI
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label LBL_URL;
        private System.Windows.Forms.TextBox BOX_URL;
        private System.Windows.Forms.GroupBox GRP_Formats;
        private System.Windows.Forms.RadioButton RB_Mp3_256;
        private System.Windows.Forms.RadioButton RB_Mp3_128;
        private System.Windows.Forms.RadioButton RB_BestAudio;
        private System.Windows.Forms.RadioButton RB_OriginalFormat;
        private System.Windows.Forms.Button BTN_OutputFolder;
        private System.Windows.Forms.Button BTN_DLChannel;
        private System.Windows.Forms.Button BTN_DLFile;
        private System.Windows.Forms.Button BTN_Help;
        private System.Windows.Forms.LinkLabel LNK_Website;
        private System.Windows.Forms.Button BTN_Exit;
        private System.Windows.Forms.Button BTN_Download;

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
            this.LBL_URL = new System.Windows.Forms.Label();
            this.BOX_URL = new System.Windows.Forms.TextBox();
            this.GRP_Formats = new System.Windows.Forms.GroupBox();
            this.RB_Mp3_256 = new System.Windows.Forms.RadioButton();
            this.RB_Mp3_128 = new System.Windows.Forms.RadioButton();
            this.RB_BestAudio = new System.Windows.Forms.RadioButton();
            this.RB_OriginalFormat = new System.Windows.Forms.RadioButton();
            this.BTN_OutputFolder = new System.Windows.Forms.Button();
            this.BTN_DLChannel = new System.Windows.Forms.Button();
            this.BTN_DLFile = new System.Windows.Forms.Button();
            this.BTN_Help = new System.Windows.Forms.Button();
            this.LNK_Website = new System.Windows.Forms.LinkLabel();
            this.BTN_Exit = new System.Windows.Forms.Button();
            this.BTN_Download = new System.Windows.Forms.Button();
            this.GRP_Formats.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_URL
            // 
            this.LBL_URL.AutoSize = true;
            this.LBL_URL.Location = new System.Drawing.Point(12, 9);
            this.LBL_URL.Name = "LBL_URL";
            this.LBL_URL.Size = new System.Drawing.Size(71, 15);
            this.LBL_URL.TabIndex = 0;
            this.LBL_URL.Text = "Enter an &URL";
            // 
            // BOX_URL
            // 
            this.BOX_URL.AccessibleName = "Enter an URL";
            this.BOX_URL.Location = new System.Drawing.Point(12, 27);
            this.BOX_URL.Name = "BOX_URL";
            this.BOX_URL.Size = new System.Drawing.Size(556, 23);
            this.BOX_URL.TabIndex = 1;
            // 
            // GRP_Formats
            // 
            this.GRP_Formats.AccessibleDescription = "Allow to select conversion";
            this.GRP_Formats.AccessibleName = "Select format";
            this.GRP_Formats.Controls.Add(this.RB_Mp3_256);
            this.GRP_Formats.Controls.Add(this.RB_Mp3_128);
            this.GRP_Formats.Controls.Add(this.RB_BestAudio);
            this.GRP_Formats.Controls.Add(this.RB_OriginalFormat);
            this.GRP_Formats.Location = new System.Drawing.Point(12, 56);
            this.GRP_Formats.Name = "GRP_Formats";
            this.GRP_Formats.Size = new System.Drawing.Size(556, 99);
            this.GRP_Formats.TabIndex = 2;
            this.GRP_Formats.TabStop = false;
            this.GRP_Formats.Text = "Select format";
            // 
            // RB_Mp3_256
            // 
            this.RB_Mp3_256.AutoSize = true;
            this.RB_Mp3_256.Location = new System.Drawing.Point(12, 72);
            this.RB_Mp3_256.Name = "RB_Mp3_256";
            this.RB_Mp3_256.Size = new System.Drawing.Size(108, 19);
            this.RB_Mp3_256.TabIndex = 3;
            this.RB_Mp3_256.TabStop = true;
            this.RB_Mp3_256.Text = "MP3-256KBPS";
            this.RB_Mp3_256.UseVisualStyleBackColor = true;
            this.RB_Mp3_256.CheckedChanged += new System.EventHandler(this.FormatRadioButton_CheckedChanged);
            // 
            // RB_Mp3_128
            // 
            this.RB_Mp3_128.AutoSize = true;
            this.RB_Mp3_128.Location = new System.Drawing.Point(12, 53);
            this.RB_Mp3_128.Name = "RB_Mp3_128";
            this.RB_Mp3_128.Size = new System.Drawing.Size(108, 19);
            this.RB_Mp3_128.TabIndex = 2;
            this.RB_Mp3_128.TabStop = true;
            this.RB_Mp3_128.Text = "MP3-128KBPS";
            this.RB_Mp3_128.UseVisualStyleBackColor = true;
            this.RB_Mp3_128.CheckedChanged += new System.EventHandler(this.FormatRadioButton_CheckedChanged);
            // 
            // RB_BestAudio
            // 
            this.RB_BestAudio.AutoSize = true;
            this.RB_BestAudio.Location = new System.Drawing.Point(12, 34);
            this.RB_BestAudio.Name = "RB_BestAudio";
            this.RB_BestAudio.Size = new System.Drawing.Size(215, 19);
            this.RB_BestAudio.TabIndex = 1;
            this.RB_BestAudio.TabStop = true;
            this.RB_BestAudio.Text = "Download original best audio quality";
            this.RB_BestAudio.UseVisualStyleBackColor = true;
            this.RB_BestAudio.CheckedChanged += new System.EventHandler(this.FormatRadioButton_CheckedChanged);
            // 
            // RB_OriginalFormat
            // 
            this.RB_OriginalFormat.AutoSize = true;
            this.RB_OriginalFormat.Location = new System.Drawing.Point(12, 15);
            this.RB_OriginalFormat.Name = "RB_OriginalFormat";
            this.RB_OriginalFormat.Size = new System.Drawing.Size(190, 19);
            this.RB_OriginalFormat.TabIndex = 0;
            this.RB_OriginalFormat.TabStop = true;
            this.RB_OriginalFormat.Text = "Download file in original format";
            this.RB_OriginalFormat.UseVisualStyleBackColor = true;
            this.RB_OriginalFormat.CheckedChanged += new System.EventHandler(this.FormatRadioButton_CheckedChanged);
            // 
            // BTN_OutputFolder
            // 
            this.BTN_OutputFolder.Location = new System.Drawing.Point(12, 224);
            this.BTN_OutputFolder.Name = "BTN_OutputFolder";
            this.BTN_OutputFolder.Size = new System.Drawing.Size(120, 32);
            this.BTN_OutputFolder.TabIndex = 7;
            this.BTN_OutputFolder.Text = "&Output folder";
            this.BTN_OutputFolder.UseVisualStyleBackColor = true;
            this.BTN_OutputFolder.Click += new System.EventHandler(this.BTN_OutputFolder_Click);
            // 
            // BTN_DLChannel
            // 
            this.BTN_DLChannel.Location = new System.Drawing.Point(12, 189);
            this.BTN_DLChannel.Name = "BTN_DLChannel";
            this.BTN_DLChannel.Size = new System.Drawing.Size(272, 32);
            this.BTN_DLChannel.TabIndex = 5;
            this.BTN_DLChannel.Text = "Download &channel or playlist";
            this.BTN_DLChannel.UseVisualStyleBackColor = true;
            this.BTN_DLChannel.Click += new System.EventHandler(this.BTN_DLChannel_Click);
            // 
            // BTN_DLFile
            // 
            this.BTN_DLFile.Location = new System.Drawing.Point(296, 189);
            this.BTN_DLFile.Name = "BTN_DLFile";
            this.BTN_DLFile.Size = new System.Drawing.Size(272, 32);
            this.BTN_DLFile.TabIndex = 6;
            this.BTN_DLFile.Text = "Download &multiple files";
            this.BTN_DLFile.UseVisualStyleBackColor = true;
            this.BTN_DLFile.Click += new System.EventHandler(this.BTN_DLFile_Click);
            // 
            // BTN_Help
            // 
            this.BTN_Help.Location = new System.Drawing.Point(138, 224);
            this.BTN_Help.Name = "BTN_Help";
            this.BTN_Help.Size = new System.Drawing.Size(120, 32);
            this.BTN_Help.TabIndex = 8;
            this.BTN_Help.Text = "&Help";
            this.BTN_Help.UseVisualStyleBackColor = true;
            this.BTN_Help.Click += new System.EventHandler(this.BTN_Help_Click);
            // 
            // LNK_Website
            // 
            this.LNK_Website.AccessibleName = "Website";
            this.LNK_Website.AutoSize = true;
            this.LNK_Website.Location = new System.Drawing.Point(280, 233);
            this.LNK_Website.Name = "LNK_Website";
            this.LNK_Website.Size = new System.Drawing.Size(49, 15);
            this.LNK_Website.TabIndex = 9;
            this.LNK_Website.TabStop = true;
            this.LNK_Website.Text = "&Website";
            this.LNK_Website.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LNK_Website_LinkClicked);
            // 
            // BTN_Exit
            // 
            this.BTN_Exit.AccessibleName = "Exit";
            this.BTN_Exit.Location = new System.Drawing.Point(448, 224);
            this.BTN_Exit.Name = "BTN_Exit";
            this.BTN_Exit.Size = new System.Drawing.Size(120, 32);
            this.BTN_Exit.TabIndex = 10;
            this.BTN_Exit.Text = "&Exit";
            this.BTN_Exit.UseVisualStyleBackColor = true;
            this.BTN_Exit.Click += new System.EventHandler(this.BTN_Exit_Click);
            // 
            // BTN_Download
            // 
            this.BTN_Download.Location = new System.Drawing.Point(12, 156);
            this.BTN_Download.Name = "BTN_Download";
            this.BTN_Download.Size = new System.Drawing.Size(556, 32);
            this.BTN_Download.TabIndex = 4;
            this.BTN_Download.Text = "&Download";
            this.BTN_Download.UseVisualStyleBackColor = true;
            this.BTN_Download.Click += new System.EventHandler(this.BTN_Download_Click);
            // 
            // MainGUI
            // 
            this.AcceptButton = this.BTN_Download;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 269);
            this.Controls.Add(this.LBL_URL);
            this.Controls.Add(this.GRP_Formats);
            this.Controls.Add(this.BTN_OutputFolder);
            this.Controls.Add(this.BTN_Download);
            this.Controls.Add(this.BTN_Exit);
            this.Controls.Add(this.LNK_Website);
            this.Controls.Add(this.BTN_Help);
            this.Controls.Add(this.BTN_DLFile);
            this.Controls.Add(this.BTN_DLChannel);
            this.Controls.Add(this.BOX_URL);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "MainGUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MiniLoadNG V1.1";
            this.Load += new System.EventHandler(this.MainGUI_Load);
            this.GRP_Formats.ResumeLayout(false);
            this.GRP_Formats.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
