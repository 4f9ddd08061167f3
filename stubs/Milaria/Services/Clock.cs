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
                NtpTime.Write(request, 40, t1);
                await udp.SendAsync(request, request.Length).ConfigureAwait(false);

                var receive = udp.ReceiveAsync();
                if (await Task.WhenAny(receive, Task.Delay(Timeout)).ConfigureAwait(false) != receive)
                {
                    throw new TimeoutException($"NTP:{uri.Host}:{port}");
                }
                var t4 = DateTime.UtcNow;
                var reply = receive.Result.Buffer;
                var t2 = NtpTime.Read(reply, 32);
                var t3 = NtpTime.Read(reply, 40);
                return TimeSpan.FromTicks(((t2 - t1).Ticks + (t3 - t4).Ticks) / 2);
            }
        }
    }
}
