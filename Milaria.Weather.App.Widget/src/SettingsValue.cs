/*
 * Holds the widget's user settings and remembered state: area codes, notification switches and
 * their last-sent times, the clock-offset threshold and NTP server, skin and background, window
 * position and display options. Each property keeps its value in a private field with a default
 * and writes it through the inherited SetProperty. The view model reads these values at start-up
 * and watches their changes by property name, so renaming a property breaks that link. Several
 * DataMember attributes give a Name that differs from the property name, and those names must stay
 * stable for stored values to be matched.
 */
using System.Runtime.Serialization;
using System;
using Milaria.Net.Ntp;
using Milaria.Weather.App.Widget.Specs;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsValue
    ///
    /// <summary>
    /// 各設定値を保持するクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SettingsValue : ObservableProperty
    {
        /* ----------------------------------------------------------------- */
        ///
        /// ForecastAreaCode
        ///
        /// <summary>
        /// 天気予報を取得する地域の地域コードを取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "Serial")]
        public int ForecastAreaCode
        {
            get { return _forecastAreaCode; }
            set { SetProperty(ref _forecastAreaCode, value); }
        }
        /// <summary>
        /// The default forecast area code. The view model formats it with "D3", so 63 is shown as
        /// "063", and looks it up with Area.ForecastAreas.Find whenever it changes.
        /// </summary>
        private int _forecastAreaCode = 63;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyForecast
        ///
        /// <summary>
        /// 前日に気象情報に関する案内を通知するかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "WeatherAlert")]
        public bool NotifyForecast
        {
            get { return _notifyForecast; }
            set { SetProperty(ref _notifyForecast, value); }
        }
        /// <summary>
        /// When false, the view model still caches each announcement but neither sends it nor
        /// advances LastNotifyForecast.
        /// </summary>
        private bool _notifyForecast = true;

        /* ----------------------------------------------------------------- */
        ///
        /// LastNotifyForecast
        ///
        /// <summary>
        /// 最後に通知したお知らせの日時を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "WeatherAlertTime")]
        public DateTime LastNotifyForecast
        {
            get { return _lastNotifyForecast; }
            set { SetProperty(ref _lastNotifyForecast, value); }
        }
        /// <summary>
        /// Time of the newest announcement already sent. An announcement goes out only if its Time
        /// is later than this, so the MinValue default lets the first one through. The value is
        /// stored before the message is sent.
        /// </summary>
        private DateTime _lastNotifyForecast = DateTime.MinValue;

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastAreaCode
        ///
        /// <summary>
        /// ナウキャストを取得する地域の地域コードを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "Code")]
        public int NowcastAreaCode
        {
            get { return _nowcastAreaCode; }
            set { SetProperty(ref _nowcastAreaCode, value); }
        }
        /// <summary>
        /// Compared with each nowcast's AreaCode before a nowcast message is built, so a result
        /// fetched for the previous area is dropped after this changes. A change also reassigns the
        /// nowcast monitor's area through Area.NowcastAreas.Find.
        /// </summary>
        private int _nowcastAreaCode = 13104;

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastFairLastTime
        ///
        /// <summary>
        /// 前回取得したナウキャストで雨が降っていなかったかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool NowcastFairLastTime
        {
            // This property has no DataMember attribute, unlike its neighbours. The view model
            // overwrites it after every nowcast, in a finally block, with whether that reading's
            // Rain was zero or less.
            get { return _nowcastFairLastTime; }
            set { SetProperty(ref _nowcastFairLastTime, value); }
        }
        /// <summary>
        /// Starts true so that the first rainy reading after start-up counts as a change from fair
        /// to rain and may notify.
        /// </summary>
        private bool _nowcastFairLastTime = true;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyNowcast
        ///
        /// <summary>
        /// ナウキャストに関する情報を通知するかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "NowcastAlert")]
        public bool NotifyNowcast
        {
            get { return _notifyNowcast; }
            set { SetProperty(ref _notifyNowcast, value); }
        }
        /// <summary>
        /// Master switch for automatic rain notices. It does not block the nowcast command, which
        /// sends with user set to true.
        /// </summary>
        private bool _notifyNowcast = true;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyNowcastBySystem
        ///
        /// <summary>
        /// システムが把握している通知用サービスを利用して
        /// ナウキャストに関する情報を通知するかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "NowcastBalloon")]
        public bool NotifyNowcastBySystem
        {
            get { return _notifyNowcastBySystem; }
            set { SetProperty(ref _notifyNowcastBySystem, value); }
        }
        /// <summary>
        /// Only affects automatic nowcast notices. False sends them through the in-app messenger,
        /// and true hands them to the base class's title-based Send. User-triggered nowcasts always
        /// go through the messenger.
        /// </summary>
        private bool _notifyNowcastBySystem = false;

        /* ----------------------------------------------------------------- */
        ///
        /// LastNotifyNowcast
        ///
        /// <summary>
        /// ナウキャストの通知を行った日時を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "NowcastAlertTime")]
        public DateTime LastNotifyNowcast
        {
            get { return _lastNotifyNowcast; }
            set { SetProperty(ref _lastNotifyNowcast, value); }
        }
        /// <summary>
        /// Time of the last automatic rain notice. A new notice needs more than 6 hours since this
        /// value. With the MinValue default, DateTime.Now minus it always exceeds 6 hours, so the
        /// first rain after fair weather is never held back.
        /// </summary>
        private DateTime _lastNotifyNowcast = DateTime.MinValue;

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateCheckCount
        ///
        /// <summary>
        /// 最新版に関する情報をチェックした回数を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "count")]
        public int UpdateCheckCount
        {
            get { return _updateCheckCount; }
            set { SetProperty(ref _updateCheckCount, value); }
        }
        /// <summary>
        /// Overwritten after each update-message callback with the update monitor's own Count, not
        /// incremented here.
        /// </summary>
        private int _updateCheckCount = 0;

        /* ----------------------------------------------------------------- */
        ///
        /// LastUpdateCheck
        ///
        /// <summary>
        /// 最新版に関する情報を取得した日付を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "UpdateCheckTime")]
        public DateTime LastUpdateCheck
        {
            get { return _lastUpdateCheck; }
            set { SetProperty(ref _lastUpdateCheck, value); }
        }
        /// <summary>
        /// Set to DateTime.Now after every update-message callback, including null results, ones
        /// with Notify false and ones that threw.
        /// </summary>
        private DateTime _lastUpdateCheck = DateTime.MinValue;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyClock
        ///
        /// <summary>
        /// システム時計のずれを通知するかどうかを示す値を
        /// 取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public bool NotifyClock
        {
            get { return _notifyClock; }
            set { SetProperty(ref _notifyClock, value); }
        }
        /// <summary>
        /// Copied into the clock notify timer's IsEnabled at construction and again on each change.
        /// </summary>
        private bool _notifyClock = true;

        /* ----------------------------------------------------------------- */
        ///
        /// NotifyClockThreshold
        ///
        /// <summary>
        /// 時刻ずれの通知を行う判定しきい値を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int NotifyClockThreshold
        {
            get { return _notifyClockThreshold; }
            set { SetProperty(ref _notifyClockThreshold, value); }
        }
        /// <summary>
        /// Milliseconds. The view model converts it with TimeSpan.FromMilliseconds, so the default
        /// 10000 becomes a 10-second threshold.
        /// </summary>
        private int _notifyClockThreshold = 10000;

        /* ----------------------------------------------------------------- */
        ///
        /// NtpServer
        ///
        /// <summary>
        /// システム時計の時刻ずれを取得する際の
        /// NTP サーバを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string NtpServer
        {
            get { return _ntpServer; }
            set { SetProperty(ref _ntpServer, value); }
        }
        /// <summary>
        /// Defaults to the NTP client's DefaultServer. The view model passes it into each
        /// ClockMessage.
        /// </summary>
        private string _ntpServer = Client.DefaultServer;

        /* ----------------------------------------------------------------- */
        ///
        /// Skin
        ///
        /// <summary>
        /// ウィンドウスキンの名前を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "SkinData")]
        public string Skin
        {
            get { return _skin; }
            set { SetProperty(ref _skin, value); }
        }
        /// <summary>
        /// Defaults to the Sketch skin's Name. Promotion skins are matched to it by lower-cased
        /// comparison, and a change is pushed to the Spec and all four content monitors.
        /// </summary>
        private string _skin = Milaria.Weather.App.Widget.Skin.Sketch.Name;

        /* ----------------------------------------------------------------- */
        ///
        /// Background
        ///
        /// <summary>
        /// ウィンドウスキンの背景画像を示す文字列を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Background
        {
            get { return _bg; }
            set { SetProperty(ref _bg, value); }
        }
        /// <summary>
        /// Empty means the Spec keeps its own background, since the view model's start-up code only
        /// assigns a non-empty value. A promotion whose skin name matches Skin fills this with that
        /// skin's lower-cased Hash.
        /// </summary>
        private string _bg = string.Empty;

        /* ----------------------------------------------------------------- */
        ///
        /// X
        /// Y
        ///
        /// <summary>
        /// ウィンドウの座標を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "x")]
        public int X
        {
            get { return _x; }
            set { SetProperty(ref _x, value); }
        }
        /// <summary>
        /// Left edge of the widget. At start-up the view model clamps X and Y into the virtual
        /// screen and writes them back. For example, X = 2000 on a 1920-wide screen with a 300-wide
        /// Spec becomes 1620.
        /// </summary>
        private int _x = 10;

        [DataMember(Name = "y")]
        public int Y
        {
            get { return _y; }
            set { SetProperty(ref _y, value); }
        }
        /// <summary>
        /// Top edge of the widget, clamped like X. It is also the anchor for message positions:
        /// user-triggered messages appear 20% of the widget's size inside it.
        /// </summary>
        private int _y = 10;

        /* ----------------------------------------------------------------- */
        ///
        /// TopMost
        ///
        /// <summary>
        /// ウィンドウを最前面に常に表示するかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public bool TopMost
        {
            get { return _topMost; }
            set { SetProperty(ref _topMost, value); }
        }
        private bool _topMost = false;

        /* ----------------------------------------------------------------- */
        ///
        /// WindMethod
        ///
        /// <summary>
        /// 風向の表示方法を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "WindDirection")]
        public int WindMethod
        {
            get { return _windMethod; }
            set { SetProperty(ref _windMethod, value); }
        }
        /// <summary>
        /// Only checked against zero. 0 leaves the wind direction as is, and any other value sets
        /// Spec.Wind.Reverse to true.
        /// </summary>
        private int _windMethod = 0;

        /* ----------------------------------------------------------------- */
        ///
        /// TimeBlink
        ///
        /// <summary>
        /// 現在時刻の数字を点滅させるかどうかを示す値を
        /// 取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public bool TimeBlink
        {
            get { return _timeBlink; }
            set { SetProperty(ref _timeBlink, value); }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        private bool _timeBlink = true;
    }
}
