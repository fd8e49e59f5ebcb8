/*
 * Gives tests a fixed HTTP answer. The constructor picks a free loopback port, starts an
 * HttpListener on it, and starts a background thread that answers every request with the current
 * Body. Body is read again for each request, so a test can change the answer between calls.
 * Dispose closes the listener, which makes the waiting GetContext throw and ends the thread.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Sydalin.Tests
{
    /// <summary>
    /// Answers every request on a free localhost port with the body that is set last.
    /// </summary>
    internal sealed class CannedServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public CannedServer()
        {
            Url = $"http://localhost:{FreePort()}/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public string Url { get; }
        public string Body { get; set; } = string.Empty;

        public static int FreePort()
        {
            // Port 0 makes the system choose a free port. The socket is stopped at once so
            // HttpListener can bind it.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        public void Dispose() => _listener.Close();

        private void Listen()
        {
            try
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    var bytes = Encoding.UTF8.GetBytes(Body);
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // closed
            }
        }
    }
}
