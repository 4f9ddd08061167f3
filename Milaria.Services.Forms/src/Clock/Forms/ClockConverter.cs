/*
 * Turns a clock offset into a short message: correct, a seconds count with one decimal, or more
 * than an hour, followed by the direction.
 */
using Milaria.Services.Forms.Properties;
using System;

namespace Milaria.Services.Clock.Forms
{
    /* ---------------------------------------------------------------------- */
    ///
    /// ClockConverter
    ///
    /// <summary>
    /// Provides functionality to convert the TimeSpan instance.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public static class ClockConverter
    {
        /* ------------------------------------------------------------------ */
        ///
        /// ToMessage
        ///
        /// <summary>
        /// Converts to the message instance.
        /// </summary>
        ///
        /// <returns>Message.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public static string ToMessage(this TimeSpan src)
        {
            var s = (long)Math.Abs(src.TotalSeconds);
            var ms = Math.Abs(src.Milliseconds);

            // An offset under 100 ms counts as correct. For example, 0.05 s gives s = 0 and ms =
            // 50.
            if (s <= 0 && ms < 100) return Resources.MessageCorrect;

            // ms / 100 truncates to one decimal, so 170.229 s gives "170.2". From 3600 s on, the
            // amount is 1 with the hour-more unit.
            var amount    = s > 3599 ? "1" : $"{s}.{(ms / 100)}";
            var unit      = s > 3599 ? Resources.MessageHourMore : Resources.MessageSecond;
            var prefix    = Resources.MessagePrefix;
            // A negative offset selects MessageAhead, and a positive one selects MessageBehind.
            var direction = src < TimeSpan.Zero ? Resources.MessageAhead : Resources.MessageBehind;
            return $"{prefix} {amount} {unit}{direction}";
        }
    }
}
