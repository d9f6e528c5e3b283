/*
 * Checks that output panel settings reach ffmpeg's arguments and the output path: a custom folder
 * with a chosen encoder, a bare profile without audio values, and the custom size boxes under the
 * aspect-ratio lock. The panels belong to the shared window. Each test therefore keeps what it
 * changes and restores it in finally: the directory choice, the encoder, the format, the
 * resolution option and the thread's culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using adapter.Media;
using adapter.Media.Video;
using adapter.UI.Output_Controls;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class OutputSettingsTests
    {
        private readonly AppFixture app;

        public OutputSettingsTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void CustomFolderAndEncoderReachFfmpeg()
        {
            OutputControllerPanel panel = app.Window.mediaViewController1.outputControllerPanel1;
            string output = AppFixture.TempFolder();
            object encoder = null;
            try
            {
                SourceItem item = app.AddSource(AppFixture.MakeClip(AppFixture.TempFolder()));
                app.Ui(() =>
                {
                    panel.video__DirectoryPanel.rbUseCustomDirectory.Checked = true;
                    panel.video__DirectoryPanel.txtDestinationDirectory.Text = output;
                    // The encoder in use is kept so that finally can select it again.
                    encoder = panel.video__VideoSettingsPanel.cbEncoder.SelectedItem;
                    panel.video__VideoSettingsPanel.cbEncoder.SelectedItem = "mpeg4";
                });
                app.PressStartStop();
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                // The chosen encoder shows up as -vcodec in the ffmpeg arguments.
                Assert.Contains(" -vcodec mpeg4", item.processCaller.Arguments);
                // The output keeps the source's name because the custom folder holds no clip.mp4
                // yet.
                Assert.Equal(Path.Combine(output, "clip.mp4"), item.outputFilePath.Replace('\\', '/'));
                Assert.True(File.Exists(Path.Combine(output, "clip.mp4")));
            }
            finally
            {
                app.Ui(() =>
                {
                    panel.video__DirectoryPanel.rbUseSourceDirectory.Checked = true;
                    panel.video__VideoSettingsPanel.cbEncoder.SelectedItem = encoder;
                });
                app.ClearSources();
            }
        }

        [Fact]
        public void FormatWithoutAudioValuesConvertsWithTheSourceAudio()
        {
            OutputAudioSettingsPanel audio = app.Window.mediaViewController1.outputControllerPanel1.video__AudioSettingsPanel;
            VideoFormat original = VideoState.videoState.currentVideoFormat;
            // A profile with only a video codec and a size, and no audio section at all.
            VideoFormat bare = Profiles.Parse("<video><codec><value default=\"1\">mpeg4</value></codec><size><value default=\"1\">320x240</value></size></video>");
            try
            {
                SourceItem item = app.AddSource(AppFixture.MakeClip(AppFixture.TempFolder()));
                app.PickFormat(bare);
                // With no audio values in the format, both audio boxes fall back to Source.
                Assert.Equal("Source", app.Ui(() => audio.cbEncoder.SelectedItem));
                Assert.Equal("Source", app.Ui(() => audio.cbBitRate.SelectedItem));

                app.PressStartStop();
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));
                // No audio codec is passed, yet the output still carries an audio stream from the
                // source.
                Assert.DoesNotContain(" -acodec", item.processCaller.Arguments);
                Assert.True(TagLib.File.Create(item.outputFilePath.Replace('\\', '/')).Properties.MediaTypes.HasFlag(TagLib.MediaTypes.Audio));
            }
            finally
            {
                app.PickFormat(original);
                app.ClearSources();
            }
        }

        [Fact]
        public void LockedRatioKeepsSizesInsideTheirLimits()
        {
            OutputResolutionSettingsPanel panel = app.Window.mediaViewController1.outputControllerPanel1.video__ResolutionSettingsPanel;
            OutputResolutionSettingsPanel image = app.Window.mediaViewController1.outputControllerPanel1.image__ResolutionSettingsPanel;
            // The lock checkbox is private, so it is read by reflection.
            CheckBox ratioLock = (CheckBox)typeof(OutputResolutionSettingsPanel).GetField("cbLockAspectRatio", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            // The second child control of each NumericUpDown is cast to TextBox and typed into, as
            // a user would type.
            TextBox width = (TextBox)panel.nudWidth.Controls[1];
            TextBox height = (TextBox)panel.nudHeight.Controls[1];
            // The option checked before the test, or null if none, is checked again in finally.
            RadioButton chosen = app.Ui(() => new[] { panel.rbResolutionSame, panel.rbResolutionPreset, panel.rbResolutionCustom }.FirstOrDefault(r => r.Checked));
            // The UI thread's culture is kept because the test changes it there.
            CultureInfo culture = app.Ui(() => Thread.CurrentThread.CurrentCulture);
            try
            {
                app.Ui(() =>
                {
                    // No source yet: locking the ratio leaves the height alone.
                    panel.SetPixelDimensions(0, 0);
                    panel.rbResolutionCustom.Checked = true;
                    ratioLock.Checked = false;
                    // Unchecking and then checking makes the lock's change run even if it was
                    // already checked.
                    ratioLock.Checked = true;

                    // A tall source: the height that a typed width asks for is capped.
                    panel.SetPixelDimensions(100, 400);
                    Assert.True(width.Focus(), "the width box took no focus");
                    width.Text = "1000";
                    // A width of 1000 on a 100x400 source would ask for a height of 4000, so the
                    // height stops at its maximum.
                    Assert.Equal(panel.nudHeight.Maximum, panel.nudHeight.Value);

                    // A wide source: the same for a typed height.
                    panel.SetPixelDimensions(400, 100);
                    height.Focus();
                    height.Text = "1000";
                    // A height of 1000 on a 400x100 source would ask for a width of 4000, so the
                    // width stops at its maximum.
                    Assert.Equal(panel.nudWidth.Maximum, panel.nudWidth.Value);

                    // The height box is checked against its own text, not the width last typed.
                    width.Focus();
                    width.Text = "1500";
                    CancelEventArgs leaving = new CancelEventArgs();
                    // The private validating handler is called with the height box as sender.
                    AppFixture.Call(panel, "txtHeight_Validating", height, leaving);
                    Assert.False(leaving.Cancel);
                    // Leaving the height box must not be cancelled. Its text must come from its
                    // own value, not from the 1500 just typed as width.
                    Assert.Equal("376", height.Text);

                    // FFmpeg reads the quality with a decimal point whatever the culture.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    panel.rbResolutionSame.Checked = true;
                    // Same size adds no size arguments, leaving only the quality. It must be
                    // written with a point even under German culture, whose decimal separator is a
                    // comma.
                    Assert.Equal(" -qcomp 0.8", panel.GetFFMPEGArgumentsFromPanel(null));

                    // The Image tab lists no preset sizes, so Preset keeps the source size there.
                    image.rbResolutionPreset.Checked = true;
                    // The image panel's Preset adds no size either, as no preset sizes are listed
                    // there.
                    Assert.Equal(" -qcomp 0.8", image.GetFFMPEGArgumentsFromPanel(null));
                });
            }
            finally
            {
                app.Ui(() =>
                {
                    // The culture is put back first so that later UI code formats numbers as
                    // before.
                    Thread.CurrentThread.CurrentCulture = culture;
                    image.rbResolutionSame.Checked = true;
                    // The source dimensions are reset to 0, as at the start of the test.
                    panel.SetPixelDimensions(0, 0);
                    if (chosen != null)
                    {
                        chosen.Checked = true;
                    }
                });
            }
        }
    }
}
