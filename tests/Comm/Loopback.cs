/*
 * Provides a TCP peer on the loopback address for the transport tests. The constructor starts
 * listening on a system-chosen port, and a background thread accepts connections one after
 * another, serving each until it ends or CloseAfter requests have been answered. Requests are
 * recorded under a lock because the test thread reads them while the serving thread adds to them.
 * Dispose stops the listener, which ends the accept loop by exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LMView.Tests.Comm
{
    /// <summary>
    /// A one-connection TCP peer on 127.0.0.1 for the tests: reads one request with the given
    /// reader, answers with the given function, until the connection ends. Every request is kept.
    /// </summary>
    internal sealed class Loopback : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, read back through Port.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Thread thread;
        public readonly List<byte[]> Requests = new List<byte[]>();

        public Loopback(Func<Stream, byte[]> readRequest, Func<byte[], byte[]> answer)
        {
            listener.Start();
            // A background thread, so a blocked accept cannot keep the test process alive.
            thread = new Thread(() =>
            {
                try
                {
                    // One connection is served at a time; stopping the listener makes
                    // AcceptTcpClient throw, and the catch ends the thread quietly.
                    while (true)
                        Serve(listener.AcceptTcpClient(), readRequest, answer);
                }
                catch (Exception) { }
            }) { IsBackground = true };
            thread.Start();
        }

        /// <summary>Requests after which the peer closes the connection (it then takes the next one).</summary>
        public int CloseAfter = int.MaxValue;

        private void Serve(TcpClient client, Func<Stream, byte[]> readRequest, Func<byte[], byte[]> answer)
        {
            try
            {
                using (client)
                {
                    // An IOException, including the EndOfStreamException from ReadExactly when the
                    // client closes, ends only this connection, and the loop accepts the next.
                    Stream stream = client.GetStream();
                    // With CloseAfter = 1 the client is closed after one reply, which forces the
                    // transport to reconnect.
                    for (int n = 0; n < CloseAfter; n++)
                    {
                        byte[] request = readRequest(stream);
                        // Recorded before answering, so the test sees the request even if the
                        // reply cannot be sent.
                        lock (Requests) Requests.Add(request);
                        byte[] reply = answer(request);
                        stream.Write(reply, 0, reply.Length);
                    }
                }
            }
            catch (IOException) { }
        }

        /// <summary>
        /// Valid once the constructor has started the listener.
        /// </summary>
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public static int FreePort()
        {
            // Binds port 0 and releases it at once, giving a port that was free a moment ago for a
            // process that must bind it itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                // Read returns 0 at end of stream; throwing here stops the loop from spinning on a
                // closed connection.
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        public void Dispose()
        {
            // The accepted client is not closed here; the background thread ends once the pending
            // accept throws.
            listener.Stop();
        }
    }
}
