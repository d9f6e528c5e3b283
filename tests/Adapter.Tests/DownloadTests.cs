using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using adapter.UI.Web_Downloader;
using Xunit;

namespace adapter.Tests
{
    [Collection("app")]
    public class DownloadTests
    {
        private readonly AppFixture app;

        public DownloadTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void VideoSeenThroughTheProxyIsDownloadedAndPagesAreNot()
        {
            byte[] clip = File.ReadAllBytes(AppFixture.MakeClip(AppFixture.TempFolder()));
            string site = "http://127.0.0.1:" + CrashReporterTests.FreePort() + "/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(site);
            server.Start();
            // The browser's request for the clip is answered at once; the download's own request
            // waits for the gate, so the count of running downloads can be read meanwhile.
            ManualResetEvent gate = new ManualResetEvent(false);
            new Thread(() => Serve(server, clip, gate)) { IsBackground = true }.Start();
            FlowLayoutPanel downloads = app.Window.webDownloadController1.pnlDownloads;
            try
            {
                app.Ui(() => app.Window.SwitchToDownloadView());
                WebClient browser = new WebClient { Proxy = new ThroughProxy() };
                browser.DownloadData(site + "page.html");
                browser.DownloadData(site + "clip.mp4");

                app.WaitFor(() => downloads.Controls.Count > 0);
                Assert.Equal(new[] { site + "clip.mp4" }, app.Ui(() => downloads.Controls.Cast<DownloadStatusPanel>().Select(p => p.URL).ToArray()));
                Assert.Equal(1, app.Ui(() => app.Window.downloadingMedia));
            }
            finally
            {
                gate.Set();
                app.Ui(() => app.Window.SwitchToMediaView());
                app.WaitFor(() => app.Window.downloadingMedia == 0);
                server.Close();
            }
        }

        private static void Serve(HttpListener server, byte[] clip, ManualResetEvent gate)
        {
            int clipRequests = 0;
            try
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    bool video = context.Request.Url.AbsolutePath.EndsWith(".mp4");
                    if (video && ++clipRequests > 1)
                    {
                        gate.WaitOne(30000);
                    }
                    byte[] body = video ? clip : Encoding.UTF8.GetBytes("<html><body>page</body></html>");
                    context.Response.ContentType = video ? "video/mp4" : "text/html; charset=utf-8";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The server was closed.
            }
        }

        /// <summary>
        /// The program's proxy, as a browser set up for it uses it. WebProxy is not used because it
        /// never proxies loopback addresses.
        /// </summary>
        private class ThroughProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }

            public Uri GetProxy(Uri destination)
            {
                return new Uri("http://127.0.0.1:" + WebDownloaderController.PROXY_PORT + "/");
            }

            public bool IsBypassed(Uri host)
            {
                return false;
            }
        }
    }
}
