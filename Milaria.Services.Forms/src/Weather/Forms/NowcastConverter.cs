/*
 * Wraps a Nowcast in a NotifyItem so a notifier can display it. The item gets the highest
 * priority, the class name as title, an empty description and the Nowcast itself as Value. The
 * short overload supplies a three-minute display time and no initial delay, and the long overload
 * copies its display time and delay straight into the item.
 */
using Milaria.Forms;
using System;

namespace Milaria.Services.Weather.Forms
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NowcastConverter
    ///
    /// <summary>
    /// Provides functionality to convert the Nowcast instance.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public static class NowcastConverter
    {
        /* ------------------------------------------------------------------ */
        ///
        /// ToNotifyItem
        ///
        /// <summary>
        /// Converts to the NotifyItem instance.
        /// </summary>
        ///
        /// <returns>NotifyItem instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public static NotifyItem ToNotifyItem(this Nowcast src)
        {
            // Three minutes is how long the item stays displayed once shown. A zero delay means it
            // starts without waiting, because NowcastForm.ShowAsync skips its initial Task.Delay
            // when the delay is zero.
            return ToNotifyItem(src, TimeSpan.FromMinutes(3), TimeSpan.Zero);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// ToNotifyItem
        ///
        /// <summary>
        /// Converts to the NotifyItem instance.
        /// </summary>
        ///
        /// <returns>NotifyItem instance.</returns>
        ///
        /* ------------------------------------------------------------------ */
        public static NotifyItem ToNotifyItem(this Nowcast src,
            TimeSpan time, TimeSpan delay) => new NotifyItem
        {
            Priority      = NotifyPriority.Highest,
            DisplayTime   = time,
            InitialDelay  = delay,
            Title         = nameof(NowcastConverter),
            Description   = string.Empty,
            Value         = src,
        };
    }
}
