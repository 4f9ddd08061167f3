// Stand-in for an NTP server: answers NTP requests on 127.0.0.1 with this machine's clock
// shifted by the offset it was started with.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Milaria.Servers
{
    public sealed class NtpServer : IDisposable
    {
        public NtpServer(int port, TimeSpan offset)
        {
            Offset = offset;
            _socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            Port = ((IPEndPoint)_socket.Client.LocalEndPoint).Port;
        }

        public int Port { get; }

        public TimeSpan Offset { get; }

        public void Start() => new Thread(Serve) { IsBackground = true }.Start();

        public void Dispose() => _socket.Close();

        private void Serve()
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] request;
                try { request = _socket.Receive(ref from); }
                catch (Exception) { return; }
                // Any datagram of 48 bytes or more is answered, whatever its mode, while an RFC
                // 5905 server answers only client requests.
                if (request.Length < 48) continue;

                var received = DateTime.UtcNow + Offset;
                // The reference ID in bytes 12 to 15 stays zero, while a stratum-2 server under
                // RFC 5905 puts its upstream source there.
                var reply = new byte[48];
                reply[0] = 0x24;                        // leap 0, version 4, mode 4 (server)
                reply[1] = 2;                           // stratum
                reply[2] = request[2];                  // poll
                reply[3] = 0xEC;                        // precision
                Array.Copy(request, 40, reply, 24, 8);  // originate = the client's transmit time
                Milaria.Net.Ntp.NtpTime.Write(reply, 16, received);             // reference
                Milaria.Net.Ntp.NtpTime.Write(reply, 32, received);             // receive
                Milaria.Net.Ntp.NtpTime.Write(reply, 40, DateTime.UtcNow + Offset); // transmit
                _socket.Send(reply, reply.Length, from);
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} NTP {from} offset {Offset.TotalSeconds}s");
            }
        }

        private readonly UdpClient _socket;
    }
}
