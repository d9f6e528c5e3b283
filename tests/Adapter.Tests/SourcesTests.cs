using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class SourcesTests
    {
        private readonly AppFixture app;

        public SourcesTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void AddedVideoIsProbedCheckedAndSelected()
        {
            string clip = AppFixture.MakeClip(AppFixture.TempFolder());
            try
            {
                SourceItem item = app.AddSource(clip);
                app.WaitFor(() => app.Sources.currentlySelectedSourceItem == item);

                Assert.True(app.Ui(() => app.Sources.video__olvSourceList.CheckedObjects.Contains(item)));
                AdvancedFileProperties probed = item.advancedFileProperties;
                Assert.InRange(probed.duration, 2.9, 3.1);
                Assert.Equal(320, probed.videoStreamProperties.width);
                Assert.Equal(240, probed.videoStreamProperties.height);
                Assert.StartsWith("aac", probed.audioStreamProperties.format);
                Assert.Equal(44100, probed.audioStreamProperties.sampleRate);
            }
            finally
            {
                app.ClearSources();
            }
        }
    }
}
