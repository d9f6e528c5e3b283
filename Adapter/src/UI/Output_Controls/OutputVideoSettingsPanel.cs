using System.Collections;
using System.Windows.Forms;
using adapter.Media;
using adapter.Media.Video;

namespace adapter.UI.Output_Controls
{
    internal class OutputVideoSettingsPanel : UserControl
    {
        // ==================================================
        // UI Elements
        // ==================================================
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        internal ComboBox cbEncoder;
        internal ComboBox cbBitRate;
        internal ComboBox cbFrameRate;

        internal OutputVideoSettingsPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds the video settings of the current video format into the UI panel.
        /// </summary>
        internal void PopulateVideoSettings()
        {
            VideoFormat currentVideoFormat = VideoState.videoState.currentVideoFormat;

            // Each box is refilled from the current format, so this must run again whenever the
            // format changes.
            FillComboBox(this.cbEncoder, currentVideoFormat.GetVideoCodecs(), currentVideoFormat.GetVideoCodecDefaultIndex());
            FillComboBox(this.cbBitRate, currentVideoFormat.GetVideoBitrates(), currentVideoFormat.GetVideoBitrateDefaultIndex());
            FillComboBox(this.cbFrameRate, currentVideoFormat.GetVideoFramerates(), currentVideoFormat.GetVideoFramerateDefaultIndex());
        }

        /// <summary>
        /// A format that lists no values gets a single "Source" entry, which adds no option.
        /// </summary>
        private void FillComboBox(ComboBox comboBox, ArrayList values, int defaultIndex)
        {
            comboBox.Items.Clear();
            if (values.Count > 0)
            {
                comboBox.Items.AddRange(values.ToArray());
                // defaultIndex must lie within values, or setting SelectedIndex throws
                // ArgumentOutOfRangeException.
                comboBox.SelectedIndex = defaultIndex;
            }
            else
            {
                comboBox.Items.Add("Source");
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Generates FFMPEG arguments based on the panel's video settings for the given source file.
        /// </summary>
        internal string GetFFMPEGArgumentsFromPanel(SourceItem source)
        {
            string videoSettingsArguments = "";

            // This relies on PopulateVideoSettings having run. FillComboBox always leaves an item
            // selected, and a null SelectedItem would throw here. The arguments are appended in
            // the order encoder, bit rate, frame rate.
            videoSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_ENCODER, this.cbEncoder.SelectedItem.ToString());
            videoSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_BIT_RATE, this.cbBitRate.SelectedItem.ToString());
            videoSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_FRAME_RATE, this.cbFrameRate.SelectedItem.ToString());

            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[OUTPUT] video settings cmd = " + videoSettingsArguments);

            return videoSettingsArguments;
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbEncoder = new System.Windows.Forms.ComboBox();
            this.cbBitRate = new System.Windows.Forms.ComboBox();
            this.cbFrameRate = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbEncoder);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cbBitRate);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbFrameRate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 110);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Video Settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(66, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Encoder:";
            // 
            // cbEncoder
            // 
            this.cbEncoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoder.Location = new System.Drawing.Point(116, 25);
            this.cbEncoder.Name = "cbEncoder";
            this.cbEncoder.Size = new System.Drawing.Size(100, 21);
            this.cbEncoder.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Bit Rate (kb/s):";
            // 
            // cbBitRate
            // 
            this.cbBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBitRate.Location = new System.Drawing.Point(116, 53);
            this.cbBitRate.Name = "cbBitRate";
            this.cbBitRate.Size = new System.Drawing.Size(100, 21);
            this.cbBitRate.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(48, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Frame Rate:";
            // 
            // cbFrameRate
            // 
            this.cbFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFrameRate.Location = new System.Drawing.Point(116, 81);
            this.cbFrameRate.Name = "cbFrameRate";
            this.cbFrameRate.Size = new System.Drawing.Size(100, 21);
            this.cbFrameRate.TabIndex = 5;
            // 
            // OutputVideoSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OutputVideoSettingsPanel";
            this.Size = new System.Drawing.Size(425, 110);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
