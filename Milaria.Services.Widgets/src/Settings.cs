/*
 * Holds the user-adjustable application settings as an observable data contract. Several options
 * are stored under DataMember names that differ from the property names, such as EnableNotify,
 * LaunchOnBoot and LastInformedVersion. Renaming such a property keeps stored data readable, but
 * changing one of those stored names loses previously saved values. News, Weather and Clock are
 * nested observable objects created with the instance, and SettingsFolder relays their changes as
 * its own. Location and Size are unserialized views that read and write X, Y, Width and Height.
 */
using System.Drawing;
using System.Runtime.Serialization;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// Settings
    ///
    /// <summary>
    /// ユーザが変更可能と思われる項目を保持するクラスです。
    /// </summary>
    ///
    /// <remarks>
    /// XxxSettings.Notification の名前は、以前に保存されたレジストリ等との
    /// 互換性を保つため、EnableNotify という値が指定されています。
    /// Settings クラスから XxxSettings クラスをシリアライズする場合には、
    /// Notification というプロパティ名を明示的に DataMemberAttribute を定義
    /// することにより、指定する必要があります。
    /// </remarks>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class Settings : ObservableProperty
    {
        /* ----------------------------------------------------------------- */
        ///
        /// AutoUpdate
        /// 
        /// <summary>
        /// 自動更新を行うかどうかを示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public bool AutoUpdate
        {
            get => _autoUpdate;
            set => SetProperty(ref _autoUpdate, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ViewMode
        /// 
        /// <summary>
        /// 表示モードを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public ViewMode ViewMode
        {
            get => _viewMode;
            // ContentUri.GetStartupUri takes a value of this type: Normal opens the home page, and
            // any other mode opens the search page.
            set => SetProperty(ref _viewMode, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ContentType
        /// 
        /// <summary>
        /// コンテンツの種類を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public ContentType ContentType
        {
            get => _contentType;
            set => SetProperty(ref _contentType, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// LastShowVersion
        /// 
        /// <summary>
        /// 最後に通知したバージョンを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "LastInformedVersion")]
        public string LastShowVersion
        {
            // Stored as LastInformedVersion; the field default 1.0.0 applies until a value is
            // saved.
            get => _lastShowVersion;
            set => SetProperty(ref _lastShowVersion, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// 新着ニュースが存在する時にトースト通知を行うかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            // This top-level flag and the nested News, Weather and Clock flags all use the name
            // EnableNotify, which works because each lives in its own contract.
            get => _notification;
            set => SetProperty(ref _notification, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Startup
        ///
        /// <summary>
        /// OS 起動時にアプリケーションを起動するかどうかを示す値を
        /// 取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "LaunchOnBoot")]
        public bool Startup
        {
            // Stored as LaunchOnBoot; SettingsFolder.OnSaved copies this value into the OS startup
            // entry each time the settings are saved.
            get => _startup;
            set => SetProperty(ref _startup, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// MinimizeStartup
        ///
        /// <summary>
        /// アプリケーション起動時にウィンドウを最小化するかどうかを
        /// 示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public bool MinimizeStartup
        {
            get => _minimizeStartup;
            set => SetProperty(ref _minimizeStartup, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// X
        ///
        /// <summary>
        /// メインウィンドウの X 座標を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int X
        {
            get => _x;
            set => SetProperty(ref _x, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Y
        ///
        /// <summary>
        /// メインウィンドウの Y 座標を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Y
        {
            get => _y;
            set => SetProperty(ref _y, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Width
        ///
        /// <summary>
        /// メインウィンドウの幅を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Width
        {
            get => _width;
            set => SetProperty(ref _width, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Height
        ///
        /// <summary>
        /// メインウィンドウの高さを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// News
        ///
        /// <summary>
        /// ニュースに関連した設定を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public NewsSettings News
        {
            get => _news;
            set => SetProperty(ref _news, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Weather
        ///
        /// <summary>
        /// 天気予報に関連した設定を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public WeatherSettings Weather
        {
            get => _weather;
            set => SetProperty(ref _weather, value);
        }

        /// <summary>
        /// Clock synchronization options, serialized as a nested Clock contract next to News and
        /// Weather.
        /// </summary>
        [DataMember]
        public ClockSettings Clock
        {
            get => _clock;
            set => SetProperty(ref _clock, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Location
        ///
        /// <summary>
        /// メインウィンドウの位置を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Point Location
        {
            // Point is a struct, so the getter returns a fresh copy and changing the copy's X does
            // not touch the settings; the setter writes X and then Y as two separate property
            // changes.
            get => new Point(X, Y);
            set { X = value.X; Y = value.Y; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Size
        ///
        /// <summary>
        /// メインウィンドウのサイズを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Size Size
        {
            // Likewise, Size is rebuilt on each read, and assigning a new Size updates Width first
            // and Height second.
            get => new Size(Width, Height);
            set { Width = value.Width; Height = value.Height; }
        }

        #region Fields
        /// <summary>
        /// Contents1 (top) is also the value that Normalize falls back to when a loaded ContentType
        /// is not a content type.
        /// </summary>
        private ContentType _contentType = ContentType.Contents1;
        private ViewMode _viewMode;
        /// <summary>
        /// AutoUpdate and Notification default to true, while MinimizeStartup and ViewMode keep
        /// their type defaults.
        /// </summary>
        private bool _autoUpdate = true;
        private bool _notification = true;
        /// <summary>
        /// Startup defaults to true, so the startup entry is written as enabled when settings are
        /// first saved with this default.
        /// </summary>
        private bool _startup = true;
        private bool _minimizeStartup;
        private string _lastShowVersion = "1.0.0";
        /// <summary>
        /// All four start at zero; SettingsFolder.Normalize treats a zero or negative width or
        /// height as unset and derives the whole rectangle from the screen.
        /// </summary>
        private int _x, _y, _width, _height;
        /// <summary>
        /// The nested objects are created eagerly so the SettingsFolder constructor can subscribe
        /// to Value.News, Value.Weather and Value.Clock without null checks.
        /// </summary>
        private NewsSettings _news = new NewsSettings();
        private WeatherSettings _weather = new WeatherSettings();
        private ClockSettings _clock = new ClockSettings();
        #endregion
    }
}
