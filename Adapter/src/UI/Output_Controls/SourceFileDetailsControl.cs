using System.IO;
using System.Windows.Forms;

namespace adapter.UI.Output_Controls
{
    /// <summary>
    /// Read-only view of what was probed from the selected source: file, streams and tags.
    /// </summary>
    internal class SourceFileDetailsControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private ListView lvDetails;
        private ColumnHeader columnProperty;
        private ColumnHeader columnValue;

        internal SourceFileDetailsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the list and, for a source, adds the rows every mode shows. Returns false for
        /// null, which leaves the list empty.
        /// </summary>
        private bool ConstructCommonDetails(SourceItem source)
        {
            lvDetails.Items.Clear();
            if (source == null)
            {
                return false;
            }
            AddDetail("File Name", Path.GetFileName(source.sourceFilePath));
            if (File.Exists(source.sourceFilePath))
            {
                AddDetail("File Size", Utilities.convertBytesToReadable(new FileInfo(source.sourceFilePath).Length));
            }
            return true;
        }

        private void AddDetail(string property, object value)
        {
            lvDetails.Items.Add(new ListViewItem(new string[] { property, value == null ? "" : value.ToString() }));
        }

        private void AddVideoStreamDetails(VideoStreamProperties video)
        {
            AddDetail("Video Codec", video.codec);
            AddDetail("Resolution", video.width + " x " + video.height);
            AddDetail("Aspect Ratio", video.aspectRatio);
            AddDetail("Frame Rate", video.fps);
        }

        private void AddAudioStreamDetails(AudioStreamProperties audio)
        {
            AddDetail("Audio Codec", audio.format);
            AddDetail("Sample Rate", audio.sampleRate + " Hz");
            AddDetail("Channels", audio.channels);
            AddDetail("Audio Bit Rate", (audio.bitRate / 1024) + " kb/s");
        }

        internal void ConstructVideoSourceFileDetails(SourceItem source)
        {
            if (ConstructCommonDetails(source))
            {
                AdvancedFileProperties properties = source.advancedFileProperties;
                AddDetail("Duration", Utilities.convertDurationToReadable(properties.duration));
                AddDetail("Bit Rate", (properties.bitRate / 1024) + " kb/s");
                AddVideoStreamDetails(properties.videoStreamProperties);
                AddAudioStreamDetails(properties.audioStreamProperties);
            }
        }

        internal void ConstructAudioSourceFileDetails(SourceItem source)
        {
            if (ConstructCommonDetails(source))
            {
                AdvancedFileProperties properties = source.advancedFileProperties;
                AddDetail("Duration", Utilities.convertDurationToReadable(properties.duration));
                AddAudioStreamDetails(properties.audioStreamProperties);
                AddDetail("Artist", properties.audioMetadata.meta__artist);
                AddDetail("Title", properties.audioMetadata.meta__name);
                AddDetail("Album", properties.audioMetadata.meta__album);
                AddDetail("Genre", properties.audioMetadata.meta__genre);
                AddDetail("Track", properties.audioMetadata.meta__track);
                AddDetail("Year", properties.audioMetadata.meta__year);
            }
        }

        internal void ConstructImageSourceFileDetails(SourceItem source)
        {
            if (ConstructCommonDetails(source))
            {
                AddDetail("Format", source.advancedFileProperties.videoStreamProperties.codec);
                AddDetail("Resolution", source.advancedFileProperties.videoStreamProperties.width + " x " + source.advancedFileProperties.videoStreamProperties.height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvDetails = new System.Windows.Forms.ListView();
            this.columnProperty = new System.Windows.Forms.ColumnHeader();
            this.columnValue = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvDetails);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 230);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source File Details";
            // 
            // lvDetails
            // 
            this.lvDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnProperty,
            this.columnValue});
            this.lvDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDetails.FullRowSelect = true;
            this.lvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvDetails.Name = "lvDetails";
            this.lvDetails.TabIndex = 0;
            this.lvDetails.View = System.Windows.Forms.View.Details;
            // 
            // columnProperty
            // 
            this.columnProperty.Width = 110;
            // 
            // columnValue
            // 
            this.columnValue.Width = 290;
            // 
            // SourceFileDetailsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "SourceFileDetailsControl";
            this.Size = new System.Drawing.Size(425, 230);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
