using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using adapter.Media;
using adapter.UI;
using adapter.UI.Input_Controls;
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
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    Window = new MainWindow();
                }
                catch (Exception e)
                {
                    failure = e;
                    shown.Set();
                    return;
                }
                Window.Shown += (s, e) => shown.Set();
                Application.Run(Window);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(60000), "the main window did not show");
            Assert.Null(failure);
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
            Ui<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Runs the function on the UI thread. A call that does not return in time (a modal
        /// window left open) fails the test instead of hanging the run.
        /// </summary>
        internal T Ui<T>(Func<T> function)
        {
            IAsyncResult call = Window.BeginInvoke(function);
            Assert.True(call.AsyncWaitHandle.WaitOne(30000), "the UI thread is blocked");
            return (T)Window.EndInvoke(call);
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

        internal SourceFileController Sources
        {
            get { return Window.mediaViewController1.sourceFileController1; }
        }

        /// <summary>
        /// Waits for a message box on the UI thread, closes it and returns its message.
        /// </summary>
        internal string CloseMessageBox(int seconds = 60)
        {
            string message = null;
            WaitFor(() =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                {
                    return false;
                }
                message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
                return true;
            }, seconds);
            return message;
        }

        /// <summary>
        /// Calls a private method of the program, as its own UI (a click handler) does.
        /// </summary>
        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Adds a file to the shown (video) list, as Add does, and returns its row object.
        /// </summary>
        internal SourceItem AddSource(string file)
        {
            Ui(() => Sources.AddFileToSourceList(file));
            return Ui(() => Sources.video__olvSourceList.Objects.Cast<SourceItem>().Single(s => s.sourceFilePath == file));
        }

        /// <summary>
        /// Clicks the toolbar's Start/Stop button. The click is posted, as it may open a message box.
        /// </summary>
        internal void PressStartStop()
        {
            Window.BeginInvoke((Action)(() => Call(Window.mainToolbar1, "btn_StartStop_Click", null, EventArgs.Empty)));
        }

        /// <summary>
        /// Clicks a format entry of the chooser's menu, as built by the toolbar.
        /// </summary>
        internal void PickFormat(MediaFormat format)
        {
            Ui(() => Call(Window.mainToolbar1, "OnMenuItemClick", new MenuItem(format.name) { Tag = format }, EventArgs.Empty));
        }

        /// <summary>
        /// Removes every row of the video list through the program's Remove.
        /// </summary>
        internal void ClearSources()
        {
            Ui(() =>
            {
                foreach (ListViewItem item in Sources.video__olvSourceList.Items)
                {
                    item.Selected = true;
                }
                Sources.RemoveFilesFromSourceList();
            });
        }

        /// <summary>
        /// A new empty folder for one test's files.
        /// </summary>
        internal static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "adapter-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Makes a 3 s, 320x240 clip with sound in the folder with Debian's ffmpeg, with the colour
        /// tags that camera and web videos carry.
        /// </summary>
        internal static string MakeClip(string folder, string name = "clip.mp4")
        {
            string path = Path.Combine(folder, name);
            Process ffmpeg = Process.Start(new ProcessStartInfo("/usr/bin/ffmpeg",
                "-v error -y -f lavfi -i testsrc=duration=3:size=320x240:rate=25 -f lavfi -i sine=duration=3 -shortest " +
                "-pix_fmt yuv420p -color_primaries bt709 -color_trc bt709 -colorspace bt709 -color_range tv \"" + path + "\"")
                { UseShellExecute = false });
            ffmpeg.WaitForExit();
            Assert.True(File.Exists(path), "ffmpeg made no clip");
            return path;
        }
    }

    /// <summary>
    /// Reads one video profile, as XMLConfigManager does, from the given params content.
    /// </summary>
    internal static class Profiles
    {
        internal static VideoFormat Parse(string paramsXml)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(
                "<formats><profiles><profile name=\"test\" desc=\"Test (*.mp4)\" file_ext=\"mp4\" groups=\"common\" icon=\"outputIcon_film.png\">" +
                "<params>" + paramsXml + "</params></profile></profiles></formats>"));
            while (reader.Read() && reader.Name != "profile")
            {
            }
            VideoFormat format = new VideoFormat();
            format.ParseXMLReader(reader);
            return format;
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
