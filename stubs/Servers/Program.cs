// Starts the stand-ins: "web <folder> <port>" serves a data folder; "ntp <port> <offset seconds>"
// answers NTP with a shifted clock. Both run until Enter is pressed or the process is ended.
using System;
using System.Globalization;
using System.Threading;

namespace Milaria.Servers
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length >= 3 && args[0] == "web")
            {
                var web = new WebService(args[1], int.Parse(args[2]));
                web.Start();
                Console.WriteLine($"Serving {web.Folder} at {web.Prefix}");
            }
            else if (args.Length >= 3 && args[0] == "ntp")
            {
                var seconds = double.Parse(args[2], CultureInfo.InvariantCulture);
                var ntp = new NtpServer(int.Parse(args[1]), TimeSpan.FromSeconds(seconds));
                ntp.Start();
                Console.WriteLine($"NTP at 127.0.0.1:{ntp.Port}, offset {seconds}s");
            }
            else
            {
                Console.Error.WriteLine("usage: MilariaServers web <folder> <port> | ntp <port> <offset seconds>");
                return 1;
            }
            if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
            else Console.ReadLine();
            return 0;
        }
    }
}
