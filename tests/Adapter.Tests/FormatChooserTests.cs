/*
 * Checks that picking a video format from the toolbar menu makes it the current format in both
 * VideoState and the toolbar and saves its name in the settings. The earlier format is picked
 * again afterwards.
 */
using System.Linq;
using adapter.Media;
using adapter.Media.Video;
using adapter.Properties;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class FormatChooserTests
    {
        private readonly AppFixture app;

        public FormatChooserTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void PickedVideoFormatIsCurrentAndSaved()
        {
            VideoFormat original = VideoState.videoState.currentVideoFormat;
            // Any format whose format field differs from the current one, so the pick is a real
            // change.
            VideoFormat other = XMLConfigManager.xmlManager.videoFormats.Cast<VideoFormat>().First(f => f.format != original.format);
            try
            {
                app.PickFormat(other);

                Assert.Same(other, VideoState.videoState.currentVideoFormat);
                Assert.Same(other, app.Window.mainToolbar1.currentMediaFormat);
                // Reload reads the settings back from storage, so the check passes only if the
                // name was saved and not just set in memory.
                Settings.Default.Reload();
                Assert.Equal(other.name, Settings.Default.defaultVideoFormat);
            }
            finally
            {
                app.PickFormat(original);
            }
        }
    }
}
