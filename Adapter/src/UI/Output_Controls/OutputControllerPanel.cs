/*
 * Creates a separate set of settings panels for each media mode up front. AddOutputPanels empties
 * the top-down flow panel and adds back only the current mode's set, so the same panel instances
 * are reused when the mode changes. The choice reads MainWindow's shared instance and, for Video,
 * the shared video state, so both must exist before the call. Download matches no case and leaves
 * the flow panel empty.
 */
using System.Windows.Forms;
using adapter.Media.Video;

namespace adapter.UI.Output_Controls
{
    /// <summary>
    /// Holds the output settings panels of every media mode and shows those of the current mode,
    /// stacked top to bottom.
    /// </summary>
    internal class OutputControllerPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel flowPanel;
        internal OutputDirectoryPanel video__DirectoryPanel;
        internal OutputVideoSettingsPanel video__VideoSettingsPanel;
        internal OutputAudioSettingsPanel video__AudioSettingsPanel;
        internal OutputResolutionSettingsPanel video__ResolutionSettingsPanel;
        internal OutputTimeCroppingPanel video__TimeCroppingPanel;
        internal SourceFileDetailsControl video__SourceFileDetailsControl;
        internal OutputDirectoryPanel audio__DirectoryPanel;
        internal OutputAudioSettingsPanel audio__AudioSettingsPanel;
        internal OutputTimeCroppingPanel audio__TimeCroppingPanel;
        internal SourceFileDetailsControl audio__SourceFileDetailsControl;
        internal OutputDirectoryPanel image__DirectoryPanel;
        internal OutputResolutionSettingsPanel image__ResolutionSettingsPanel;
        internal SourceFileDetailsControl image__SourceFileDetailsControl;

        internal OutputControllerPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the panels of the current media mode. A video format of the "audio_only" group
        /// gets no video and resolution panels.
        /// </summary>
        internal void AddOutputPanels()
        {
            // Layout is suspended so that the clear and every add reflow once, at ResumeLayout,
            // instead of after each change.
            flowPanel.SuspendLayout();
            flowPanel.Controls.Clear();
            switch (MainWindow.mainWindowCommonInstance.currentMediaMode)
            {
                case AdapterMediaMode.Video:
                    flowPanel.Controls.Add(video__DirectoryPanel);
                    // Example: if the current format's group is "audio_only", the Video mode gets
                    // four panels (directory, audio, cropping, details). Any other group gets six,
                    // with the video and resolution panels placed between directory and audio.
                    if (!VideoState.videoState.currentVideoFormat.group.Equals("audio_only"))
                    {
                        flowPanel.Controls.Add(video__VideoSettingsPanel);
                        flowPanel.Controls.Add(video__ResolutionSettingsPanel);
                    }
                    flowPanel.Controls.Add(video__AudioSettingsPanel);
                    flowPanel.Controls.Add(video__TimeCroppingPanel);
                    flowPanel.Controls.Add(video__SourceFileDetailsControl);
                    break;
                case AdapterMediaMode.Audio:
                    flowPanel.Controls.Add(audio__DirectoryPanel);
                    flowPanel.Controls.Add(audio__AudioSettingsPanel);
                    flowPanel.Controls.Add(audio__TimeCroppingPanel);
                    flowPanel.Controls.Add(audio__SourceFileDetailsControl);
                    break;
                case AdapterMediaMode.Image:
                    flowPanel.Controls.Add(image__DirectoryPanel);
                    flowPanel.Controls.Add(image__ResolutionSettingsPanel);
                    flowPanel.Controls.Add(image__SourceFileDetailsControl);
                    break;
            }
            // Passing true runs the pending layout at once, so the new stack shows immediately.
            flowPanel.ResumeLayout(true);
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
        /// None of the mode panels is added to the flow panel here, so it stays empty until
        /// AddOutputPanels runs. Only the directory panels get a MediaMode, which chooses their
        /// saved folder and whether the rbDirectITunes option shows.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.video__DirectoryPanel = new OutputDirectoryPanel();
            this.video__VideoSettingsPanel = new OutputVideoSettingsPanel();
            this.video__AudioSettingsPanel = new OutputAudioSettingsPanel();
            this.video__ResolutionSettingsPanel = new OutputResolutionSettingsPanel();
            this.video__TimeCroppingPanel = new OutputTimeCroppingPanel();
            this.video__SourceFileDetailsControl = new SourceFileDetailsControl();
            this.audio__DirectoryPanel = new OutputDirectoryPanel();
            this.audio__AudioSettingsPanel = new OutputAudioSettingsPanel();
            this.audio__TimeCroppingPanel = new OutputTimeCroppingPanel();
            this.audio__SourceFileDetailsControl = new SourceFileDetailsControl();
            this.image__DirectoryPanel = new OutputDirectoryPanel();
            this.image__ResolutionSettingsPanel = new OutputResolutionSettingsPanel();
            this.image__SourceFileDetailsControl = new SourceFileDetailsControl();
            this.SuspendLayout();
            // 
            // flowPanel
            // 
            this.flowPanel.AutoScroll = true;
            this.flowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowPanel.Location = new System.Drawing.Point(0, 0);
            this.flowPanel.Name = "flowPanel";
            this.flowPanel.Size = new System.Drawing.Size(544, 574);
            this.flowPanel.TabIndex = 0;
            this.flowPanel.WrapContents = false;
            // 
            // directory panels
            // 
            this.video__DirectoryPanel.MediaMode = AdapterMediaMode.Video;
            this.video__DirectoryPanel.Name = "video__DirectoryPanel";
            this.audio__DirectoryPanel.MediaMode = AdapterMediaMode.Audio;
            this.audio__DirectoryPanel.Name = "audio__DirectoryPanel";
            this.image__DirectoryPanel.MediaMode = AdapterMediaMode.Image;
            this.image__DirectoryPanel.Name = "image__DirectoryPanel";
            // 
            // OutputControllerPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowPanel);
            this.Name = "OutputControllerPanel";
            this.Size = new System.Drawing.Size(544, 574);
            this.ResumeLayout(false);
        }
    }
}
