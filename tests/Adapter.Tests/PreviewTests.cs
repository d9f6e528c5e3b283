/*
 * Checks two preview behaviours against the shared running app. One test grabs a single frame of a
 * generated clip and expects an image at the clip's own 320x240 size, with no temporary file left
 * behind. The other starts and stops preview playback, and expects the time-cropping controls to
 * be disabled during playback and restored afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using adapter.UI.Output_Controls;
using adapter.UI.Preview_Controls;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class PreviewTests
    {
        private readonly AppFixture app;

        public PreviewTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void FrameIsDecodedAtTheSourceSize()
        {
            SourceItem source = new SourceItem(AppFixture.MakeClip(AppFixture.TempFolder()));
            // The temp folder's file count is taken before the grab, so that any file the grab
            // creates and leaves behind shows up as a larger count afterwards.
            int tempFiles = Directory.GetFiles(Path.GetTempPath()).Length;

            Image frame = FFmpegOutputDecoder.getFrameFromVideoAtTime(source, 1, false);

            // The placeholder, Properties.Resources.videoIcon, is 32x32.
            Assert.Equal(new Size(320, 240), frame.Size);
            // The grab leaves no temporary file behind.
            Assert.Equal(tempFiles, Directory.GetFiles(Path.GetTempPath()).Length);
        }

        [Fact]
        public void PlaybackGivesBackTheCroppingStateItFound()
        {
            OutputPreviewPanel preview = app.Window.mediaViewController1.outputPreviewPanel1;
            OutputTimeCroppingPanel panel = app.Window.mediaViewController1.outputControllerPanel1.video__TimeCroppingPanel;
            try
            {
                SourceItem item = app.AddSource(AppFixture.MakeClip(AppFixture.TempFolder()));
                app.WaitFor(() => app.Sources.currentlySelectedSourceItem == item);
                // The click handlers and the control reads all run inside app.Ui.
                app.Ui(() =>
                {
                    // Call invokes the handler by its name with a null sender, rather than
                    // clicking the button.
                    AppFixture.Call(preview, "btnPreviewPlay_Click", null, EventArgs.Empty);
                    // While playback runs, the cropping checkbox must be disabled.
                    Assert.False(panel.cbEnableCropping.Enabled);
                    AppFixture.Call(preview, "btnPreviewStop_Click", null, EventArgs.Empty);

                    // Cropping applies but is not checked, so only its checkbox is enabled again.
                    Assert.True(panel.cbEnableCropping.Enabled);
                    Assert.False(panel.tbStart.Enabled);
                });
            }
            finally
            {
                // Clearing in finally means a failed assertion still leaves the shared app with no
                // sources for the next test in the collection.
                app.ClearSources();
            }
        }
    }
}
