/* ------------------------------------------------------------------------- */
///
/// ClockFacade.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Diagnostics;
using Milaria.Widgets.Conversions;
using Milaria.Net.Ntp;
using Milaria.Log;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockFacade
    ///
    /// <summary>
    /// 時刻調整機能を提供するクラスです。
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
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public ClockFacade(SettingsFolder settings, IEventAggregator events)
        {
            // Keeps the shared settings and aggregator. Sync reads the clock path and the server
            // from Settings on every call, so later changes to those values apply without
            // rebuilding the facade.
            Settings = settings;
            EventAggregator = events;

            // The monitor starts with the server known at construction and an eight-hour interval.
            // ClockPresenter copies later server changes into Monitor.Server, so this value is
            // only the starting one.
            Monitor = new Monitor {
                Server   = Settings.Value.Clock.Server,
                Version  = Settings.Version,
                Interval = TimeSpan.FromHours(8),
            };
            // Each offset the monitor reports overwrites Result, which Sync later turns into the
            // clock URI it publishes. Until the first report arrives, Result keeps its default of
            // TimeSpan.Zero.
            Monitor.Subscribe(x => Result = x);
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        ///
        /// <summary>
        /// アプリケーション設定を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsFolder Settings { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// EventAggregator
        ///
        /// <summary>
        /// イベント集約クラスを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IEventAggregator EventAggregator { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Monitor
        ///
        /// <summary>
        /// NTP 時刻を監視するための定周期タイマーを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Monitor Monitor { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Result
        ///
        /// <summary>
        /// 時刻のずれを取得または設定します。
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
        /// 更新処理を実行します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Update()
        {
            // When the current content does not include the clock, the monitor is stopped so no
            // time queries run for a view that is not shown. Update runs on Load and on every
            // ContentType change, so it must handle both switching on and switching off.
            if (!Settings.Value.ContentType.IsContent(ContentType.Clock))
            {
                Monitor.Stop();
                return;
            }

            // Starting with a 500 ms delay gives a quick first reading after the clock content
            // becomes active.
            Monitor.Start(TimeSpan.FromMilliseconds(500));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Sync
        ///
        /// <summary>
        /// 時刻合わせます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public void Sync()
        {
            // Any exception raised while starting or waiting for the external tool ends in a
            // warning log instead of propagating. This matters because ClockPresenter starts Sync
            // as a task it does not await.
            try
            {
                // Double quotes are removed from the server name before it is wrapped in quotes.
                // For example, a server of a"b becomes the single argument /s "ab", and a null
                // server gives /s "".
                var info = new ProcessStartInfo
                {
                    FileName        = Settings.ClockPath,
                    Arguments       = string.Format("/s \"{0}\"",
                                          Settings.Value.Clock.Server?.Replace("\"", string.Empty)),
                    CreateNoWindow  = true,
                    UseShellExecute = true,
                };
                // The call blocks until the external tool exits, so nothing is published before
                // the adjustment has finished.
                using var ps = Process.Start(info);
                ps.WaitForExit();
                // Only negative exit codes are logged. Zero and positive codes pass without a
                // message.
                if (ps.ExitCode < 0) this.LogWarn(string.Format("ExitCode:{0}", ps.ExitCode));

                // Once the tool has finished, the browser is asked to show the clock page built
                // from the current Result. Null-conditional access skips this when there is no
                // aggregator or no event set.
                EventAggregator?.GetEvents()?.Browse.Publish(ContentUri.GetClockUri(Result));
            }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        }

        #endregion
    }
}
