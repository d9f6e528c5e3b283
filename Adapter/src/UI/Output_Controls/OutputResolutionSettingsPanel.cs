using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using TorriVo;
using adapter.Media.Video;

namespace adapter.UI.Output_Controls
{
    /// <summary>
    /// Output panel for customizing all resolution-related outputting parameters.
    /// </summary>
    internal partial class OutputResolutionSettingsPanel : UserControl
    {
        private double originalWidth;
        private double originalHeight;
        private double originalAspectRatio;
        private TextBox txtWidth;
        private TextBox txtHeight;
        /// <summary>
        /// Holds the last text typed into a box while the ratio is locked. Each Validating handler
        /// first sets it to the text of the box being validated, then checks it.
        /// </summary>
        private string val;

        internal OutputResolutionSettingsPanel()
        {
            // This must run first, because nudWidth and nudHeight are created here.
            InitializeComponent();

            //Hack: the numeric boxes don't report each typed character, so in order to lock
            //the aspect ratio on the fly we hook into the TextBoxes inside the NumericUpDowns
            //and catch their TextChanged events.
            txtWidth = (TextBox)nudWidth.Controls[1];
            // This relies on the edit box being the second child control of the NumericUpDown; any
            // other control there makes the cast throw.
            txtWidth.TextChanged += new EventHandler(txtWidth_TextChanged);
            txtWidth.Validating += new CancelEventHandler(txtWidth_Validating);
            txtHeight = (TextBox)nudHeight.Controls[1];
            txtHeight.TextChanged += new EventHandler(txtHeight_TextChanged);
            txtHeight.Validating += new CancelEventHandler(txtHeight_Validating);
            
            //these two checkboxes are not used
            cbMaintainAlpha.Visible = false;
            cbOutputAsGrayscale.Visible = false;

            //initially this checkbox has an undefined value
            cbShrinkOnly.Enabled = false;
        }

        internal void SetPixelDimensions(int width, int height)
        {
            if (width > nudWidth.Maximum)
                nudWidth.Value = nudWidth.Maximum;
            else
                nudWidth.Value = width;

            if (height > nudHeight.Maximum)
                nudHeight.Value = nudHeight.Maximum;
            else
                nudHeight.Value = height;
             
            // The unclamped source size is kept so the ratio follows the source even when the
            // boxes were capped.
            originalWidth = width;
            originalHeight = height;
            // A height of 0 gives Infinity or NaN rather than an exception. NaN fails the > 0
            // tests in the typing handlers, which then set the other box to 0. Until this method
            // runs the ratio is 0, with the same result.
            originalAspectRatio = originalWidth / originalHeight;
        }

        internal void PopulateResolution()
        {
            this.cbSize.Items.Clear();
            ArrayList vsizes = VideoState.videoState.currentVideoFormat.GetVideoSizes();
            this.cbSize.Items.AddRange(vsizes.ToArray());
            //the combobox shows a default resolution for the selected video encoding format
            //retrieve the default value's index and set the combobox to that index
            this.cbSize.SelectedIndex = VideoState.videoState.currentVideoFormat.GetVideoSizeDefaultIndex();
            //the last element of the format's size list is the highest resolution that
            //particular format can handle; use it as the limit for the custom size boxes.
            string biggestsize = (string)vsizes[vsizes.Count - 1];
            // Entries are "WIDTHxHEIGHT" strings, width first. The list must not be empty, since
            // index Count - 1 is read.
            string[] tmp = biggestsize.Split('x');
            this.nudWidth.Maximum = Convert.ToInt32(tmp[0]);
            this.nudHeight.Maximum = Convert.ToInt32(tmp[1]);
        }

        private void rbResolutionPreset_CheckedChanged(object sender, EventArgs e)
        {
            // Both this and the Custom handler write cbShrinkOnly.Enabled; whichever runs last
            // when the selection moves decides it.
            cbSize.Enabled = rbResolutionPreset.Checked;
            cbShrinkOnly.Enabled = rbResolutionPreset.Checked;
        }

        private void rbResolutionCustom_CheckedChanged(object sender, EventArgs e)
        {
            cbLockAspectRatio.Enabled = rbResolutionCustom.Checked;
            nudWidth.Enabled = rbResolutionCustom.Checked;
            nudHeight.Enabled = rbResolutionCustom.Checked;
            cbShrinkOnly.Enabled = rbResolutionCustom.Checked;
        }

        /// <summary>
        /// This handles tbQuality.Scroll, which fires on user moves only; setting tbQuality.Value
        /// in code leaves the label unchanged.
        /// </summary>
        private void tbQuality_Scroll(object sender, EventArgs e)
        {
            lblQuality.Text = tbQuality.Value.ToString() + "%";
        }

        private void txtWidth_TextChanged(object sender, EventArgs e)
        {
            // Focus decides which box drives the other. Setting nudHeight.Value below rewrites
            // txtHeight and raises its TextChanged, but txtHeight is not focused then, so the two
            // handlers never feed each other.
            if (cbLockAspectRatio.Checked && txtWidth.Focused == true)
            {
                val = txtWidth.Text;
                if (originalAspectRatio > 0) //if the original resolution aspect is >0)
                {
                    int setVal;
                    if (!int.TryParse(val, out setVal))
                        return;
                    // With a 1920x1080 source the ratio is 1.7778, so typing 1282 gives 721.125,
                    // truncated to 721, then bumped to 722 below.
                    // Capped at the box's Maximum, which setting Value does not allow past.
                    nudHeight.Value = Math.Min((int)(setVal / originalAspectRatio), nudHeight.Maximum);
                }
                else nudHeight.Value = 0;

                // odd dimensions are bumped up by one to keep them even
                if ((int)nudHeight.Value % 2 != 0) nudHeight.Value++;

            } 
        }

        // reject values outside the allowed range
        private void txtWidth_Validating(object sender, CancelEventArgs e)
        {
            int iVal = 0;
            val = txtWidth.Text;
            // An unparsable or empty val becomes 0, which passes the range check while Minimum is
            // 0.
            int.TryParse(val, out iVal);
            if (iVal > nudWidth.Maximum || iVal < nudWidth.Minimum)
            {
                txtWidth.Text = val;
                // Cancelling keeps focus in the box until the value is back in range.
                e.Cancel = true;
            }
        }
        private void txtHeight_TextChanged(object sender, EventArgs e)
        {
            if (cbLockAspectRatio.Checked && txtHeight.Focused == true)
            {
                val = txtHeight.Text;
                if (originalAspectRatio > 0) //if the original resolution aspect is >0)
                {
                    int setVal;
                    if (!int.TryParse(val, out setVal))
                        return;
                    // A height of 720 at a 1.7778 ratio gives a width of 1280.
                    nudWidth.Value = Math.Min((int)(setVal * originalAspectRatio), nudWidth.Maximum);
                }
                else nudWidth.Value = 0;

                // odd dimensions are bumped up by one to keep them even
                if ((int)nudWidth.Value % 2 != 0) nudWidth.Value++;
            }
        }
        private void txtHeight_Validating(object sender, CancelEventArgs e)
        {
            int iVal = 0;
            val = txtHeight.Text;
            int.TryParse(val, out iVal);
            if (iVal > nudHeight.Maximum || iVal < nudHeight.Minimum)
            {
                txtHeight.Text = val;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The designer sets Checked before attaching this handler, so it runs only on later
        /// toggles. Width is kept and height recomputed: 640 wide at 1920x1080 gives 360. Before
        /// SetPixelDimensions gives a ratio, the height is left as it is.
        /// </summary>
        private void cbLockAspectRatio_CheckedChanged(object sender, EventArgs e)
        {
            if (cbLockAspectRatio.Checked && originalAspectRatio > 0)
            {
                int setVal = Convert.ToInt32(nudWidth.Value);
                nudHeight.Value = Math.Min((int)(setVal / originalAspectRatio), nudHeight.Maximum);
            }
        }

        /// <summary>
        /// Returns FFMPEG arguments as a string for altering output resolution from information
        /// contained within this control, panel-wide.
        /// </summary>
        /// <param name="source">SourceItem for this source media</param>
        /// <returns>FFMPEG arguments as a string</returns>
        internal string GetFFMPEGArgumentsFromPanel(SourceItem source)
        {
            string ffmpegCommands = "";
            // With Same as source selected, or Preset with no size to choose from as in the Image
            // tab, no -s is added and the output keeps the source size. Every fragment starts
            // with a space so they can be appended.
            if (this.rbResolutionPreset.Checked && this.cbSize.SelectedItem != null)
            {
                if (this.cbShrinkOnly.Checked)
                {
                    string selectedSize = this.cbSize.SelectedItem.ToString();
                    string[] widthAndHeight = selectedSize.Split('x');

                    // Each dimension is checked on its own, and if either is too big the source
                    // size replaces the preset as a whole. A 1280x720 preset on a 640x480 source
                    // gives -s 640x480.
                    if (Convert.ToInt32(widthAndHeight[0]) >
                        source.advancedFileProperties.videoStreamProperties.width ||
                        Convert.ToInt32(widthAndHeight[1]) >
                        source.advancedFileProperties.videoStreamProperties.height)
                        
                        ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_SIZE +
                            source.advancedFileProperties.videoStreamProperties.width +
                            "x" + source.advancedFileProperties.videoStreamProperties.height;
                    
                    else
                        ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_SIZE + this.cbSize.SelectedItem.ToString();
                }
                else
                    ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_SIZE + this.cbSize.SelectedItem.ToString();
            }
            else if (this.rbResolutionCustom.Checked)
            {
                if (this.cbShrinkOnly.Checked)
                {
                    if (this.nudWidth.Value >
                        source.advancedFileProperties.videoStreamProperties.width ||
                        this.nudHeight.Value >
                        source.advancedFileProperties.videoStreamProperties.height)
                        
                        ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_SIZE +
                            source.advancedFileProperties.videoStreamProperties.width +
                            "x" + source.advancedFileProperties.videoStreamProperties.height;
                    
                    else
                        ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_SIZE +
                            this.nudWidth.Value.ToString() + "x" +
                            this.nudHeight.Value.ToString();
                }
                else
                    ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_SIZE +
                        this.nudWidth.Value.ToString() + "x" +
                        this.nudHeight.Value.ToString();
            }
            // The slider runs from 0 to 100, so the default 80 becomes " -qcomp 0.8".
            double quality = this.tbQuality.Value * 0.01;
            ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_VIDEO_QUALITY + quality.ToString(System.Globalization.CultureInfo.InvariantCulture);

            //images carry no audio stream
            if (MainWindow.mainWindowCommonInstance.currentMediaMode == AdapterMediaMode.Image)
            {
                ffmpegCommands += FFmpegOutputDecoder.FFMPEG_CMD_AUDIO_STRIP_AUDIO;
            }

            MainWindow.crashReporterInstance.logEvent(LogVerbosity.Verbose, "[OUTPUT] resolution settings cmd = " + ffmpegCommands);

            return ffmpegCommands;
        }
    }
}
