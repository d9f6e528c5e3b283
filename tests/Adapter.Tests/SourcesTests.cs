using System.Linq;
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
                app.Ui(() => app.Sources.AddFileToSourceList(clip));
                SourceItem item = app.Ui(() => (SourceItem)app.Sources.video__olvSourceList.Objects.Cast<object>().Single());
                app.WaitFor(() => app.Sources.currentlySelectedSourceItem == item);

                Assert.Equal(clip, item.sourceFilePath);
                Assert.True(app.Ui(() => app.Sources.video__olvSourceList.CheckedObjects.Contains(item)));
                AdvancedFileProperties probed = item.advancedFileProperties;
                Assert.InRange(probed.duration, 2.9, 3.1);
                Assert.Equal(320, probed.videoStreamProperties.width);
                Assert.Equal(240, probed.videoStreamProperties.height);
                Assert.NotEqual("", probed.audioStreamProperties.format);
                Assert.True(probed.audioStreamProperties.sampleRate > 0);
            }
            finally
            {
                app.ClearSources();
            }
        }
    }
}
