// Stand-in for MilariaClockSync.exe, the tool that sets the system clock from an NTP server
// ("/s <server>"). Setting the clock is not rebuilt: the stand-in records what it was asked in
// <LocalApplicationData>/ZennoNia/MilariaNews/Log/MilariaClockSync.log and exits with 0.
using System;
using System.IO;

namespace Milaria.ClockSync
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "ZennoNia", "MilariaNews", "Log");
            Directory.CreateDirectory(dir);
            File.AppendAllText(Path.Combine(dir, "MilariaClockSync.log"),
                $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {string.Join(" ", args)}{Environment.NewLine}");
            return 0;
        }
    }
}
