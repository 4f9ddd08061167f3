// Stand-in for the maker's clock libraries (namespaces Milaria.Clock, Milaria.Net.Ntp): the timer
// that calls when the clock offset reaches its threshold (the Reminder of stubs/Milaria), and the NTP
// monitor of one server, "host[:port]" (the NtpMonitor of stubs/Milaria, a real NTP client over UDP).
using Milaria.Services.Clock;

namespace Milaria.Clock
{
    public class NotifyTimer : Reminder
    {
        public bool IsEnabled
        {
            get => Enabled;
            set => Enabled = value;
        }
    }
}

namespace Milaria.Net.Ntp
{
    public static class Client
    {
        public const string DefaultServer = "ntp.vendor.example";
    }

    public class Monitor : NtpMonitor
    {
        public Monitor(string server) { Server = server; }
    }
}
