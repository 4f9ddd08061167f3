using Milaria.FileSystem;
using Milaria.Log;
using Milaria.Net.Ntp;
using Milaria.Services.Widgets.Conversions;
using System;
using System.Diagnostics;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockFacade
    ///
    /// <summary>
    /// Provides the functionalities for the clock features.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ClockFacade
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ClockFacade
        ///
        /// <summary>
        /// Initializes a new instance of the ClockFacade class with the
        /// specified settings.
        /// </summary>
        ///
        /// <param name="settings">SettingsFolder object.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public ClockFacade(SettingsFolder settings, IAggregator events)
        {
            Settings   = settings;
            Aggregator = events;

            // The server and the application version are read once here; later server changes are
            // applied by ClockPresenter through Monitor.Server.
            Monitor = new NtpMonitor()
            {
                Server   = Settings.Value.Clock.Server,
                Version  = Settings.Version,
                Interval = TimeSpan.FromDays(1.0),
            };
            // Result keeps the last offset received, so it stays zero until the first reply.
            Monitor.Subscribe(x => Result = x);
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        ///
        /// <summary>
        /// Gets the settings information.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsFolder Settings { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Aggregator
        ///
        /// <summary>
        /// Get the event aggregator.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IAggregator Aggregator { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Monitor
        ///
        /// <summary>
        /// Gets the object to monitor the NTP server.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public NtpMonitor Monitor { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Result
        ///
        /// <summary>
        /// Get the result of measuring time difference.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public TimeSpan Result { get; private set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates the current status.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Update()
        {
            // The monitor runs only while the clock page is part of the selected content, so no
            // network queries are sent when the clock is hidden.
            if (Settings.Value.ContentType.HasContent(ContentType.Clock))
            {
                // The first check runs after half a second and then once a day, per Interval.
                Monitor.Start(TimeSpan.FromMilliseconds(500));
            }
            else
            {
                Monitor.Stop();
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Sync
        ///
        /// <summary>
        /// Synchronizes the system clock with the NTP server.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Sync()
        {
            // Sync blocks until the external tool exits, so callers run it off the UI thread.
            var info = new ProcessStartInfo();
            try
            {
                // 管理者権限で実行したいので UseShellExecute を明示的に指定する。
                info.FileName        = Settings.ClockPath;
                // Quotes are stripped from the server name so it cannot break out of the quoted
                // argument; a null server gives an empty quoted value.
                info.Arguments       = "/s \"" + Settings.Value.Clock.Server?.Replace("\"", "") + "\"";
                info.CreateNoWindow  = true;
                // UseShellExecute must stay true for the elevation request to work.
                info.UseShellExecute = true;

                using var ps = Process.Start(info);
                ps.WaitForExit();
                // Only negative exit codes are logged; zero and positive codes count as normal.
                if (ps.ExitCode < 0) this.LogWarn($"ExitCode:{ps.ExitCode}");
            }
            catch (Exception err) { this.LogWarn(err); }
        }

        #endregion
    }
}
