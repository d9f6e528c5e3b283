/*
 * Checks that clearing Show at startup on the welcome screen, opened from the File menu, is saved
 * to welcomeScreenShown. The setting is saved as true first and put back to false afterwards, the
 * value the fixture starts with.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using adapter.Properties;
using adapter.UI;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class MenusTests
    {
        private readonly AppFixture app;

        public MenusTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void ClearingShowAtStartupOnTheWelcomeScreenIsSaved()
        {
            Settings.Default.welcomeScreenShown = true;
            Settings.Default.Save();
            try
            {
                // File > Show Welcome Screen opens it modally, so the click is posted.
                app.Window.BeginInvoke((Action)(() => AppFixture.Call(app.Window, "ShowWelcomeScreenToolStripMenuItem_Click", null, EventArgs.Empty)));
                Welcome welcome = null;
                // This polls until the posted click has opened the Welcome form and keeps that
                // form for the next step.
                app.WaitFor(() => (welcome = Application.OpenForms.OfType<Welcome>().FirstOrDefault()) != null);
                app.Ui(() =>
                {
                    welcome.cbShowAtStartup.Checked = false;
                    welcome.Close();
                });

                // Reload drops values held only in memory, so the check sees just what was saved.
                Settings.Default.Reload();
                Assert.False(Settings.Default.welcomeScreenShown);
            }
            finally
            {
                Settings.Default.welcomeScreenShown = false;
                Settings.Default.Save();
            }
        }
    }
}
