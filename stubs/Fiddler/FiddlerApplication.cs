// Replacement for the FiddlerCore proxy library, written for the Adapter project.
// It is a small working HTTP proxy on 127.0.0.1: each plain-HTTP request is relayed to its
// origin server, the answer is passed back to the client, and AfterSessionComplete is raised
// with the URL and the response's MIME type. HTTPS (CONNECT) is answered 501.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Fiddler
{
    /// <summary>
    /// Runs one accept thread per Startup and one thread per client connection; each connection
    /// serves one request and is then closed, unlike FiddlerCore, which can reuse a client
    /// connection for further requests. Startup and Shutdown share the listener under one lock, and
    /// stopping it ends the accept loop through the exception from AcceptTcpClient. The event is
    /// raised only after the client connection has been disposed.
    /// </summary>
    public delegate void SessionStateHandler(Session oSession);

    /// <summary>One request relayed by the proxy.</summary>
    public class Session
    {
        /// <summary>The full requested URL, e.g. http://host:8000/a.mp4.</summary>
        public string fullUrl = "";

        /// <summary>
        /// Only the response's MIME type is recorded here, whereas FiddlerCore's session response
        /// also exposes the status, headers and body.
        /// </summary>
        public SessionResponse oResponse = new SessionResponse();
    }

    /// <summary>What the proxy saw of the origin server's answer.</summary>
    public class SessionResponse
    {
        /// <summary>The Content-Type without parameters, e.g. "video/mp4"; "" when none.</summary>
        public string MIMEType = "";
    }

    public static class FiddlerApplication
    {
        /// <summary>Raised on the connection's thread after a response was passed back in full.</summary>
        public static event SessionStateHandler AfterSessionComplete;

        private static readonly object sync = new object();
        private static readonly Encoding latin1 = Encoding.GetEncoding(28591);
        private static TcpListener listener;

        /// <summary>Starts listening on 127.0.0.1:port. A proxy already running is stopped first.</summary>
        public static void Startup(int port)
        {
            lock (sync)
            {
                Shutdown();
                TcpListener newListener = new TcpListener(IPAddress.Loopback, port);
                newListener.Start();
                listener = newListener;
                Thread thread = new Thread(() => AcceptLoop(newListener));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>Stops listening. Does nothing when the proxy is not running.</summary>
        public static void Shutdown()
        {
            lock (sync)
            {
                if (listener != null)
                {
                    listener.Stop();
                    listener = null;
                }
            }
        }

        private static void AcceptLoop(TcpListener from)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = from.AcceptTcpClient();
                }
                catch (Exception)
                {
                    // The listener was stopped.
                    return;
                }
                Thread thread = new Thread(() => HandleClient(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static void HandleClient(TcpClient client)
        {
            try
            {
                Session session;
                using (client)
                {
                    client.ReceiveTimeout = 30000;
                    client.SendTimeout = 30000;
                    NetworkStream clientOut = client.GetStream();
                    session = HandleRequest(new BufferedStream(clientOut), clientOut);
                }
                SessionStateHandler handler = AfterSessionComplete;
                if (session != null && handler != null)
                {
                    handler(session);
                }
            }
            catch (Exception)
            {
                // A client or server that went away, or a failing event handler, must not
                // stop the proxy or the program.
            }
        }

        /// <summary>Reads one request from the client and relays it. Returns null when nothing was relayed.</summary>
        private static Session HandleRequest(Stream clientIn, Stream clientOut)
        {
            List<string> head = ReadHead(clientIn);
            if (head == null)
            {
                return null;
            }
            string[] parts = head[0].Split(' ');
            if (parts.Length != 3)
            {
                SendError(clientOut, "400 Bad Request");
                return null;
            }
            if (parts[0] == "CONNECT")
            {
                SendError(clientOut, "501 Not Implemented");
                return null;
            }
            Uri uri;
            if (!Uri.TryCreate(parts[1], UriKind.Absolute, out uri) || uri.Scheme != "http")
            {
                SendError(clientOut, "400 Bad Request");
                return null;
            }

            // The origin gets the path part of the URL as the client wrote it.
            int pathStart = parts[1].IndexOf('/', "http://".Length);
            string path = pathStart < 0 ? "/" : parts[1].Substring(pathStart);
            StringBuilder request = new StringBuilder();
            request.Append(parts[0] + " " + path + " " + parts[2] + "\r\n");
            long bodyLength = 0;
            bool chunked = false;
            bool hasHost = false;
            bool expectContinue = false;
            for (int i = 1; i < head.Count; i++)
            {
                string name = HeaderName(head[i]);
                string value = HeaderValue(head[i]);
                if (IsHopHeader(name))
                {
                    continue;
                }
                if (name.Equals("Expect", StringComparison.OrdinalIgnoreCase))
                {
                    expectContinue = true;
                    continue;
                }
                if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    bodyLength = long.Parse(value);
                }
                if (name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                {
                    chunked = value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0;
                }
                if (name.Equals("Host", StringComparison.OrdinalIgnoreCase))
                {
                    hasHost = true;
                }
                request.Append(head[i] + "\r\n");
            }
            if (!hasHost)
            {
                request.Append("Host: " + uri.Authority + "\r\n");
            }
            // Connection: close is forced on the origin request, so the origin ends the response
            // by closing. That lets the relay copy the response to end of stream without reading
            // its length or chunking.
            request.Append("Connection: close\r\n\r\n");

            TcpClient origin;
            try
            {
                origin = new TcpClient(uri.DnsSafeHost, uri.Port);
            }
            catch (Exception)
            {
                SendError(clientOut, "502 Bad Gateway");
                return null;
            }

            using (origin)
            {
                origin.ReceiveTimeout = 30000;
                origin.SendTimeout = 30000;
                NetworkStream originOut = origin.GetStream();
                WriteText(originOut, request.ToString());
                if (expectContinue)
                {
                    // The client waits for this before sending its body.
                    WriteText(clientOut, "HTTP/1.1 100 Continue\r\n\r\n");
                }
                if (chunked)
                {
                    CopyChunked(clientIn, originOut);
                }
                else
                {
                    CopyBytes(clientIn, originOut, bodyLength);
                }

                Stream originIn = new BufferedStream(originOut);
                List<string> responseHead = ReadHead(originIn);
                // Interim answers such as "HTTP/1.1 100 Continue" are skipped.
                while (responseHead != null && responseHead[0].Length > 9 && responseHead[0][9] == '1')
                {
                    responseHead = ReadHead(originIn);
                }
                if (responseHead == null)
                {
                    SendError(clientOut, "502 Bad Gateway");
                    return null;
                }

                Session session = new Session();
                session.fullUrl = parts[1];
                StringBuilder response = new StringBuilder(responseHead[0] + "\r\n");
                for (int i = 1; i < responseHead.Count; i++)
                {
                    string name = HeaderName(responseHead[i]);
                    if (IsHopHeader(name))
                    {
                        continue;
                    }
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        session.oResponse.MIMEType = HeaderValue(responseHead[i]).Split(';')[0].Trim();
                    }
                    response.Append(responseHead[i] + "\r\n");
                }
                // The origin closes after its answer, and so does the proxy.
                response.Append("Connection: close\r\n\r\n");
                WriteText(clientOut, response.ToString());
                originIn.CopyTo(clientOut);
                clientOut.Flush();
                return session;
            }
        }

        private static bool IsHopHeader(string name)
        {
            return name.Equals("Connection", StringComparison.OrdinalIgnoreCase)
                || name.Equals("Proxy-Connection", StringComparison.OrdinalIgnoreCase)
                || name.Equals("Keep-Alive", StringComparison.OrdinalIgnoreCase);
        }

        private static string HeaderName(string line)
        {
            int colon = line.IndexOf(':');
            return colon < 0 ? "" : line.Substring(0, colon).Trim();
        }

        private static string HeaderValue(string line)
        {
            int colon = line.IndexOf(':');
            return colon < 0 ? "" : line.Substring(colon + 1).Trim();
        }

        /// <summary>Reads a start line and headers up to the blank line; null when the stream ends first.</summary>
        private static List<string> ReadHead(Stream input)
        {
            List<string> lines = new List<string>();
            while (true)
            {
                string line = ReadLine(input);
                if (line == null)
                {
                    return null;
                }
                if (line.Length == 0)
                {
                    if (lines.Count > 0)
                    {
                        return lines;
                    }
                    continue;
                }
                if (lines.Count > 200)
                {
                    throw new IOException("Too many header lines.");
                }
                lines.Add(line);
            }
        }

        /// <summary>Reads one line without its CR LF; null when the stream ends first.</summary>
        private static string ReadLine(Stream input)
        {
            StringBuilder line = new StringBuilder();
            while (true)
            {
                int b = input.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                if (b == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }
                if (line.Length > 65536)
                {
                    throw new IOException("Line too long.");
                }
                line.Append((char)b);
            }
        }

        private static void WriteText(Stream output, string text)
        {
            byte[] bytes = latin1.GetBytes(text);
            output.Write(bytes, 0, bytes.Length);
        }

        private static void CopyBytes(Stream input, Stream output, long count)
        {
            byte[] buffer = new byte[65536];
            while (count > 0)
            {
                int read = input.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (read <= 0)
                {
                    throw new IOException("The stream ended early.");
                }
                output.Write(buffer, 0, read);
                count -= read;
            }
        }

        /// <summary>Passes a chunked body through unchanged, up to and including its trailer.</summary>
        private static void CopyChunked(Stream input, Stream output)
        {
            while (true)
            {
                string sizeLine = ReadLine(input);
                if (sizeLine == null)
                {
                    throw new IOException("The stream ended early.");
                }
                WriteText(output, sizeLine + "\r\n");
                long size = Convert.ToInt64(sizeLine.Split(';')[0].Trim(), 16);
                if (size == 0)
                {
                    string trailer;
                    do
                    {
                        trailer = ReadLine(input);
                        if (trailer == null)
                        {
                            throw new IOException("The stream ended early.");
                        }
                        WriteText(output, trailer + "\r\n");
                    }
                    while (trailer.Length > 0);
                    return;
                }
                // The chunk's data and the CR LF after it.
                CopyBytes(input, output, size + 2);
            }
        }

        private static void SendError(Stream output, string status)
        {
            WriteText(output, "HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: "
                + (status.Length + 2) + "\r\nConnection: close\r\n\r\n" + status + "\r\n");
            output.Flush();
        }
    }
}
