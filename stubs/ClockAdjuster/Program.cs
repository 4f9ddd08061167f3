// Stand-in for ClockAdjuster.exe, the helper that the weather widget starts beside itself to
// set the system clock from its NTP server (the argument). Setting the clock is not rebuilt: the
// stand-in records its arguments in <LocalApplicationData>/Alrazo/Weather/ClockAdjuster.log and
// exits with 0.
using System;
using System.IO;

namespace Milaria.ClockAdjuster
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Alrazo", "Weather");
            Directory.CreateDirectory(dir);
            File.AppendAllText(Path.Combine(dir, "ClockAdjuster.log"),
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {string.Join(" ", args)}{Environment.NewLine}");
            return 0;
        }
    }
}
