namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingExtension
    ///
    /// <summary>
    /// Offers the settings value operations.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    internal static class SettingExtension
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Set
        ///
        /// <summary>
        /// Sets the startup setting value.
        /// </summary>
        ///
        /// <param name="src">Setting value.</param>
        /// <param name="value">Flag.</param>
        /// <param name="enabled">Enabled or not.</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Set(this SettingValue src, StartupType value, bool enabled)
            => src.Startup = enabled ? src.Startup | value : src.Startup & ~value;

        /* ----------------------------------------------------------------- */
        ///
        /// Set
        ///
        /// <summary>
        /// Sets the notification setting value.
        /// </summary>
        ///
        /// <param name="src">Setting value.</param>
        /// <param name="value">Flag.</param>
        /// <param name="enabled">Enabled or not.</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Set(this SettingValue src, NoticeType value, bool enabled)
            => src.Notice = enabled ? src.Notice | value : src.Notice & ~value;
    }
}
