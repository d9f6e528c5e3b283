using System;
using System.Linq;
using System.Windows.Forms;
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

        /// <summary>
        /// Clicks a format entry of the chooser's menu, as built by the toolbar.
        /// </summary>
        private void Pick(VideoFormat format)
        {
            app.Ui(() => AppFixture.Call(app.Window.mainToolbar1, "OnMenuItemClick", new MenuItem(format.name) { Tag = format }, EventArgs.Empty));
        }

        [Fact]
        public void PickedVideoFormatIsCurrentAndSaved()
        {
            VideoFormat original = VideoState.videoState.currentVideoFormat;
            VideoFormat other = XMLConfigManager.xmlManager.videoFormats.Cast<VideoFormat>().First(f => f.format != original.format);
            try
            {
                Pick(other);

                Assert.Same(other, VideoState.videoState.currentVideoFormat);
                Assert.Same(other, app.Window.mainToolbar1.currentMediaFormat);
                Settings.Default.Reload();
                Assert.Equal(other.name, Settings.Default.defaultVideoFormat);
            }
            finally
            {
                Pick(original);
            }
        }
    }
}
