using System.Drawing;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class PreviewTests
    {
        [Fact]
        public void FrameIsDecodedAtTheSourceSize()
        {
            SourceItem source = new SourceItem(AppFixture.MakeClip(AppFixture.TempFolder()));

            Image frame = FFmpegOutputDecoder.getFrameFromVideoAtTime(source, 1, false);

            // The placeholder, Properties.Resources.videoIcon, is 32x32.
            Assert.Equal(new Size(320, 240), frame.Size);
        }
    }
}
