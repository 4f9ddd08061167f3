/*
 * Static composition root for the widget's view models. The static constructor points the common
 * service locator at SimpleIoc and registers factory lambdas; nothing else is built until a view
 * model property is first read. Every view model shares one lazily created SettingsFolder. The
 * forecast view model also pulls in lazily created monitors, each set up once from the loaded
 * settings: forecast hourly, nowcast and announcements every 10 minutes, promotions every 5
 * minutes, update checks daily and NTP hourly.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using Milaria.Net.Ntp;
using Milaria.Forms;
using Milaria.Processes;
using Milaria.Weather;
using Milaria.Weather.App.Widget.ViewModels;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// ViewModelLocator
    /// 
    /// <summary>
    /// Represents the service locator for ViewModel instances.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ViewModelLocator
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ViewModelLocator
        /// 
        /// <summary>
        /// Registers the ViewModel factories.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        static ViewModelLocator()
        {
            // Must run before any registration is resolved, because the instance properties
            // resolve through ServiceLocator.Current.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // The lambda defers construction: the settings, the six monitors and the messenger are
            // created the first time ForecastViewModel is resolved, not here.
            SimpleIoc.Default.Register<ForecastViewModel>(() => new ForecastViewModel(
                Settings,
                Forecast,
                Nowcast,
                Announcement,
                Promotion,
                UpdateMessage,
                Ntp,
                Activator
            ));

            // SimpleIoc keeps each resolved instance, so repeated property reads return the same
            // view model bound to the same settings.
            SimpleIoc.Default.Register<ContextMenuViewModel>(() => new ContextMenuViewModel(
                Settings
            ));

            SimpleIoc.Default.Register<SettingsViewModel>(() => new SettingsViewModel(
                Settings
            ));

            SimpleIoc.Default.Register<VersionViewModel>(() => new VersionViewModel(
                Settings
            ));
        }

        #endregion

        #region ViewModelLocators

        /* ----------------------------------------------------------------- */
        ///
        /// Activator
        /// 
        /// <summary>
        /// Gets the activation message receiver instance.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Messenger<string[]> Activator
        {
            get
            {
                if (_activator != null) return _activator;
                // Keyed by the lower-cased product name; ToLower uses the current culture.
                _activator = new Messenger<string[]>(new AssemblyReader(Settings.Assembly).Product.ToLower());
                return _activator;
            }
        }
        private static Messenger<string[]> _activator;

        /* ----------------------------------------------------------------- */
        ///
        /// ForecastViewModel
        /// 
        /// <summary>
        /// Gets the ViewModel for forecast.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ForecastViewModel ForecastViewModel => ServiceLocator.Current.GetInstance<ForecastViewModel>();

        /* ----------------------------------------------------------------- */
        ///
        /// ContextMenuViewModel
        /// 
        /// <summary>
        /// Gets the ViewModel for the context menu.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ContextMenuViewModel ContextMenuViewModel => ServiceLocator.Current.GetInstance<ContextMenuViewModel>();

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsViewModel
        /// 
        /// <summary>
        /// Gets the ViewModel for the settings.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsViewModel SettingsViewModel => ServiceLocator.Current.GetInstance<SettingsViewModel>();

        /* ----------------------------------------------------------------- */
        ///
        /// VersionViewModel
        /// 
        /// <summary>
        /// Gets the ViewModel for the version.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public VersionViewModel VersionViewModel => ServiceLocator.Current.GetInstance<VersionViewModel>();

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        /// 
        /// <summary>
        /// Gets the user settings.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static SettingsFolder Settings
        {
            get
            {
                if (_settings == null)
                {
                    // Auto-save with a 100 ms delay writes changes back shortly after they happen,
                    // without explicit save calls.
                    _settings = new SettingsFolder
                    {
                        AutoSave      = true,
                        AutoSaveDelay = TimeSpan.FromMilliseconds(100),
                    };
                    // Loaded before the first return, so every consumer sees stored values rather
                    // than defaults.
                    _settings.Load();
                }
                return _settings;
            }
        }
        private static SettingsFolder _settings;

        // ------------------------
        // 自動取得オブジェクト
        // ------------------------

        /* ----------------------------------------------------------------- */
        ///
        /// Forecast
        /// 
        /// <summary>
        /// 天気情報を自動で取得するモニタ機能を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static ForecastMonitor Forecast
        {
            get
            {
                if (_forecast != null) return _forecast;

                _forecast = new ForecastMonitor();
                // Initialize sets the forecast area, the interval, the skin, the version and the
                // partner from the settings.
                Initialize(_forecast, TimeSpan.FromHours(1));
                return _forecast;
            }
        }
        private static ForecastMonitor _forecast;

        /* ----------------------------------------------------------------- */
        ///
        /// Nowcast
        /// 
        /// <summary>
        /// 天気ナウキャスト情報を自動で取得するモニタ機能を取得
        /// します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static NowcastMonitor Nowcast
        {
            get
            {
                if (_nowcast != null) return _nowcast;

                _nowcast = new NowcastMonitor();
                Initialize(_nowcast, TimeSpan.FromMinutes(10));
                // Assigned after Initialize because Initialize sets a forecast area. This replaces
                // it with the nowcast area for the stored nowcast code.
                _nowcast.Area     = Area.NowcastAreas.Find(Settings.Value.NowcastAreaCode);
                return _nowcast;
            }
        }
        private static NowcastMonitor _nowcast;

        /* ----------------------------------------------------------------- */
        ///
        /// Announcement
        /// 
        /// <summary>
        /// お知らせ情報を自動で取得するモニタ機能を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static AnnouncementMonitor Announcement
        {
            get
            {
                if (_announcement != null) return _announcement;

                _announcement = new AnnouncementMonitor();
                Initialize(_announcement, TimeSpan.FromMinutes(10));
                return _announcement;
            }
        }
        private static AnnouncementMonitor _announcement;

        /* ----------------------------------------------------------------- */
        ///
        /// Promotion
        /// 
        /// <summary>
        /// 広告情報を自動で取得するモニタ機能を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static PromotionMonitor Promotion
        {
            get
            {
                if (_promotion != null) return _promotion;

                // The only monitor that is given the working directory.
                _promotion = new PromotionMonitor(Settings.Directory);
                Initialize(_promotion, TimeSpan.FromMinutes(5));
                return _promotion;
            }
        }
        private static PromotionMonitor _promotion;

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateMessage
        /// 
        /// <summary>
        /// アップデート情報を自動で取得するモニタ機能を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static UpdateMessageMonitor UpdateMessage
        {
            get
            {
                if (_update != null) return _update;

                var interval = TimeSpan.FromDays(1);
                var diff     = DateTime.Now - Settings.Value.LastUpdateCheck;
                // The initial delay is what remains of one day since the last check. A check 6
                // hours ago gives 18 hours; one 30 hours ago gives zero, so checking starts at
                // once.
                var span     = interval > diff ? interval - diff : TimeSpan.Zero;

                // The check count and the partner come from the loaded settings.
                _update = new UpdateMessageMonitor(Settings.Version)
                {
                    Interval = interval,
                    Partner  = Settings.Partner,
                    Count    = Settings.Value.UpdateCheckCount,
                };

                // Unlike the other monitors here, this one is started as soon as it is created.
                _update.Start(span);

                return _update;
            }
        }
        private static UpdateMessageMonitor _update;

        /* ----------------------------------------------------------------- */
        ///
        /// Ntp
        /// 
        /// <summary>
        /// NTP サーバの時刻差を自動で取得するモニタ機能を取得
        /// します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private static Monitor Ntp
        {
            get
            {
                if (_ntp != null) return _ntp;

                // Built from the NTP server in the settings at creation and not passed through
                // Initialize, so no area, skin, version or partner is set on it.
                _ntp = new Monitor(Settings.Value.NtpServer)
                {
                    Interval = TimeSpan.FromHours(1)
                };

                return _ntp;
            }
        }
        private static Monitor _ntp;

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Initialize
        /// 
        /// <summary>
        /// 監視機能の初期化を行います。
        /// </summary>
        /// 
        /// <param name="monitor">監視インスタンス</param>
        /// <param name="interval">監視間隔</param>
        /// 
        /* ----------------------------------------------------------------- */
        private static void Initialize<T>(MonitorBase<T> monitor, TimeSpan interval)
            where T : class
        {
            // Each value is read when the monitor is built. Reading Settings creates and loads it
            // first if that has not happened yet.
            monitor.Area     = Area.ForecastAreas.Find(Settings.Value.ForecastAreaCode);
            monitor.Interval = interval;
            monitor.Skin     = Settings.Value.Skin;
            monitor.Version  = Settings.Version;
            monitor.Partner  = Settings.Partner;
        }

        #endregion
    }
}
