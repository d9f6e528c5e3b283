using System;
using System.Threading;
using System.Windows.Forms;
using adapter.UI;
using Xunit;

namespace adapter.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, on a UI thread of its own, and hands work to
    /// that thread. The welcome and share dialogs are turned off first so no modal window waits.
    /// </summary>
    public class AppFixture : IDisposable
    {
        internal MainWindow Window;

        public AppFixture()
        {
            Properties.Settings.Default.welcomeScreenShown = false;
            Properties.Settings.Default.shareScreenShown = false;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Window = new MainWindow();
                Window.Shown += (s, e) => shown.Set();
                Application.Run(Window);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(60000), "the main window did not show");
        }

        /// <summary>
        /// Closes the main window as Quit does, which ends the UI thread's message loop.
        /// </summary>
        public void Dispose()
        {
            Ui(() => Window.Close());
        }

        internal void Ui(Action action)
        {
            Window.Invoke(action);
        }

        internal T Ui<T>(Func<T> function)
        {
            return (T)Window.Invoke(function);
        }

        /// <summary>
        /// Waits until the condition, checked on the UI thread, holds.
        /// </summary>
        internal void WaitFor(Func<bool> condition, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Ui(condition))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
