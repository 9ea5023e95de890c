// Shared by the stand-in servers MelvoraServer and UpgradeServer (each compiles this file): an
// HttpListener on 127.0.0.1 that serves each request on the thread pool.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace StandIns
{
    internal static class LoopbackHttp
    {
        /// <summary>The port given, or a free one when it is 0.</summary>
        public static int Port(int port)
        {
            if (port != 0)
                return port;
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>Starts the listener and serves each request on the thread pool until the listener closes.</summary>
        public static void Serve(HttpListener listener, Action<HttpListenerContext> serve)
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => serve(context));
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
            }) { IsBackground = true }.Start();
        }
    }
}
