/*
 * Checks the format presets and profile parsing. The first test reads the loaded preset manager's
 * groups and formats, and requires each video format to offer at least one audio codec. The second
 * parses a small profile, and refuses a dictionary that lacks a groups entry.
 */
using System.Collections.Generic;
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
            // This ringtone preset sits in the video list, yet its format is "m4a".
            Assert.Contains(presets.videoFormats.Cast<VideoFormat>(), f => f.name == "iPhone Ringtone (*.m4r)" && f.format == "m4a");
            Assert.Contains(presets.audioFormats.Cast<AudioFormat>(), f => f.name == "iPhone Ringtone (.m4r)");
            Assert.Contains(presets.imageFormats.Cast<ImageFormat>(), f => f.format == "png");
            Assert.All(presets.videoFormats.Cast<VideoFormat>(), f => Assert.NotEmpty(f.GetAudioCodecs()));
        }

        [Fact]
        public void ProfileKeysFollowTheOpenElementsAndIncompleteProfilesAreRefused()
        {
            // The values inside codec become the video codec list, while the empty size element
            // adds none.
            VideoFormat format = Profiles.Parse("<video><size/><codec><value>libx264</value><value default=\"1\">mpeg4</value></codec></video>");
            Assert.Equal(new object[] { "libx264", "mpeg4" }, format.GetVideoCodecs().ToArray());
            // The second value carries default="1", so the default index is 1, pointing at mpeg4.
            Assert.Equal(1, format.GetVideoCodecDefaultIndex());

            // A profile read without a groups attribute has no group.
            Assert.False(new VideoFormat().FromDictionary(new Dictionary<string, object> { { "format__name", "MP4" }, { "format__identifier", "mp4" } }));
        }
    }
}
