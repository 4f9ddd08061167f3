// Stand-in for the maker's clock libraries (namespaces Milaria.Services.Clock, Milaria.Net.Ntp):
// the offset of this machine's clock from an NTP server (a real NTP client over UDP), and the
// reminder that decides when an offset is worth a notice.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Milaria.Net.Http;

namespace Milaria.Services.Clock
{
    /// <summary>Calls its subscribers when an offset at least Threshold away arrives.</summary>
    public class Reminder
    {
        public bool Enabled { get; set; }

        public TimeSpan Threshold { get; set; }

        public TimeSpan Value
        {
            get => _value;
            set
            {
                _value = value;
                if (Enabled && value.Duration() >= Threshold) _event.Publish();
            }
        }

        public IDisposable Subscribe(Action callback) => _event.Subscribe(callback);

        private TimeSpan _value;
        private readonly RelayEvent _event = new RelayEvent();
    }
}

namespace Milaria.Net.Ntp
{
    /// <summary>Asks the NTP server ("host" or "host:port") for the offset of the local clock.</summary>
    public class NtpMonitor : ServiceMonitor<TimeSpan>
    {
        public NtpMonitor() : base(null) => Interval = TimeSpan.FromHours(1);

        public string Server { get; set; }

        public void Subscribe(Action<TimeSpan> callback) => Subscribe((u, x) => callback(x));

        protected override Uri GetRequestUri() => string.IsNullOrEmpty(Server) ? null : new Uri($"ntp://{Server}");

        protected override async Task<TimeSpan> GetAsync(Uri uri)
        {
            using (var udp = new UdpClient())
            {
                var port = uri.IsDefaultPort ? 123 : uri.Port;
                udp.Connect(uri.Host, port);
                var request = new byte[48];
                request[0] = 0x1B; // version 3, mode 3 (client)
                var t1 = DateTime.UtcNow;
                Write(request, 40, t1);
                await udp.SendAsync(request, request.Length).ConfigureAwait(false);

                var receive = udp.ReceiveAsync();
                if (await Task.WhenAny(receive, Task.Delay(Timeout)).ConfigureAwait(false) != receive)
                {
                    throw new TimeoutException($"NTP:{uri.Host}:{port}");
                }
                var t4 = DateTime.UtcNow;
                var reply = receive.Result.Buffer;
                var t2 = Read(reply, 32);
                var t3 = Read(reply, 40);
                return TimeSpan.FromTicks(((t2 - t1).Ticks + (t3 - t4).Ticks) / 2);
            }
        }

        private static DateTime Read(byte[] src, int index)
        {
            ulong seconds = 0, fraction = 0;
            for (var i = 0; i < 4; ++i)
            {
                seconds  = (seconds << 8) | src[index + i];
                fraction = (fraction << 8) | src[index + 4 + i];
            }
            return Epoch.AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)(fraction * TimeSpan.TicksPerSecond / 0x100000000UL));
        }

        private static void Write(byte[] dest, int index, DateTime time)
        {
            var ticks = (time - Epoch).Ticks;
            var seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            var fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            for (var i = 0; i < 4; ++i)
            {
                dest[index + i]     = (byte)(seconds >> (24 - i * 8));
                dest[index + 4 + i] = (byte)(fraction >> (24 - i * 8));
            }
        }

        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    }
}
