// NTP timestamps (seconds and fractions since 1900) for the NTP client stand-in (Milaria.Net.Ntp)
// and the NTP server stand-in (stubs/Servers, which compiles this file in as well).
using System;

namespace Milaria.Net.Ntp
{
    internal static class NtpTime
    {
        public static DateTime Read(byte[] src, int index)
        {
            ulong seconds = 0, fraction = 0;
            for (var i = 0; i < 4; ++i)
            {
                seconds  = (seconds << 8) | src[index + i];
                fraction = (fraction << 8) | src[index + 4 + i];
            }
            return Epoch.AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)(fraction * TimeSpan.TicksPerSecond / 0x100000000UL));
        }

        public static void Write(byte[] dest, int index, DateTime time)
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
