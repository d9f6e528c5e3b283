using System.IO;
using adapter.UI.Output_Controls;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class OutputSettingsTests
    {
        private readonly AppFixture app;

        public OutputSettingsTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void CustomFolderAndEncoderReachFfmpeg()
        {
            OutputControllerPanel panel = app.Window.mediaViewController1.outputControllerPanel1;
            string output = AppFixture.TempFolder();
            object encoder = null;
            try
            {
                SourceItem item = app.AddSource(AppFixture.MakeClip(AppFixture.TempFolder()));
                app.Ui(() =>
                {
                    panel.video__DirectoryPanel.rbUseCustomDirectory.Checked = true;
                    panel.video__DirectoryPanel.txtDestinationDirectory.Text = output;
                    encoder = panel.video__VideoSettingsPanel.cbEncoder.SelectedItem;
                    panel.video__VideoSettingsPanel.cbEncoder.SelectedItem = "mpeg4";
                });
                app.PressStartStop();
                Assert.Equal("All conversions have completed.", app.CloseMessageBox(120));

                Assert.Contains(" -vcodec mpeg4", item.processCaller.Arguments);
                Assert.Equal(Path.Combine(output, "clip.mp4"), item.outputFilePath.Replace('\\', '/'));
                Assert.True(File.Exists(Path.Combine(output, "clip.mp4")));
            }
            finally
            {
                app.Ui(() =>
                {
                    panel.video__DirectoryPanel.rbUseSourceDirectory.Checked = true;
                    panel.video__VideoSettingsPanel.cbEncoder.SelectedItem = encoder;
                });
                app.ClearSources();
            }
        }
    }
}
