/*
 * Shows the audio output choices for a conversion and turns the picked values into FFmpeg audio
 * arguments. PopulateAudioSettings fills the sample rate, bit rate, channel and encoder boxes and
 * picks a starting item in each. It takes them from the shared VideoState or AudioState format,
 * chosen by the main window's current media mode. GetFFMPEGArgumentsFromPanel later reads the
 * selected items back and joins their argument strings for one source. It calls ToString on every
 * box's SelectedItem, so PopulateAudioSettings must first have run in Video or Audio mode and left
 * an item selected in all four boxes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using adapter.Media;
using adapter.Media.Audio;
using adapter.Media.Video;

namespace adapter.UI.Output_Controls
{
    /// <summary>
    /// The boxes are internal, so other classes in the assembly can read or change the selections
    /// between population and argument building.
    /// </summary>
    internal class OutputAudioSettingsPanel : UserControl
    {
        // ==================================================
        // UI Elements
        // ==================================================
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private Label label10;
        internal ComboBox cbAudioChannel;
        internal ComboBox cbSampleRate;
        private Label label4;
        private Label label3;
        private Label label8;
        /// <summary>
        /// Its last item also acts as the cap when "Source" is selected, as worked through in
        /// GetFFMPEGArgumentsFromPanel.
        /// </summary>
        internal ComboBox cbBitRate;
        internal ComboBox cbEncoder;
        internal CheckBox cbStripAudio;

        internal OutputAudioSettingsPanel()
        {
            // Builds the controls with placeholder items; no box has a selection until
            // PopulateAudioSettings runs.
            InitializeComponent();
        }

        /// <summary>
        /// Adds all the audio settings defined in media into the UI panel.
        /// </summary>
        internal void PopulateAudioSettings()
        {
            // Both formats are read whatever the mode; each branch below uses only the one that
            // matches it.
            var currentVideoFormat = VideoState.videoState.currentVideoFormat;
            var currentAudioFormat = AudioState.audioState.currentAudioFormat;
            
            // Clearing first stops repeated calls from piling up items, and it also drops the
            // placeholder entries set in InitializeComponent.
            this.cbSampleRate.Items.Clear();
            this.cbBitRate.Items.Clear();
            this.cbAudioChannel.Items.Clear();
            this.cbEncoder.Items.Clear();

            ArrayList sampleRates   = new ArrayList();
            ArrayList bitrates      = new ArrayList();
            ArrayList channels      = new ArrayList();
            ArrayList codecs        = new ArrayList();

            // Only Video and Audio modes fill the lists. In any other mode all four boxes stay
            // empty after the clear above.
            if(MainWindow.mainWindowCommonInstance.currentMediaMode ==  AdapterMediaMode.Video) {
                // Example: a format listing 44100 and 48000 with a default index of 1 starts on
                // 48000.
                sampleRates = currentVideoFormat.GetAudioSamplerates();
                // Items go in before SelectedIndex is set, since an index past the item count
                // throws.
                this.cbSampleRate.Items.AddRange(sampleRates.ToArray());
                // When the format lists no values, a single "Source" entry is offered and selected
                // instead.
                if(sampleRates.Count > 0) {
                    // The format's default index has to fall inside the list just added.
                    this.cbSampleRate.SelectedIndex = currentVideoFormat.GetAudioSamplerateDefaultIndex();
                }
                else {
                    // The list added above was empty, so "Source" is the only item and index 0
                    // points at it.
                    this.cbSampleRate.Items.Add("Source");
                    this.cbSampleRate.SelectedIndex = 0;
                }

                bitrates = currentVideoFormat.GetAudioBitrates();
                this.cbBitRate.Items.AddRange(bitrates.ToArray());
                if(bitrates.Count > 0) {
                    this.cbBitRate.SelectedIndex = currentVideoFormat.GetAudioBitrateDefaultIndex();
                }
                else {
                    this.cbBitRate.Items.Add("Source");
                    this.cbBitRate.SelectedIndex = 0;
                }
                
                channels = currentVideoFormat.GetAudioChannels();
                this.cbAudioChannel.Items.AddRange(channels.ToArray());
                if(channels.Count > 0) {
                    this.cbAudioChannel.SelectedIndex = currentVideoFormat.GetAudioChannelDefaultIndex();
                }
                else {
                    this.cbAudioChannel.Items.Add("Source");
                    this.cbAudioChannel.SelectedIndex = 0;
                }

                codecs = currentVideoFormat.GetAudioCodecs();
                this.cbEncoder.Items.AddRange(codecs.ToArray());
                if(codecs.Count > 0) {
                    this.cbEncoder.SelectedIndex = currentVideoFormat.GetAudioCodecDefaultIndex();
                }
                else {
                    this.cbEncoder.Items.Add("Source");
                    this.cbEncoder.SelectedIndex = 0;
                }

                // Unchecking before hiding matters because GetFFMPEGArgumentsFromPanel reads
                // Checked whatever Visible is. A box left checked here would still add -an.
                if(currentVideoFormat.group.Equals("audio_only")) {
                    this.cbStripAudio.Checked = false;
                    this.cbStripAudio.Visible = false;
                }
                else {
                    // Shown again for other groups, since an earlier call for an audio_only format
                    // may have hidden it.
                    this.cbStripAudio.Visible = true;
                }
            }
            else if(MainWindow.mainWindowCommonInstance.currentMediaMode ==  AdapterMediaMode.Audio) {
                // Element 0 is read before any check, so the format must return at least one
                // value.
                sampleRates = currentAudioFormat.GetAudioSamplerateValues();
                // "Source" is kept as the first entry, so index 0 below always selects it.
                if(!sampleRates[0].Equals("Source")) {
                    // Example: 44100, 48000 becomes Source, 44100, 48000; a list that already
                    // starts with Source is left as it is.
                    sampleRates.Insert(0, "Source");
                }
                this.cbSampleRate.Items.AddRange(sampleRates.ToArray());
                this.cbSampleRate.SelectedIndex = 0;

                bitrates = currentAudioFormat.GetAudioBitrateValues();
                if(!bitrates[0].Equals("Source")) {
                    bitrates.Insert(0, "Source");
                }
                this.cbBitRate.Items.AddRange(bitrates.ToArray());
                this.cbBitRate.SelectedIndex = 0;

                channels = currentAudioFormat.GetAudioChannelValues();
                if(!channels[0].Equals("Source")) {
                    channels.Insert(0, "Source");
                }
                this.cbAudioChannel.Items.AddRange(channels.ToArray());
                this.cbAudioChannel.SelectedIndex = 0;

                codecs = currentAudioFormat.GetAudioEncoderValues();
                // Here the default index counts from the format's own first encoder, with no
                // Source entry ahead of it.
                this.cbEncoder.Items.AddRange(codecs.ToArray());
                // The encoder list gets no "Source" entry, so the format's default index picks the
                // encoder.
                this.cbEncoder.SelectedIndex = currentAudioFormat.GetAudioEncoderDefaultIndex();

                this.cbStripAudio.Visible = false;
            }
        }

        /// <summary>
        /// Generates FFMPEG arguments based on the panel's audio settings for the 
        /// given source file.
        /// </summary>
        /// <param name="source">Source for which to generate audio FFMPEG arguments</param>
        /// <returns>FFMPEG arguments string</returns>
        internal string GetFFMPEGArgumentsFromPanel(SourceItem source)
        {
            // Pieces are appended in a fixed order: sample rate, bit rate, channels, encoder, then
            // the strip flag.
            string audioSettingsArguments = "";

            // Sample rate, channels and encoder pass their selected text through unchanged; only
            // bit rate gets the Source check below.
            audioSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_SAMPLE_RATE, this.cbSampleRate.SelectedItem.ToString());
            // With "Source" chosen, the bit rate is kept unless the source's rate is higher than
            // the last listed value. In that case it is capped to that value. Example: a source
            // bitRate of 327680 / 1024 = 320, with a last item of 256, gives " -ab 256". Integer
            // division drops the remainder. A list holding only "Source" has no value to cap to,
            // and the else branch below then adds nothing.
            if(this.cbBitRate.SelectedItem.ToString().Equals("Source") && this.cbBitRate.Items.Count > 1) {
                // The last bit rate item must parse as a whole number, or Convert.ToInt32 throws.
                int tempBitrate = Convert.ToInt32(this.cbBitRate.Items[this.cbBitRate.Items.Count-1]);
                // A source rate equal to or under the last item adds nothing. Example: 262144 /
                // 1024 = 256 against a last item of 256 is not greater.
                if(source.advancedFileProperties.audioStreamProperties.bitRate / 1024 > tempBitrate) {
                    audioSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE, tempBitrate.ToString());
                }
            }
            else {
                // Reached for any picked value other than Source, and for Source when it is the
                // only item.
                audioSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_BIT_RATE, this.cbBitRate.SelectedItem.ToString());
            }
            audioSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_CHANNELS, this.cbAudioChannel.SelectedItem.ToString());
            audioSettingsArguments += Utilities.getArgStringFor(FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_ENCODER, this.cbEncoder.SelectedItem.ToString());
            // -an is appended after the other audio options whenever the box is checked.
            if(cbStripAudio.Checked) {
                // The constant is appended as it is, without going through getArgStringFor.
                audioSettingsArguments += FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_STRIP_AUDIO;
            }

            // The full string is logged at Verbose level before it is returned.
            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Verbose, "[OUTPUT] audio settings cmd = " + audioSettingsArguments);

            return audioSettingsArguments;
        }

        /// <summary>
        /// Disposes of associated interface elements.
        /// </summary>
        /// <param name="disposing">If this is an explicit call to DISPOSE</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs whatever disposing is, so the UserControl and its child controls
            // are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes all the UI elements.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbStripAudio = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cbAudioChannel = new System.Windows.Forms.ComboBox();
            this.cbSampleRate = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cbBitRate = new System.Windows.Forms.ComboBox();
            this.cbEncoder = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbStripAudio);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.cbAudioChannel);
            this.groupBox1.Controls.Add(this.cbSampleRate);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.cbBitRate);
            this.groupBox1.Controls.Add(this.cbEncoder);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 167);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Audio Settings";
            // 
            // cbStripAudio
            // 
            this.cbStripAudio.AutoSize = true;
            this.cbStripAudio.Location = new System.Drawing.Point(64, 139);
            this.cbStripAudio.Name = "cbStripAudio";
            this.cbStripAudio.Size = new System.Drawing.Size(77, 17);
            this.cbStripAudio.TabIndex = 30;
            this.cbStripAudio.Text = "Strip Audio";
            this.cbStripAudio.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(31, 83);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(84, 13);
            this.label10.TabIndex = 29;
            this.label10.Text = "Audio Channels:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbAudioChannel
            // 
            this.cbAudioChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAudioChannel.FormattingEnabled = true;
            this.cbAudioChannel.Items.AddRange(new object[] {
            "24 Kb/s",
            "32 Kb/s",
            "64 Kb/s",
            "96 Kb/s",
            "128 Kb/s",
            "192 Kb/s",
            "224 Kb/s",
            "256 Kb/s",
            "320 Kb/s",
            "384 Kb/s"});
            this.cbAudioChannel.Location = new System.Drawing.Point(116, 79);
            this.cbAudioChannel.Name = "cbAudioChannel";
            this.cbAudioChannel.Size = new System.Drawing.Size(75, 20);
            this.cbAudioChannel.TabIndex = 28;
            // 
            // cbSampleRate
            // 
            this.cbSampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSampleRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbSampleRate.FormattingEnabled = true;
            this.cbSampleRate.Items.AddRange(new object[] {
            "22050 Hz",
            "24000 Hz",
            "44100 Hz",
            "48000 Hz"});
            this.cbSampleRate.Location = new System.Drawing.Point(116, 25);
            this.cbSampleRate.Name = "cbSampleRate";
            this.cbSampleRate.Size = new System.Drawing.Size(75, 20);
            this.cbSampleRate.TabIndex = 22;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(40, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(75, 13);
            this.label4.TabIndex = 27;
            this.label4.Text = "Bit Rate (kb/s):";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(24, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Sample Rate (Hz):";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(66, 111);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 13);
            this.label8.TabIndex = 25;
            this.label8.Text = "Encoder:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbBitRate
            // 
            this.cbBitRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBitRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBitRate.FormattingEnabled = true;
            this.cbBitRate.Items.AddRange(new object[] {
            "24 Kb/s",
            "32 Kb/s",
            "64 Kb/s",
            "96 Kb/s",
            "128 Kb/s",
            "192 Kb/s",
            "224 Kb/s",
            "256 Kb/s",
            "320 Kb/s",
            "384 Kb/s"});
            this.cbBitRate.Location = new System.Drawing.Point(116, 53);
            this.cbBitRate.Name = "cbBitRate";
            this.cbBitRate.Size = new System.Drawing.Size(75, 20);
            this.cbBitRate.TabIndex = 23;
            // 
            // cbEncoder
            // 
            this.cbEncoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoder.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbEncoder.FormattingEnabled = true;
            this.cbEncoder.Location = new System.Drawing.Point(116, 108);
            this.cbEncoder.Name = "cbEncoder";
            this.cbEncoder.Size = new System.Drawing.Size(75, 20);
            this.cbEncoder.TabIndex = 24;
            // 
            // OutputAudioSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OutputAudioSettingsPanel";
            this.Size = new System.Drawing.Size(425, 167);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
