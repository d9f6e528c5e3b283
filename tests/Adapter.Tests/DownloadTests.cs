/*
 * Tests for the web downloader. A WebClient sends its requests through the program's local proxy,
 * and a small HttpListener site on a free port serves pages and clips. The tests check which
 * requests turn into panels in the downloads list. The serving thread and each test share a gate
 * event. The gate holds back every clip request after the first, so a download can be seen while
 * it is still running.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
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
            // The browser's request for the clip is answered at once; the download's own request
            // waits for the gate, so the count of running downloads can be read meanwhile.
            ManualResetEvent gate = new ManualResetEvent(false);
            string site;
            HttpListener server = StartSite(gate, out site);
            FlowLayoutPanel downloads = app.Window.webDownloadController1.pnlDownloads;
            try
            {
                // The downloads are checked while the download view is shown.
                app.Ui(() => app.Window.SwitchToDownloadView());
                WebClient browser = new WebClient { Proxy = new ThroughProxy() };
                // The page passes through the proxy but must add no panel.
                browser.DownloadData(site + "page.html");
                // This is the first .mp4 request, so the site answers it at once, without the
                // gate.
                browser.DownloadData(site + "clip.mp4");

                app.WaitFor(() => downloads.Controls.Count > 0);
                // Exactly one panel, for the clip's URL.
                Assert.Equal(new[] { site + "clip.mp4" }, app.Ui(() => downloads.Controls.Cast<DownloadStatusPanel>().Select(p => p.URL).ToArray()));
                // The count is still 1 because the download's own request is held at the gate.
                Assert.Equal(1, app.Ui(() => app.Window.downloadingMedia));
            }
            finally
            {
                // Opening the gate lets the held download finish, so the wait below can see the
                // count fall to 0 before the server closes.
                gate.Set();
                app.Ui(() => app.Window.SwitchToMediaView());
                app.WaitFor(() => app.Window.downloadingMedia == 0);
                server.Close();
            }
        }

        [Fact]
        public void FailedDownloadCannotBeAdded()
        {
            string site;
            // The gate is already set, so no request is held.
            HttpListener server = StartSite(new ManualResetEvent(true), out site);
            FlowLayoutPanel downloads = app.Window.webDownloadController1.pnlDownloads;
            try
            {
                app.Ui(() => app.Window.SwitchToDownloadView());
                // The first request for broken.mp4 gets the clip; the download's own second
                // request gets a 404.
                new WebClient { Proxy = new ThroughProxy() }.DownloadData(site + "broken.mp4");

                // This waits for both the panel and no running download, so the failed download
                // has already been handled when Add is checked.
                app.WaitFor(() => downloads.Controls.Cast<DownloadStatusPanel>().Any(p => p.URL == site + "broken.mp4") && app.Window.downloadingMedia == 0);
                DownloadStatusPanel panel = app.Ui(() => downloads.Controls.Cast<DownloadStatusPanel>().Single(p => p.URL == site + "broken.mp4"));
                // The Add button is private, so it is read by reflection.
                Button add = (Button)typeof(DownloadStatusPanel).GetField("btn_AddToSourceList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                Assert.False(app.Ui(() => add.Enabled));
                // The panel is closed so that no leftover stays in the shared list.
                app.Ui(() => AppFixture.Call(panel, "btn_CancelOrClose_Click", null, EventArgs.Empty));
            }
            finally
            {
                app.Ui(() => app.Window.SwitchToMediaView());
                server.Close();
            }
        }

        /// <summary>
        /// Serves a clip for .mp4 paths and a page for others on a free local port.
        /// </summary>
        private static HttpListener StartSite(ManualResetEvent gate, out string site)
        {
            // The same bytes answer every .mp4 request that is served.
            byte[] clip = File.ReadAllBytes(AppFixture.MakeClip(AppFixture.TempFolder()));
            site = "http://127.0.0.1:" + CrashReporterTests.FreePort() + "/";
            HttpListener server = new HttpListener();
            server.Prefixes.Add(site);
            server.Start();
            // A background thread, so it never keeps the test process alive. Closing the listener
            // ends its loop.
            new Thread(() => Serve(server, clip, gate)) { IsBackground = true }.Start();
            return server;
        }

        private static void Serve(HttpListener server, byte[] clip, ManualResetEvent gate)
        {
            // The count belongs to this server only, so each test's first clip request is answered
            // freely.
            int clipRequests = 0;
            try
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    bool video = context.Request.Url.AbsolutePath.EndsWith(".mp4");
                    // Only .mp4 requests raise the count. The second and later ones wait for the
                    // gate, for up to 30 s, and then go on even if it was never set.
                    if (video && ++clipRequests > 1)
                    {
                        gate.WaitOne(30000);
                        if (context.Request.Url.AbsolutePath.EndsWith("broken.mp4"))
                        {
                            // The download's own request fails.
                            context.Response.StatusCode = 404;
                            context.Response.Close();
                            continue;
                        }
                    }
                    byte[] body = video ? clip : Encoding.UTF8.GetBytes("<html><body>page</body></html>");
                    context.Response.ContentType = video ? "video/mp4" : "text/html; charset=utf-8";
                    // The length is set before writing, so the response is sent with a fixed
                    // length.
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
                // Every destination is sent to the program's proxy port on loopback.
                return new Uri("http://127.0.0.1:" + WebDownloaderController.PROXY_PORT + "/");
            }

            public bool IsBypassed(Uri host)
            {
                // Nothing bypasses the proxy, loopback hosts included.
                return false;
            }
        }
    }
}
