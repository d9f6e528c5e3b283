using System.IO;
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
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                Assert.False(app.Ui(() => app.Window.convertingFiles));
                Assert.Equal(100, item.conversionProgress);
                Assert.Equal("Completed!", item.conversionStatus);
                // The source's own name is taken, so the output is numbered.
                string output = item.outputFilePath.Replace('\\', '/');
                Assert.Equal(Path.Combine(folder, "clip 1.mp4"), output);
                Assert.True(new FileInfo(output).Length > 0);
            }
            finally
            {
                app.ClearSources();
            }
        }

        [Fact]
        public void UnreadableSourceFails()
        {
            string file = Path.Combine(AppFixture.TempFolder(), "text.mp4");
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
    }
}
