/*
 * Checks that creating a SourceItem probes its file. The first test goes through the running app:
 * it adds a generated clip, waits for it to be selected, then checks that the list has checked it
 * and that duration, frame size and audio stream were read. The second test builds its own files
 * with ffmpeg and probes them directly on a worker thread under a German culture, with a time
 * limit. One is a video at 30000/1001 fps carrying a thousand long metadata tags. The other is an
 * MP3 given an unreadable front cover through TagLib.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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

                // CheckedObjects belongs to the list control, so it is read inside app.Ui.
                Assert.True(app.Ui(() => app.Sources.video__olvSourceList.CheckedObjects.Contains(item)));
                AdvancedFileProperties probed = item.advancedFileProperties;
                // The range leaves room for rounding around a clip of about three seconds.
                Assert.InRange(probed.duration, 2.9, 3.1);
                Assert.Equal(320, probed.videoStreamProperties.width);
                Assert.Equal(240, probed.videoStreamProperties.height);
                // StartsWith accepts format strings that carry more text after "aac".
                Assert.StartsWith("aac", probed.audioStreamProperties.format);
                Assert.Equal(44100, probed.audioStreamProperties.sampleRate);
            }
            finally
            {
                app.ClearSources();
            }
        }

        [Fact]
        public void ProbeReadsLongReportsDecimalsAndBrokenCovers()
        {
            string folder = AppFixture.TempFolder();
            // A 29.97 fps clip whose tags make FFmpeg's report larger than pipes hold.
            string clip = Path.Combine(folder, "tagged.mkv");
            // A thousand tags of 250 'x' each add 1000 × 250 = 250,000 characters of values to the
            // report. WaitForExit makes sure the file is finished before it is probed.
            Process.Start(new ProcessStartInfo("/usr/bin/ffmpeg",
                "-v error -f lavfi -i testsrc=duration=3:size=320x240:rate=30000/1001 -pix_fmt yuv420p" +
                string.Concat(Enumerable.Range(0, 1000).Select(i => " -metadata k" + i + "=" + new string('x', 250))) +
                " \"" + clip + "\"") { UseShellExecute = false }).WaitForExit();
            string song = Path.Combine(folder, "song.mp3");
            Process.Start(new ProcessStartInfo("/usr/bin/ffmpeg",
                "-v error -f lavfi -i sine=duration=2 \"" + song + "\"") { UseShellExecute = false }).WaitForExit();
            TagLib.File tagged = TagLib.File.Create(song);
            // The picture is four arbitrary bytes labelled image/jpeg, so the cover cannot be read
            // as an image.
            tagged.Tag.Pictures = new TagLib.IPicture[] { new TagLib.Picture(new TagLib.ByteVector(new byte[] { 1, 2, 3, 4 })) { Type = TagLib.PictureType.FrontCover, MimeType = "image/jpeg" } };
            // Save writes the tag into song.mp3 before the probe opens it.
            tagged.Save();
            SourceItem video = null;
            SourceItem audio = null;

            // A new item probes its file.
            Task probe = Task.Run(() =>
            {
                // The worker's culture is saved here and restored in finally, so the pool thread
                // does not keep the German culture after this task.
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // FFmpeg writes its times and rates with a decimal point whatever the culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    video = new SourceItem(clip);
                    audio = new SourceItem(song);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            });

            // Wait(60000) returns false after 60 s instead of blocking forever, so a probe stuck
            // on a full pipe fails here.
            Assert.True(probe.Wait(60000), "the probe hung");
            Assert.InRange(video.advancedFileProperties.duration, 2.9, 3.1);
            // 30000/1001 is 29.97002…, so this exact comparison needs the probed rate to come out
            // as 29.97, read with a decimal point despite the German culture.
            Assert.Equal(29.97, video.advancedFileProperties.videoStreamProperties.fps);
            // The unreadable cover must give null artwork rather than stop the probe.
            Assert.Null(audio.advancedFileProperties.audioMetadata.meta__artwork);
            Assert.Equal(44100, audio.advancedFileProperties.audioStreamProperties.sampleRate);
        }
    }
}
