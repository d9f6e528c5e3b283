/*
 * End-to-end conversion checks run against the one shared window of the "app" collection fixture.
 * Each test adds a source through AppFixture, presses Start/Stop and reads the closing message
 * box, whose text tells success from failure. The window, its source lists, the chosen format and
 * the output panels are shared by every test in the collection. So each test puts back what it
 * changed in a finally block: it clears sources, unchecks cropping, and returns to the Video tab
 * or the earlier format. Clips and songs are made by ffmpeg in fresh temp folders.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using adapter.Media;
using adapter.Media.Audio;
using adapter.UI.Output_Controls;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class ConversionTests
    {
        private readonly AppFixture app;

        public ConversionTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void ClipIsConvertedNextToItsSource()
        {
            string folder = AppFixture.TempFolder();
            try
            {
                SourceItem item = app.AddSource(AppFixture.MakeClip(folder));
                app.PressStartStop();
                // PressStartStop only posts the click, so the conversion runs while this polls,
                // for up to 120 s, for the message box that ends it.
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                // The flag belongs to the window, so it is read on the UI thread.
                Assert.False(app.Ui(() => app.Window.convertingFiles));
                Assert.Equal(100, item.conversionProgress);
                Assert.Equal("Completed!", item.conversionStatus);
                // The source's own name is taken, so the output is numbered.
                string output = item.outputFilePath.Replace('\\', '/');
                // The stored path has its backslashes turned into slashes so that it can match the
                // '/'-joined path from Path.Combine.
                Assert.Equal(Path.Combine(folder, "clip 1.mp4"), output);
                Assert.True(new FileInfo(output).Length > 0);
            }
            finally
            {
                app.ClearSources();
            }
        }

        [Fact]
        public void CroppedClipHoldsOnlyTheChosenSpan()
        {
            OutputTimeCroppingPanel panel = app.Window.mediaViewController1.outputControllerPanel1.video__TimeCroppingPanel;
            try
            {
                SourceItem item = app.AddSource(AppFixture.MakeClip(AppFixture.TempFolder()));
                app.Ui(() =>
                {
                    // As a drag of the sliders does after cropping is switched on.
                    panel.cbEnableCropping.Checked = true;
                    // Start is set to a quarter and end to three quarters of each slider's range,
                    // so the span is half the clip. For a 3 s source that is a start of 0.75 s and
                    // a length of 1.5 s.
                    panel.tbStart.Value = panel.tbStart.Maximum / 4;
                    // Setting Value from code raises no Scroll event, so the handler is called by
                    // reflection to pass the new position on to the panel.
                    AppFixture.Call(panel, "tbStart_Scroll", null, EventArgs.Empty);
                    panel.tbEnd.Value = panel.tbEnd.Maximum * 3 / 4;
                    AppFixture.Call(panel, "tbEnd_Scroll", null, EventArgs.Empty);
                });
                app.PressStartStop();
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                // The expected numbers are based on the duration the program read for the source,
                // not on the nominal 3 s.
                double duration = item.advancedFileProperties.duration;
                // The seek and the length are read back from the arguments ffmpeg was started
                // with.
                Match crop = Regex.Match(item.processCaller.Arguments, " -ss ([0-9.]+) -t ([0-9.]+)");
                // The full argument line is the failure message, so a missing match shows what was
                // passed.
                Assert.True(crop.Success, item.processCaller.Arguments);
                // The numbers are parsed with the invariant culture so that a point reads as the
                // decimal separator, then compared to 3 decimal places.
                Assert.Equal(duration / 4, double.Parse(crop.Groups[1].Value, CultureInfo.InvariantCulture), 3);
                Assert.Equal(duration / 2, double.Parse(crop.Groups[2].Value, CultureInfo.InvariantCulture), 3);
                double outputDuration = TagLib.File.Create(item.outputFilePath.Replace('\\', '/')).Properties.Duration.TotalSeconds;
                // The measured length of the written file gets 0.3 s of slack either way, unlike
                // the exact check on the arguments.
                Assert.InRange(outputDuration, duration / 2 - 0.3, duration / 2 + 0.3);
            }
            finally
            {
                // Cropping is switched off again because the panel is shared and would crop the
                // conversions of later tests.
                app.Ui(() => panel.cbEnableCropping.Checked = false);
                app.ClearSources();
            }
        }

        [Fact]
        public void UnreadableSourceFails()
        {
            string file = Path.Combine(AppFixture.TempFolder(), "text.mp4");
            // A text file with a video extension, which cannot be decoded, so the conversion ends
            // in failure.
            File.WriteAllText(file, "not a video\n");
            try
            {
                SourceItem item = app.AddSource(file);
                app.PressStartStop();
                Assert.Equal("The conversion process ended unsuccessfully.", app.CloseMessageBox(120));

                Assert.Equal("Failed!", item.conversionStatus);
            }
            finally
            {
                app.ClearSources();
            }
        }

        [Fact]
        public void AudioIsConvertedIntoTheMusicFolderAndAddedToITunes()
        {
            string song = Path.Combine(AppFixture.TempFolder(), "song.mp3");
            Process.Start(new ProcessStartInfo("/usr/bin/ffmpeg",
                "-v error -f lavfi -i sine=duration=2 -metadata title=Tune \"" + song + "\"") { UseShellExecute = false }).WaitForExit();
            // The folder is there already, so checking Add to iTunes asks nothing.
            string folder = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic), "Adapter")).FullName;
            OutputDirectoryPanel panel = app.Window.mediaViewController1.outputControllerPanel1.audio__DirectoryPanel;
            // The console writer is kept for restoring, while Console.Out collects the printed
            // lines in the StringWriter.
            TextWriter console = Console.Out;
            // The iTunes stand-in prints each track it adds to a playlist.
            StringWriter iTunes = new StringWriter();
            Console.SetOut(iTunes);
            try
            {
                app.Ui(() =>
                {
                    // The Audio tab is shown first so that the song goes into the audio list and
                    // the audio panels apply to it.
                    AppFixture.Call(app.Window.mainToolbar1, "btn_Audio_Click", null, EventArgs.Empty);
                    app.Sources.AddFileToSourceList(song);
                    panel.rbDirectITunes.Checked = true;
                });
                // Single: the audio list must hold only this song.
                SourceItem item = app.Ui(() => app.Sources.audio__olvSourceList.Objects.Cast<SourceItem>().Single());
                app.PressStartStop();
                // The Image tab is shown while the conversion runs; the import still follows it.
                app.Ui(() => AppFixture.Call(app.Window.mainToolbar1, "btn_Image_Click", null, EventArgs.Empty));
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                string output = Path.Combine(folder, "song.mp3");
                // The output goes into the Adapter folder under the user's Music folder, not next
                // to the source, and keeps the source's name.
                Assert.Equal(output, item.outputFilePath.Replace('\\', '/'));
                // The title tag set when the song was made survives the conversion.
                Assert.Equal("Tune", TagLib.File.Create(output).Tag.Title);
                Assert.Contains("iTunes: added to Adapter: " + item.outputFilePath, iTunes.ToString());
            }
            finally
            {
                Console.SetOut(console);
                app.Ui(() =>
                {
                    // The Audio tab is shown again before the sources are removed, and the Video
                    // tab is restored last, as the other tests expect it.
                    AppFixture.Call(app.Window.mainToolbar1, "btn_Audio_Click", null, EventArgs.Empty);
                    panel.rbUseSourceDirectory.Checked = true;
                    app.Sources.RemoveFilesFromSourceList();
                    AppFixture.Call(app.Window.mainToolbar1, "btn_Video_Click", null, EventArgs.Empty);
                });
            }
        }

        [Fact]
        public void RingtoneTakesAFreeNameBesideAnEarlierOne()
        {
            string folder = AppFixture.TempFolder();
            string song = Path.Combine(folder, "song.mp3");
            // The song is made beside the earlier ringtone so that both compete for the same
            // output name.
            Process.Start(new ProcessStartInfo("/usr/bin/ffmpeg", "-v error -f lavfi -i sine=duration=2 \"" + song + "\"") { UseShellExecute = false }).WaitForExit();
            string earlier = Path.Combine(folder, "song.m4r");
            // This file already holds the ringtone's plain name. Its content is checked at the end
            // to show it was not overwritten.
            File.WriteAllText(earlier, "earlier ringtone");
            // The current audio format is kept so that finally can pick it again.
            AudioFormat original = AudioState.audioState.currentAudioFormat;
            try
            {
                app.Ui(() =>
                {
                    AppFixture.Call(app.Window.mainToolbar1, "btn_Audio_Click", null, EventArgs.Empty);
                    app.Sources.AddFileToSourceList(song);
                });
                // The ringtone format is picked through the toolbar's menu handler, as a click
                // would pick it.
                app.PickFormat(XMLConfigManager.xmlManager.audioFormats.Cast<AudioFormat>().Single(f => f.name == "iPhone Ringtone (.m4r)"));
                SourceItem item = app.Ui(() => app.Sources.audio__olvSourceList.Objects.Cast<SourceItem>().Single());
                app.PressStartStop();
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                // song.m4r is taken, so the output gets the first free numbered name, song 1.m4r.
                Assert.Equal(Path.Combine(folder, "song 1.m4r"), item.outputFilePath.Replace('\\', '/'));
                Assert.True(File.Exists(Path.Combine(folder, "song 1.m4r")));
                Assert.Equal("earlier ringtone", File.ReadAllText(earlier));
            }
            finally
            {
                app.PickFormat(original);
                app.Ui(() =>
                {
                    app.Sources.RemoveFilesFromSourceList();
                    AppFixture.Call(app.Window.mainToolbar1, "btn_Video_Click", null, EventArgs.Empty);
                });
            }
        }
    }
}
