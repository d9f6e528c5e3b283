/*
 * Builds and shows the output path for the selected source from one of three folders: the source's
 * own folder, a custom folder saved per media mode in the application settings, or a fixed Adapter
 * folder under the user's Music or Videos folder. A change to any option, to the folder text or to
 * the file name recomputes the path label. A custom folder is stored only after
 * Utilities.validateOrCreateTargetDirectory returns it; if that call fails, the panel falls back
 * to the source-folder option. File name edits are also passed to the main window's source
 * controller.
 */
using System;
using System.IO;
using System.Windows.Forms;
using adapter.Media.Audio;
using adapter.Media.Image;
using adapter.Media.Video;
using adapter.Properties;

namespace adapter.UI.Output_Controls
{
    /// <summary>
    /// Output panel for where converted files go, what they are named and what happens when a
    /// file of that name already exists.
    /// </summary>
    internal class OutputDirectoryPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        internal RadioButton rbUseSourceDirectory;
        internal RadioButton rbUseCustomDirectory;
        internal RadioButton rbDirectITunes;
        internal TextBox txtDestinationDirectory;
        private Button btnBrowse;
        private Panel pnlFileExists;
        internal RadioButton rbFileExistsIncrement;
        internal RadioButton rbFileExistsOverwrite;
        private Label lblFileName;
        internal TextBox txtFileName;
        private Label lblOutputFilePath;

        /// <summary>
        /// This stays Video until MediaMode is set. In every switch below, any other value,
        /// Download included, takes the image branch.
        /// </summary>
        private AdapterMediaMode mediaMode;
        /// <summary>
        /// This is empty while no source is selected, and then the label stays blank when the
        /// source-folder option is chosen.
        /// </summary>
        private string sourceDirectory = "";

        internal OutputDirectoryPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The mode this panel serves: it decides the saved custom folder, the iTunes folder and
        /// whether iTunes is offered (not for images).
        /// </summary>
        internal AdapterMediaMode MediaMode
        {
            get { return mediaMode; }
            set
            {
                mediaMode = value;
                // Images get no rbDirectITunes option. The matching folder getter still answers
                // for them, with the Videos path.
                rbDirectITunes.Visible = (mediaMode != AdapterMediaMode.Image);
                // Setting the mode loads that mode's saved folder into the box but saves nothing.
                txtDestinationDirectory.Text = SavedCustomDirectory;
            }
        }

        private string SavedCustomDirectory
        {
            get
            {
                switch (mediaMode)
                {
                    case AdapterMediaMode.Video:
                        return Settings.Default.outputVideoDirectory;
                    case AdapterMediaMode.Audio:
                        return Settings.Default.outputAudioDirectory;
                    default:
                        return Settings.Default.outputImageDirectory;
                }
            }
            set
            {
                switch (mediaMode)
                {
                    case AdapterMediaMode.Video:
                        Settings.Default.outputVideoDirectory = value;
                        break;
                    case AdapterMediaMode.Audio:
                        Settings.Default.outputAudioDirectory = value;
                        break;
                    default:
                        Settings.Default.outputImageDirectory = value;
                        break;
                }
                // Each assignment is saved at once, so the folder persists for later runs.
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// The folder the iTunes option converts into; the same folder SourceFileController uses.
        /// </summary>
        private string ITunesDirectory
        {
            get
            {
                if (mediaMode == AdapterMediaMode.Audio)
                {
                    // Audio gets the Music folder followed by \Adapter. Every other mode gets the
                    // Videos folder followed by \Adapter.
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) + "\\Adapter";
                }
                return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos) + "\\Adapter";
            }
        }

        internal void SetCustomFileName(string name)
        {
            txtFileName.Text = name;
            SetOutputFilePath();
        }

        internal void SetSourceDirectory(string sourcePath)
        {
            // An empty path means no source. It clears the folder, which makes SetOutputFilePath
            // blank the label.
            sourceDirectory = (sourcePath == "") ? "" : Path.GetDirectoryName(sourcePath);
            SetOutputFilePath();
        }

        /// <summary>
        /// Shows where the selected source will be written with the current format.
        /// </summary>
        internal void SetOutputFilePath()
        {
            // The order of precedence is the custom folder, then the fixed folder, then the
            // source's folder.
            string directory = sourceDirectory;
            if (rbUseCustomDirectory.Checked)
            {
                directory = txtDestinationDirectory.Text;
            }
            else if (rbDirectITunes.Checked)
            {
                directory = ITunesDirectory;
            }

            // Without both a name and a folder there is no complete path, so the label is cleared
            // instead of showing part of one.
            if (txtFileName.Text == "" || directory == "")
            {
                lblOutputFilePath.Text = "";
                return;
            }
            // Example: folder C:\Clips, name clip and a format string mp4 give C:\Clips\clip.mp4.
            // The path is only displayed; nothing here checks it.
            lblOutputFilePath.Text = directory + "\\" + txtFileName.Text + "." + CurrentFormatExtension();
        }

        private string CurrentFormatExtension()
        {
            switch (mediaMode)
            {
                case AdapterMediaMode.Video:
                    return VideoState.videoState.currentVideoFormat.format;
                case AdapterMediaMode.Audio:
                    return AudioState.audioState.currentAudioFormat.format;
                default:
                    return ImageState.imageState.currentImageFormat.format;
            }
        }

        /// <summary>
        /// Keeps a custom folder only once it exists (the user may let it be created).
        /// </summary>
        private void CommitCustomDirectory()
        {
            string directory = Utilities.validateOrCreateTargetDirectory(txtDestinationDirectory.Text);
            if (directory == null)
            {
                rbUseSourceDirectory.Checked = true;
                return;
            }
            // The returned path replaces the typed text and is then stored for this mode.
            txtDestinationDirectory.Text = directory;
            SavedCustomDirectory = directory;
            SetOutputFilePath();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.SelectedPath = txtDestinationDirectory.Text;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                txtDestinationDirectory.Text = folderDialog.SelectedPath;
                // Checking the custom option fires rbDirectory_CheckedChanged, which enables the
                // box before the chosen path is committed.
                rbUseCustomDirectory.Checked = true;
                CommitCustomDirectory();
            }
        }

        private void txtDestinationDirectory_Leave(object sender, EventArgs e)
        {
            // Blank text is not committed, so leaving an empty box leaves the saved folder for
            // this mode unchanged.
            if (rbUseCustomDirectory.Checked && txtDestinationDirectory.Text.Trim() != "")
            {
                CommitCustomDirectory();
            }
        }

        private void rbDirectITunes_CheckedChanged(object sender, EventArgs e)
        {
            // The iTunes folder must exist before ffmpeg writes into it.
            if (rbDirectITunes.Checked && Utilities.validateOrCreateTargetDirectory(ITunesDirectory) == null)
            {
                // This unchecks rbDirectITunes, so the handler runs again with Checked false and
                // only refreshes the label.
                rbUseSourceDirectory.Checked = true;
            }
            SetOutputFilePath();
        }

        private void rbDirectory_CheckedChanged(object sender, EventArgs e)
        {
            // Both the source and custom options share this handler, so it runs for the option
            // being unchecked and again for the one being checked.
            txtDestinationDirectory.Enabled = rbUseCustomDirectory.Checked;
            SetOutputFilePath();
        }

        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // The main window's shared instance must exist by the time the text changes. Text set
            // through SetCustomFileName also arrives here, so the name goes back to the source
            // controller as well.
            MainWindow.mainWindowCommonInstance.mediaViewController1.sourceFileController1.commitCustomFileName(txtFileName.Text);
            SetOutputFilePath();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The two file-exists options sit in their own panel so they form a radio group apart from
        /// the folder options. The source-folder option starts checked and the folder box disabled,
        /// which is the state rbDirectory_CheckedChanged keeps.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbUseSourceDirectory = new System.Windows.Forms.RadioButton();
            this.rbUseCustomDirectory = new System.Windows.Forms.RadioButton();
            this.rbDirectITunes = new System.Windows.Forms.RadioButton();
            this.txtDestinationDirectory = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.pnlFileExists = new System.Windows.Forms.Panel();
            this.rbFileExistsIncrement = new System.Windows.Forms.RadioButton();
            this.rbFileExistsOverwrite = new System.Windows.Forms.RadioButton();
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lblOutputFilePath = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.pnlFileExists.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbUseSourceDirectory);
            this.groupBox1.Controls.Add(this.rbUseCustomDirectory);
            this.groupBox1.Controls.Add(this.txtDestinationDirectory);
            this.groupBox1.Controls.Add(this.btnBrowse);
            this.groupBox1.Controls.Add(this.rbDirectITunes);
            this.groupBox1.Controls.Add(this.pnlFileExists);
            this.groupBox1.Controls.Add(this.lblFileName);
            this.groupBox1.Controls.Add(this.txtFileName);
            this.groupBox1.Controls.Add(this.lblOutputFilePath);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 160);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Output Directory";
            // 
            // rbUseSourceDirectory
            // 
            this.rbUseSourceDirectory.AutoSize = true;
            this.rbUseSourceDirectory.Checked = true;
            this.rbUseSourceDirectory.Location = new System.Drawing.Point(12, 19);
            this.rbUseSourceDirectory.Name = "rbUseSourceDirectory";
            this.rbUseSourceDirectory.Size = new System.Drawing.Size(150, 17);
            this.rbUseSourceDirectory.TabIndex = 0;
            this.rbUseSourceDirectory.TabStop = true;
            this.rbUseSourceDirectory.Text = "Same folder as the source";
            this.rbUseSourceDirectory.CheckedChanged += new System.EventHandler(this.rbDirectory_CheckedChanged);
            // 
            // rbUseCustomDirectory
            // 
            this.rbUseCustomDirectory.AutoSize = true;
            this.rbUseCustomDirectory.Location = new System.Drawing.Point(12, 42);
            this.rbUseCustomDirectory.Name = "rbUseCustomDirectory";
            this.rbUseCustomDirectory.Size = new System.Drawing.Size(63, 17);
            this.rbUseCustomDirectory.TabIndex = 1;
            this.rbUseCustomDirectory.Text = "Custom:";
            this.rbUseCustomDirectory.CheckedChanged += new System.EventHandler(this.rbDirectory_CheckedChanged);
            // 
            // txtDestinationDirectory
            // 
            this.txtDestinationDirectory.Enabled = false;
            this.txtDestinationDirectory.Location = new System.Drawing.Point(81, 41);
            this.txtDestinationDirectory.Name = "txtDestinationDirectory";
            this.txtDestinationDirectory.Size = new System.Drawing.Size(290, 20);
            this.txtDestinationDirectory.TabIndex = 2;
            this.txtDestinationDirectory.Leave += new System.EventHandler(this.txtDestinationDirectory_Leave);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(377, 39);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(36, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // rbDirectITunes
            // 
            this.rbDirectITunes.AutoSize = true;
            this.rbDirectITunes.Location = new System.Drawing.Point(12, 65);
            this.rbDirectITunes.Name = "rbDirectITunes";
            this.rbDirectITunes.Size = new System.Drawing.Size(100, 17);
            this.rbDirectITunes.TabIndex = 4;
            this.rbDirectITunes.Text = "Add to iTunes";
            this.rbDirectITunes.CheckedChanged += new System.EventHandler(this.rbDirectITunes_CheckedChanged);
            // 
            // pnlFileExists
            // 
            this.pnlFileExists.Controls.Add(this.rbFileExistsIncrement);
            this.pnlFileExists.Controls.Add(this.rbFileExistsOverwrite);
            this.pnlFileExists.Location = new System.Drawing.Point(6, 86);
            this.pnlFileExists.Name = "pnlFileExists";
            this.pnlFileExists.Size = new System.Drawing.Size(410, 22);
            this.pnlFileExists.TabIndex = 5;
            // 
            // rbFileExistsIncrement
            // 
            this.rbFileExistsIncrement.AutoSize = true;
            this.rbFileExistsIncrement.Checked = true;
            this.rbFileExistsIncrement.Location = new System.Drawing.Point(6, 2);
            this.rbFileExistsIncrement.Name = "rbFileExistsIncrement";
            this.rbFileExistsIncrement.Size = new System.Drawing.Size(190, 17);
            this.rbFileExistsIncrement.TabIndex = 0;
            this.rbFileExistsIncrement.TabStop = true;
            this.rbFileExistsIncrement.Text = "If the file exists, number the new one";
            // 
            // rbFileExistsOverwrite
            // 
            this.rbFileExistsOverwrite.AutoSize = true;
            this.rbFileExistsOverwrite.Location = new System.Drawing.Point(240, 2);
            this.rbFileExistsOverwrite.Name = "rbFileExistsOverwrite";
            this.rbFileExistsOverwrite.Size = new System.Drawing.Size(100, 17);
            this.rbFileExistsOverwrite.TabIndex = 1;
            this.rbFileExistsOverwrite.Text = "Overwrite it";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(9, 115);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(55, 13);
            this.lblFileName.TabIndex = 6;
            this.lblFileName.Text = "File name:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(81, 112);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(290, 20);
            this.txtFileName.TabIndex = 7;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // lblOutputFilePath
            // 
            this.lblOutputFilePath.AutoEllipsis = true;
            this.lblOutputFilePath.Location = new System.Drawing.Point(9, 137);
            this.lblOutputFilePath.Name = "lblOutputFilePath";
            this.lblOutputFilePath.Size = new System.Drawing.Size(404, 17);
            this.lblOutputFilePath.TabIndex = 8;
            // 
            // OutputDirectoryPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OutputDirectoryPanel";
            this.Size = new System.Drawing.Size(425, 160);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlFileExists.ResumeLayout(false);
            this.pnlFileExists.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
