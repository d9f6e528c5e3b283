/*
 * Tests for the crash reporter. One checks that its event log is a bounded queue filtered by
 * level. The other checks that the report upload posts a multipart form, with its fields and one
 * file, to the given URL. The upload is received by an HttpListener on a loopback port found by
 * FreePort, which DownloadTests also uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using TorriVo;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class CrashReporterTests
    {
        private readonly AppFixture app;

        public CrashReporterTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void LogKeepsTheLastQueuedEventsUpToTheLimit()
        {
            // Nothing is printed below level 0.
            CrashReporter reporter = app.Ui(() => new CrashReporter(2, LogVerbosity.Info, (LogVerbosity)(-1)));
            // With a limit of 2 and Info as the queued level, the two Verbose events are dropped,
            // leaving error then info.
            reporter.logEvent(LogVerbosity.Error, "error");
            reporter.logEvent(LogVerbosity.Verbose, "verbose");
            reporter.logEvent(LogVerbosity.Info, "info");
            reporter.logEvent(LogVerbosity.Verbose, "verbose");

            // The queue is private, so it is read by reflection.
            var queue = (Queue<Dictionary<string, object>>)typeof(CrashReporter)
                .GetField("queue_loggedEvents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reporter);
            // Events below the queued level are left out and push nothing out.
            Assert.Equal(new[] { "error", "info" }, queue.Select(e => (string)e["message"]));
            // A third kept event pushes the oldest one, error, out, so the queue stays at its
            // limit of 2.
            reporter.logEvent(LogVerbosity.Brief, "brief");
            Assert.Equal(new[] { "info", "brief" }, queue.Select(e => (string)e["message"]));
            // It is disposed on the UI thread, where it was created.
            app.Ui(() => reporter.Dispose());
        }

        [Fact]
        public async Task ReportIsPostedAsMultipartWithFieldsAndFile()
        {
            string file = Path.Combine(AppFixture.TempFolder(), "crash.txt");
            File.WriteAllText(file, "Stack Trace: at Adapter.Main");
            // A fresh port for each run. HttpListener prefixes must end in a slash.
            string url = "http://127.0.0.1:" + FreePort() + "/report/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                // The listener answers a single request on a pool thread, so the synchronous
                // upload below can get its response. It returns the method, the content type and
                // the body.
                Task<string[]> received = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    string[] request = { context.Request.HttpMethod, context.Request.ContentType, body };
                    context.Response.Close();
                    return request;
                });

                CrashReporter.UploadFilesToRemoteUrl(url, file, new Dictionary<string, object> { { "applicationName", "Adapter" }, { "machine", "box-7" } });

                // The upload has read the listener's answer, so the request is in.
                string[] r = await received;
                Assert.Equal("POST", r[0]);
                Assert.StartsWith("multipart/form-data; boundary=", r[1]);
                // The boundary is everything after the '=' of the content type; it is used to
                // check each part's delimiter.
                string boundary = r[1].Substring(r[1].IndexOf('=') + 1);
                Assert.Contains("--" + boundary + "\r\nContent-Disposition: form-data; name=\"applicationName\";\r\n\r\nAdapter", r[2]);
                Assert.Contains("name=\"machine\";\r\n\r\nbox-7", r[2]);
                Assert.Contains("filename=\"" + file + "\"\r\nContent-Type: application/octet-stream\r\n\r\nStack Trace: at Adapter.Main", r[2]);
                // The body must end with the file's content, a CRLF and the closing boundary with
                // its trailing two dashes.
                Assert.EndsWith("Stack Trace: at Adapter.Main\r\n--" + boundary + "--\r\n", r[2]);
            }
            finally
            {
                listener.Close();
            }
        }

        internal static int FreePort()
        {
            // Port 0 makes the system choose a free loopback port. The probe is stopped at once so
            // that the listener can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
