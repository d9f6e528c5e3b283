using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace adapter
{
    /// <summary>
    /// Runs a console program on its own thread and reports each line it writes to standard
    /// error, then how it ended. Events are posted to the synchronizing object's thread without
    /// waiting, so a handler there may call CancelAndWait while another thread is in
    /// WaitUntilDone.
    /// </summary>
    internal class ProcessCaller
    {
        internal string FileName;
        internal string Arguments;
        /// <summary>
        /// Every line of standard error, each followed by a new line.
        /// </summary>
        internal string SavedOutput = "";
        /// <summary>
        /// The caller's own object, handed back through the sender of each event.
        /// </summary>
        internal object ProcessObject;
        internal Process process;

        internal event EventHandler<DataReceivedEventArgs> StdErrReceived;
        internal event EventHandler Completed;
        internal event EventHandler Cancelled;
        internal event ThreadExceptionEventHandler Failed;

        private readonly ISynchronizeInvoke synchronizingObject;
        private Thread thread;
        private volatile bool cancelled;

        internal ProcessCaller(ISynchronizeInvoke synchronizingObject)
        {
            this.synchronizingObject = synchronizingObject;
        }

        internal void Start()
        {
            process = new Process();
            process.StartInfo.FileName = FileName;
            process.StartInfo.Arguments = Arguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardError = true;
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        internal void WaitUntilDone()
        {
            thread.Join();
        }

        internal void CancelAndWait()
        {
            cancelled = true;
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                }
            }
            catch (InvalidOperationException)
            {
                // never started or already gone
            }
            WaitUntilDone();
        }

        private void Run()
        {
            try
            {
                process.Start();
                ReadStdErr();
                process.WaitForExit();
            }
            catch (Exception e)
            {
                Raise(Failed, new ThreadExceptionEventArgs(e));
                return;
            }

            if (cancelled)
            {
                Raise(Cancelled, EventArgs.Empty);
            }
            else if (process.ExitCode != 0)
            {
                Raise(Failed, new ThreadExceptionEventArgs(new Exception(FileName + " exited with code " + process.ExitCode)));
            }
            else
            {
                Raise(Completed, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A line ends at \n or \r: ffmpeg rewrites its progress line ending it with \r only.
        /// </summary>
        private void ReadStdErr()
        {
            StringBuilder line = new StringBuilder();
            int c;
            while ((c = process.StandardError.Read()) != -1)
            {
                if (c != '\r' && c != '\n')
                {
                    line.Append((char)c);
                    continue;
                }
                if (line.Length > 0)
                {
                    SendLine(line.ToString());
                    line.Length = 0;
                }
            }
            if (line.Length > 0)
            {
                SendLine(line.ToString());
            }
        }

        private void SendLine(string text)
        {
            SavedOutput += text + Environment.NewLine;
            Raise(StdErrReceived, new DataReceivedEventArgs(text));
        }

        private void Raise(Delegate handler, EventArgs e)
        {
            if (handler == null)
            {
                return;
            }
            if (synchronizingObject != null && synchronizingObject.InvokeRequired)
            {
                synchronizingObject.BeginInvoke(handler, new object[] { this, e });
            }
            else
            {
                handler.DynamicInvoke(this, e);
            }
        }
    }
}
