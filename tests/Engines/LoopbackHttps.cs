using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace PriraVik.Tests.Engines
{
    /// <summary>
    /// A host on the loopback address that answers HTTPS requests with the test's replies, with the
    /// self-signed certificate loopback.pfx beside this file (trusted by this process only). As a
    /// proxy it answers CONNECT itself (a refusal, or a tunnel whose requests it answers), so
    /// nothing leaves this machine. It stops when disposed.
    /// </summary>
    internal sealed class LoopbackHttps : IDisposable
    {
        public sealed class Request
        {
            public string Method;
            public string Path;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string Body;
        }

        private static readonly X509Certificate2 Certificate = new X509Certificate2(
            File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(LoopbackHttps).Assembly.Location), "loopback.pfx")), "loopback");

        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<Request, string[]> _reply;
        private readonly bool _proxy;
        private readonly Thread _thread;
        public readonly List<Request> Requests = new List<Request>();

        /// <summary>The reply gives the status line's code and text, the content type and the body.</summary>
        public LoopbackHttps(Func<Request, string[]> reply, bool proxy = false)
        {
            _reply = reply;
            _proxy = proxy;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == SslPolicyErrors.None || (certificate != null && certificate.GetCertHashString() == Certificate.Thumbprint);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Answer(client));
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream stream = client.GetStream();
                    client.ReceiveTimeout = 10000;
                    if (_proxy)
                    {
                        // The tunnel request goes to the reply too: anything but 200 refuses it.
                        Request connect = ReadRequest(stream, ReadLine(stream));
                        lock (Requests) Requests.Add(connect);
                        string status = _reply(connect)[0];
                        Write(stream, "HTTP/1.1 " + status + "\r\nContent-Length: 0\r\n\r\n");
                        if (!status.StartsWith("200")) return;
                    }
                    var ssl = new SslStream(stream);
                    ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12, false);
                    string first = ReadLine(ssl);
                    while (first != null && first != "")
                    {
                        Request request = ReadRequest(ssl, first);
                        lock (Requests) Requests.Add(request);
                        string[] reply = _reply(request);
                        byte[] body = Encoding.UTF8.GetBytes(reply[2]);
                        // The client closes the connection after the reply: a kept-alive one held a pool
                        // thread here (and one in the client) until the process ended, and a run of these
                        // starved the pool, so under load a later request came past the 10 s time-out.
                        Write(ssl, "HTTP/1.1 " + reply[0] + "\r\nContent-Type: " + reply[1] + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                        ssl.Write(body, 0, body.Length);
                        ssl.Flush();
                        first = ReadLine(ssl);
                    }
                }
                catch (IOException) { }
                catch (AuthenticationException) { }
            }
        }

        private static Request ReadRequest(Stream stream, string first)
        {
            var request = new Request();
            string[] parts = first.Split(' ');
            request.Method = parts[0];
            request.Path = parts.Length > 1 ? parts[1] : "";
            string line;
            while ((line = ReadLine(stream)) != null && line != "")
            {
                int colon = line.IndexOf(':');
                if (colon > 0) request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            string expect;
            if (request.Headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
            string length;
            int count = request.Headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0;
            var body = new byte[count];
            for (int read = 0; read < count;)
            {
                int n = stream.Read(body, read, count - read);
                if (n <= 0) break;
                read += n;
            }
            request.Body = Encoding.UTF8.GetString(body);
            return request;
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') line.Append((char)b);
            return b < 0 && line.Length == 0 ? null : line.ToString();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
