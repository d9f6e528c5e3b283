using System.Linq;
using adapter.Media;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void PresetsLoadFromTheEmbeddedXml()
        {
            XMLConfigManager presets = XMLConfigManager.xmlManager;
            Assert.True(presets.IsLoaded());
            Assert.NotNull(presets.FindGroupByName("other"));
            Assert.NotNull(presets.FindGroupByName("audio_only"));
            Assert.Contains(presets.videoFormats.Cast<VideoFormat>(), f => f.name == "iPhone Ringtone (*.m4r)" && f.format == "m4a");
            Assert.Contains(presets.audioFormats.Cast<AudioFormat>(), f => f.name == "iPhone Ringtone (.m4r)");
            Assert.Contains(presets.imageFormats.Cast<ImageFormat>(), f => f.format == "png");
            Assert.All(presets.videoFormats.Cast<VideoFormat>(), f => Assert.NotEmpty(f.GetAudioCodecs()));
        }
    }
}
