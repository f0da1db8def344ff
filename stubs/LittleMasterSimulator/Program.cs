// Stands in for the hardware: a LittleMaster data logger on USB HID. One process serves one
// simulated device on 127.0.0.1:PORT; each TCP connection carries raw 65-byte HID reports both
// ways (the sim:// path of usbGenericHidCommunications), one reply report per request report.
// Usage: mono LittleMasterSimulator.exe PORT [PRODUCT_CODE=411040] [SERIAL=SIM00001] [VERSION=V2.10]
// (PRODUCT_CODE: a supported code, or a factory model code such as G04BTI)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace LittleMasterSimulator
{
    static class Program
    {
        const int REPORT_LENGTH = 65;

        static int Main(string[] args)
        {
            int port;
            string productCode = args.Length > 1 ? args[1] : "411040";
            string serial = args.Length > 2 ? args[2] : "SIM00001";
            string version = args.Length > 3 ? args[3] : "V2.10";
            if (args.Length < 1 || args.Length > 4 || !int.TryParse(args[0], out port) || port < 1 || port > 65535
                || !SimulatedDevice.Supported(productCode)
                || serial.Length < 1 || serial.Length > 8 || !SimulatedDevice.ValidVersion(version))
            {
                Console.Error.WriteLine("usage: LittleMasterSimulator.exe PORT [PRODUCT_CODE] [SERIAL (1-8 chars)] [VERSION (V<number>)]");
                Console.Error.WriteLine("product codes: " + string.Join(", ", SimulatedDevice.SupportedCodes) + ", G<04|08|16|32><B|D><T|B>I (factory models)");
                return 1;
            }

            SimulatedDevice device = new SimulatedDevice(productCode, serial, version);
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            try
            {
                listener.Start();
            }
            catch (SocketException ex)
            {
                Console.Error.WriteLine("cannot listen on 127.0.0.1:" + port + ": " + ex.Message);
                return 2;
            }
            Console.WriteLine("LittleMaster simulator: product code {0}, serial {1}, version {2}, listening on 127.0.0.1:{3}",
                productCode, serial, version, port);

            // Stops when stdin closes (a background start with stdin on /dev/null is left running).
            if (!StdinIsDevNull())
                new Thread(() => { while (Console.In.ReadLine() != null) { } Environment.Exit(0); }) { IsBackground = true }.Start();

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, device)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Reads whole request reports and writes one reply report for each until the peer closes.
        /// </summary>
        static void Serve(TcpClient client, SimulatedDevice device)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    client.NoDelay = true;
                    byte[] report = new byte[REPORT_LENGTH];
                    while (ReadReport(stream, report))
                    {
                        byte[] request = new byte[REPORT_LENGTH - 2];
                        Buffer.BlockCopy(report, 2, request, 0, request.Length);
                        byte[] reply = device.Answer(request);

                        byte[] answer = new byte[REPORT_LENGTH];
                        answer[1] = 0x81;
                        Buffer.BlockCopy(reply, 0, answer, 2, reply.Length);
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        static bool ReadReport(Stream stream, byte[] report)
        {
            int read = 0;
            while (read < report.Length)
            {
                int n = stream.Read(report, read, report.Length - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        [DllImport("libc", SetLastError = true)]
        static extern int readlink(string path, byte[] buffer, int size);

        static bool StdinIsDevNull()
        {
            try
            {
                byte[] buffer = new byte[256];
                int n = readlink("/proc/self/fd/0", buffer, buffer.Length);
                return n > 0 && Encoding.ASCII.GetString(buffer, 0, n) == "/dev/null";
            }
            catch (Exception)
            {
                return false; // no libc (Windows): stdin is watched
            }
        }
    }
}
