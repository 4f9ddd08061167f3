/* ------------------------------------------------------------------------- */
///
/// WebMenuFacade.cs
///
/* ------------------------------------------------------------------------- */
using System;
using Milaria.Widgets.Conversions;
using Milaria.Net.Http;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// WebMenuFacade
    /// 
    /// <summary>
    /// Web メニューを制御するためのクラスです
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class WebMenuFacade
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// WebMenuFacade
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public WebMenuFacade(SettingsFolder settings, IEventAggregator events)
        {
            // Stores the shared settings and aggregator used by the URI and command methods below.
            Settings        = settings;
            EventAggregator = events;

            // The refresh timer has a one-hour interval. It is started only by the Deactivate
            // event below.
            RefreshTimer            = new WakeableTimer();
            RefreshTimer.Interval   = TimeSpan.FromHours(1);

            // The headline monitor polls every five minutes with a 500 ms timeout and a 30-second
            // RetryInterval.
            Monitor                 = new HeadlineMonitor();
            Monitor.Interval        = TimeSpan.FromMinutes(5);
            Monitor.Timeout         = TimeSpan.FromMilliseconds(500);
            Monitor.RetryInterval   = TimeSpan.FromSeconds(30);
            // The monitor takes its version from the settings.
            Monitor.Version         = Settings.Version;
            // Each headline received replaces Result. GetHeadlineUri falls back to
            // Headline.Default until the first one arrives.
            Monitor.Subscribe(x => Result = x);

            // A timer tick calls whatever Refresh holds at that moment, and does nothing while it
            // is null. WebMenuPresenter assigns it before calling Start. Activation stops the
            // timer and deactivation restarts it with the full hour, so timed reloads happen only
            // while the window is inactive.
            RefreshTimer.Subscribe(() => Refresh?.Invoke());

            (EventAggregator)?.GetEvents()
             ?.Activated.Subscribe(() => RefreshTimer.Stop());

            (EventAggregator)?.GetEvents()
             ?.Deactivate.Subscribe(() => RefreshTimer.Start(RefreshTimer.Interval));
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
        /// Headline を監視するためのオブジェクト取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public HeadlineMonitor Monitor { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Result
        ///
        /// <summary>
        /// Headline 情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private Headline Result { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// RefreshTimer
        ///
        /// <summary>
        /// Web ページ再読み込み用の定周期タイマーを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private WakeableTimer RefreshTimer { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Refresh
        ///
        /// <summary>
        /// Web ページの再読み込みが必要になった時の処理を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Action Refresh { get; set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Start
        ///
        /// <summary>
        /// 処理を開始します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Start() => Monitor.Start();

        /* ----------------------------------------------------------------- */
        ///
        /// Stop
        ///
        /// <summary>
        /// 処理を終了します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Stop()
        {
            // Stop halts both the monitor and the refresh timer, whereas Start starts only the
            // monitor, because the timer depends on activation.
            Monitor.Stop();
            RefreshTimer.Stop();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        ///
        /// <summary>
        /// 指定された URL にリンクを付けた際の処理を呼び出します。
        /// </summary>
        ///
        /// <param name="uri">リンク先の Uri オブジェクト</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Execute(Uri uri) =>
            new Command(uri).Execute(Settings, EventAggregator);

        /* ----------------------------------------------------------------- */
        ///
        /// ExecuteBegin
        ///
        /// <summary>
        /// 読み込み開始処理を呼び出します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public void ExecuteBegin() => EventAggregator.GetEvents()?.
            BrowseBegin.Publish(GetHeadlineUri(Settings.Value.ContentType));

        /* ----------------------------------------------------------------- */
        ///
        /// ExecuteEnd
        ///
        /// <summary>
        /// 読み込み終了処理を呼び出します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public void ExecuteEnd() => EventAggregator.GetEvents()?.
            BrowseEnd.Publish(GetHeadlineUri(Settings.Value.ContentType));

        /* ----------------------------------------------------------------- */
        ///
        /// GetUri
        ///
        /// <summary>
        /// 現在の ContentType に対応する URL を取得します。
        /// </summary>
        /// 
        /// <returns>URL を表す Uri オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public Uri GetUri() => GetUri(Settings.Value.ContentType);

        /* ----------------------------------------------------------------- */
        ///
        /// GetUri
        ///
        /// <summary>
        /// ContentType に対応する URL を取得します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種類</param>
        /// 
        /// <returns>URL を表す Uri オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public Uri GetUri(ContentType type) => type.IsContent(ContentType.Weather) ?
                   Settings.Value.Weather.Area.ToUri() : type.ToUri();

        /* ----------------------------------------------------------------- */
        ///
        /// GetHeadlineUri
        ///
        /// <summary>
        /// Headline に対応する URL を取得します。
        /// </summary>
        /// 
        /// <returns>URL を表す Uri オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        private Uri GetHeadlineUri(ContentType type)
        {
            // Result falls back to Headline.Default before any headline has arrived. The word is
            // looked up with Settings.Value.ContentType, the same value both callers pass in.
            var word = (Result ?? Headline.Default).Get(Settings.Value.ContentType);
            // A null or empty word yields null, which WebPresenter's NextUri resolves to the home
            // URI only when its history is empty. A non-empty word that is not a valid URI makes
            // new Uri throw to the caller.
            return string.IsNullOrEmpty(word) ? null : new Uri(word);
        }

        #endregion
    }
}
