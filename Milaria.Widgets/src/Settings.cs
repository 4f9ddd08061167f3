/*
 * Defines the widget's persisted settings and the registry code around them. Settings is the root
 * object: it holds window geometry, view and content choices, and nested NewsSettings,
 * WeatherSettings and ClockSettings objects. These are data contracts whose Name values set the
 * stored member names, so changing a Name stops existing data from mapping back. SettingsFolder
 * loads and saves Settings through its base class, corrects bad values on load, relays nested
 * change notifications upward, and keeps the startup entry in step with the Startup flag.
 * RemoteSettings, built from JsonRemoteSettings, carries the server's version, intervals and
 * download lists.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Milaria.Settings;
using Milaria.Forms;
using Milaria.Log;
using Microsoft.Win32;

namespace Milaria.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsOperations
    ///
    /// <summary>
    /// SettingsFolder オブジェクトに対する拡張メソッドを定義する
    /// ための static クラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class SettingsOperations
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Load
        ///
        /// <summary>
        /// レジストリから設定情報を取得します。
        /// </summary>
        ///
        /// <param name="src">SettingsFolder オブジェクト</param>
        ///
        /* ----------------------------------------------------------------- */
        public static T Load<T>(this SettingsFolder src)
        {
            try
            {
                // The key is opened read-only under HKEY_CURRENT_USER. OpenSubKey returns null
                // when the key is absent, and that null is handed to the Load extension. Any
                // exception from opening or loading is logged as a warning and default(T) is
                // returned, so a missing or unreadable key gives null or zero instead of an error.
                using (var k = Registry.CurrentUser.OpenSubKey(src.SubKeyName, false))
                {
                    return k.Load<T>();
                }
            }
            catch (Exception err)
            {
                src.LogWarn(err.ToString());
                return default(T);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Load
        ///
        /// <summary>
        /// レジストリから設定情報を取得します。
        /// </summary>
        ///
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="subkey">設定情報が格納されているレジストリキー</param>
        ///
        /* ----------------------------------------------------------------- */
        public static T Load<T>(this SettingsFolder src, string subkey)
        {
            try
            {
                // A null or empty subkey means the folder's root key; otherwise the subkey is
                // joined with a backslash, so root A\B and subkey C give A\B\C.
                var key = string.IsNullOrEmpty(subkey) ?
                          src.SubKeyName :
                          string.Format(@"{0}\{1}", src.SubKeyName, subkey);
                using (var k = Registry.CurrentUser.OpenSubKey(key, false))
                {
                    return k.Load<T>();
                }
            }
            catch (Exception err)
            {
                src.LogWarn(err.ToString());
                return default(T);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Save
        ///
        /// <summary>
        /// レジストリへ設定情報を保存します。
        /// </summary>
        ///
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="value">設定情報一覧</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Save<T>(this SettingsFolder src, T value)
        {
            // Saves under the root key by passing an empty subkey to the overload below.
            Save(src, string.Empty, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Save
        ///
        /// <summary>
        /// レジストリへ設定情報を保存します。
        /// </summary>
        ///
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="subkey">設定を保存するレジストリキー</param>
        /// <param name="value">設定情報一覧</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Save<T>(this SettingsFolder src, string subkey, T value)
        {
            try
            {
                var key = string.IsNullOrEmpty(subkey) ?
                          src.SubKeyName :
                          string.Format(@"{0}\{1}", src.SubKeyName, subkey);
                // CreateSubKey opens the key for writing, or creates it together with any missing
                // parents, so a save also works when nothing has been stored before.
                using (var k = Registry.CurrentUser.CreateSubKey(key))
                {
                    k.Save(value);
                }
            }
            catch (Exception err)
            {
                // Failures are only logged, so the caller gets no signal that nothing was written.
                src.LogWarn(err.ToString());
            }
        }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// ClockSettings
    ///
    /// <summary>
    /// 時計に関する設定情報を取得・設定するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class ClockSettings : ObservableProperty
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// 時刻合わせに関する通知を表示するかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Threshold
        ///
        /// <summary>
        /// 時刻合わせを行う閾値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableThreshold")]
        public int Threshold
        {
            get { return _threshold; }
            set { SetProperty(ref _threshold, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Server
        ///
        /// <summary>
        /// 時刻合わせに使用するサーバを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Server
        {
            get { return _server; }
            set { SetProperty(ref _server, value); }
        }

        #endregion

        #region Fields
        /// <summary>
        /// These defaults serialize as Server, EnableNotify and EnableThreshold. Those stored
        /// names, not the C# member names, must stay stable for saved data to load.
        /// </summary>
        private string _server = "ntp.portal.example";
        private bool _notification = true;
        private int _threshold = 10000;
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// DownloadSettings
    ///
    /// <summary>
    /// ダウンロード情報を格納するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class DownloadSettings
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Platform
        ///
        /// <summary>
        /// プラットフォーム情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "Architecture")]
        public string Platform { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Files
        ///
        /// <summary>
        /// ダウンロード項目の一覧を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public System.Collections.Generic.IList<DownloadFile> Files { get; set; }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// DownloadFile
    ///
    /// <summary>
    /// ダウンロードファイルの情報を保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class DownloadFile
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Url
        ///
        /// <summary>
        /// ダウンロードファイルの URL 情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Url { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Filename
        ///
        /// <summary>
        /// ファイル名を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Filename { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Action
        ///
        /// <summary>
        /// 動作指定。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Action { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Checksum
        ///
        /// <summary>
        /// チェックサムを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "Check")]
        public string Checksum { get; set; }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// NewsSettings
    ///
    /// <summary>
    /// ニュースに関する設定情報を取得・設定するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class NewsSettings : ObservableProperty
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// 新着ニュースがあったときに通知を行うかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, value); }
        }

        #endregion

        #region Fields
        /// <summary>
        /// This flag is stored as EnableNotify, the same stored name that the clock, weather and
        /// root settings use for their own notification flags.
        /// </summary>
        private bool _notification = true;
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettings
    ///
    /// <summary>
    /// リモートに保存されている設定情報を保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class RemoteSettings : ObservableProperty
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// LastChecked
        ///
        /// <summary>
        /// 前回アクセスを試行した日時情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public DateTime LastChecked
        {
            get { return _lastChecked; }
            set { SetProperty(ref _lastChecked, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// TransmissionInterval
        ///
        /// <summary>
        /// リモートアクセスを行う間隔を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int TransmissionInterval
        {
            get { return _transmissionInterval; }
            set { SetProperty(ref _transmissionInterval, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateInterval
        ///
        /// <summary>
        /// ツールのバージョンアップを確認する間隔を取得または設定し
        /// ます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int UpdateInterval
        {
            get { return _updateInterval; }
            set { SetProperty(ref _updateInterval, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Version
        ///
        /// <summary>
        /// 最新版のバージョン情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Version
        {
            // Version has no DataMember attribute, so only LastChecked and the two intervals
            // belong to this class's data contract. Version and Downloads are filled from
            // JsonRemoteSettings.
            get { return _version; }
            set { SetProperty(ref _version, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Downloads
        ///
        /// <summary>
        /// ダウンロードに関する設定情報を格納したリストを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public System.Collections.Generic.IList<DownloadSettings> Downloads
        {
            // Downloads has no setter. Callers add to this list in place, as ToRemoteSettings
            // does.
            get { return _downloads; }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Version starts as an empty string rather than null.
        /// </summary>
        private string _version = string.Empty;

        private System.Collections.Generic.IList<DownloadSettings> _downloads
            = new System.Collections.Generic.List<DownloadSettings>();

        /// <summary>
        /// LastChecked starts at DateTime.MinValue, and ToRemoteSettings never sets it, so a
        /// converted object carries MinValue until a caller assigns a time.
        /// </summary>
        private DateTime _lastChecked  = DateTime.MinValue;
        private int _transmissionInterval = 600; // 10分
        private int _updateInterval = 3600;      // 60分
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// JsonRemoteSettings
    ///
    /// <summary>
    /// リモートに保存されているデータを JSON 形式で扱う場合の設定情報を
    /// 保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    internal class JsonRemoteSettings
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Version
        ///
        /// <summary>
        /// 最新版のバージョン情報を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Version { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Items
        ///
        /// <summary>
        /// 設定に関するアイテム一覧を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public System.Collections.Generic.IList<DownloadSettings> Items { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateInterval
        ///
        /// <summary>
        /// ツールのバージョンアップを確認する間隔を取得または設定し
        /// ます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int UpdateInterval { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// TransmissionInterval
        ///
        /// <summary>
        /// リモートアクセスを行う間隔を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int TransmissionInterval { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// ToRemoteSettings
        ///
        /// <summary>
        /// RemoteSettings を表すオブジェクトに変換します。
        /// </summary>
        ///
        /// <returns>RemoteSettings オブジェクト</returns>
        ///
        /* ----------------------------------------------------------------- */
        public RemoteSettings ToRemoteSettings()
        {
            // Copies the three scalar values. LastChecked is not part of the JSON shape and keeps
            // its default.
            var dest = new RemoteSettings
            {
                Version              = this.Version,
                TransmissionInterval = this.TransmissionInterval,
                UpdateInterval       = this.UpdateInterval,
            };

            // Items are appended by reference to the get-only Downloads list, so the same
            // DownloadSettings objects are shared with this instance rather than copied.
            foreach (var e in Items) dest.Downloads.Add(e);
            return dest;
        }
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Settings
    ///
    /// <summary>
    /// 設定情報を取得・設定するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class Settings : ObservableProperty
    {
        #region Fields
        /// <summary>
        /// These fields start at zero. A Width or Height of zero makes Normalize compute a default
        /// window on the first load, and ViewMode starts at the enum's zero value.
        /// </summary>
        private ViewMode _viewMode;
        private int _x;
        private int _y;
        private int _width;
        private int _height;
        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// AutoUpdate
        ///
        /// <summary>
        /// 自動でツールのアップデートを行うかどうかを示す値を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public bool AutoUpdate
        {
            get { return _autoUpdate; }
            set { SetProperty(ref _autoUpdate, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ViewMode
        ///
        /// <summary>
        /// 表示モードを取得または設定します。
        /// </summary>
        ///
        /// <remarks>
        /// 一通りの情報を表示する場合は Browser を、天気のみ表示する場合は
        /// Compact を使用します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public ViewMode ViewMode
        {
            get { return _viewMode; }
            set { SetProperty(ref _viewMode, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ContentType
        ///
        /// <summary>
        /// 最後に表示した内容を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public ContentType ContentType
        {
            get { return _contentType; }
            set { SetProperty(ref _contentType, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// LastShowVersion
        ///
        /// <summary>
        /// 最後に営業情報を表示した際のツールのバージョンを取得または
        /// 設定します。
        /// </summary>
        ///
        /// <remarks>
        /// 更新情報を表示した際のバージョン情報を保持します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "LastInformedVersion")]
        public string LastShowVersion
        {
            // Stored as LastInformedVersion. Normalize compares this value with the running
            // version, so it must parse as System.Version, as the default 1.0.0 does.
            get { return _lastShowVersion; }
            set { SetProperty(ref _lastShowVersion, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// ニュース・天気予報に関する通知を表示するかどうかを示す値を取得
        /// または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Startup
        ///
        /// <summary>
        /// 自動起動に関する情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "LaunchOnBoot")]
        public bool Startup
        {
            // Stored as LaunchOnBoot. SettingsFolder copies this flag to Startup.Enabled when
            // settings are loaded and after each save.
            get { return _startup; }
            set { SetProperty(ref _startup, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// X
        ///
        /// <summary>
        /// ウィジェットのＸ座標を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int X
        {
            get { return _x; }
            set { SetProperty(ref _x, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Y
        ///
        /// <summary>
        /// ウィジェットのＹ座標を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Y
        {
            get { return _y; }
            set { SetProperty(ref _y, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Width
        ///
        /// <summary>
        /// ウィジェットの幅を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Height
        ///
        /// <summary>
        /// ウィジェットの高さを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// News
        ///
        /// <summary>
        /// ニュース情報に関する設定情報を取得・設定するためのオブジェクトを
        /// 取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public NewsSettings News
        {
            get { return _news; }
            set { SetProperty(ref _news, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Weather
        ///
        /// <summary>
        /// 天気予報に関する設定情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public WeatherSettings Weather
        {
            get { return _weather; }
            set { SetProperty(ref _weather, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Clock
        ///
        /// <summary>
        /// 時計に関する設定情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public ClockSettings Clock
        {
            get { return _clock; }
            set { SetProperty(ref _clock, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Location
        ///
        /// <summary>
        /// 位置情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Point Location
        {
            // Location is not a data member. It is rebuilt from X and Y on each read, and its
            // setter goes through the X and Y setters rather than the fields.
            get { return new Point(X, Y); }
            set { X = value.X; Y = value.Y; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Size
        ///
        /// <summary>
        /// サイズ情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Size Size
        {
            // Like Location, Size is derived and not serialized; it writes Width then Height
            // through their own setters.
            get { return new Size(Width, Height); }
            set { Width = value.Width; Height = value.Height; }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Because _lastShowVersion starts at 1.0.0, on a first run any running version above that
        /// makes Normalize switch ContentType to Information.
        /// </summary>
        private ContentType _contentType = ContentType.Top;
        private bool _autoUpdate = true;
        private bool _notification = true;
        private bool _startup = true;
        private string _lastShowVersion = "1.0.0";
        /// <summary>
        /// The nested settings start as fresh objects. SettingsFolder subscribes to their
        /// PropertyChanged events each time settings are loaded.
        /// </summary>
        private NewsSettings _news = new NewsSettings();
        private WeatherSettings _weather = new WeatherSettings();
        private ClockSettings _clock = new ClockSettings();
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// SettingsFolder
    ///
    /// <summary>
    /// 設定情報の取得・保存を行うための SettingsFolder の実装クラス
    /// です。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SettingsFolder : Milaria.Settings.SettingsFolder<Settings>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        /// 
        /// SettingsFolder
        /// 
        /// <summary>
        /// 静的オブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        static SettingsFolder()
        {
            // The static constructor runs once, before the first SettingsFolder is created.
            // DefaultConnectionLimit then caps concurrent HTTP connections per host at 5 for every
            // ServicePoint created afterwards in the process.
            Milaria.Net.Network.DisableOptions();
            System.Net.ServicePointManager.DefaultConnectionLimit = 5;
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// SettingsFolder
        /// 
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsFolder() : base("ZennoNia", "MilariaNews")
        {
            AutoSave = true;
            Startup.Name = this.Product;
            // The startup entry is named after Product and runs the proxy launcher. The path is
            // wrapped in quotes so that a path containing spaces stays one command token.
            Startup.Command = string.Format("\"{0}\"", ProxyPath);
            Version.Digit = 3;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// UserAgent
        ///
        /// <summary>
        /// User-Agent での情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string UserAgent
        {
            get
            {
                // Produces the form product/version (OS version string; .NET runtime version;
                // browser emulation mode). The version part comes from Version.ToString(false),
                // and the three parenthesized parts are separated by semicolons.
                var p = string.Format("{0}/{1}", Product, Version.ToString(false));
                var o = Environment.OSVersion.VersionString;
                var n = string.Format(".NET {0}", Environment.Version);
                var f = Milaria.Forms.WebControl.FeatureControl.Emulation.ToString();
                return string.Format("{0} ({1}; {2}; {3})", p, o, n, f);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ExecutablePath
        ///
        /// <summary>
        /// 実行中のファイルのフルパスを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string ExecutablePath
        {
            get
            {
                // Chooses the compact or the browser executable in Assembly's directory, depending
                // on whether ViewMode has the Compact flag. Value must be loaded first, and a
                // change of ViewMode changes the path returned on the next read.
                var path = System.IO.Path.GetDirectoryName(Assembly.Location);
                var name = Value.ViewMode.HasFlag(ViewMode.Compact) ?
                               "MilariaWidgetCompact.exe" :
                               "MilariaWidgetBrowser.exe";
                return System.IO.Path.Combine(path, name);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ProxyPath
        ///
        /// <summary>
        /// 代理起動ツールのフルパスを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string ProxyPath
        {
            get
            {
                // The path is resolved once and cached in _proxy. The install directory from
                // HKEY_LOCAL_MACHINE is preferred, and Program Files is used when that lookup
                // gives null, so later registry changes are not picked up.
                if (string.IsNullOrEmpty(_proxy))
                {
                    var dir = GetInstallDirectory() ??
                            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    _proxy = System.IO.Path.Combine(dir, "MilariaNewsProxy.exe");
                }
                return _proxy;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ClockPath
        ///
        /// <summary>
        /// 時計合わせツールのフルパスを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string ClockPath
        {
            get
            {
                // The clock sync tool is looked for next to Assembly, whereas ProxyPath follows
                // the install directory.
                return System.IO.Path.Combine(
                    System.IO.Path.GetDirectoryName(Assembly.Location),
                    "MilariaClockSync.exe"
                );
            }
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnLoaded
        ///
        /// <summary>
        /// Loaded イベントが発生した時に実行されます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnLoaded(ValueChangedEventArgs<Settings> e)
        {
            // Handlers are removed from the previous nested objects first, so settings that have
            // been replaced no longer relay their changes.
            if (e.OldValue != null)
            {
                e.OldValue.News.PropertyChanged    -= WhenNewsChanged;
                e.OldValue.Weather.PropertyChanged -= WhenWeatherChanged;
                e.OldValue.Clock.PropertyChanged   -= WhenClockChanged;
            }

            if (e.NewValue != null)
            {
                // Normalize runs before the handlers are attached and before base.OnLoaded, so any
                // handling in the base class sees the corrected values.
                Normalize(e.NewValue);
                e.NewValue.News.PropertyChanged    += WhenNewsChanged;
                e.NewValue.Weather.PropertyChanged += WhenWeatherChanged;
                e.NewValue.Clock.PropertyChanged   += WhenClockChanged;
            }

            base.OnLoaded(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnSaved
        ///
        /// <summary>
        /// Saved イベントが発生した時に実行されます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnSaved(EventArgs e)
        {
            // After each save the startup registration follows the saved Startup flag; when no
            // Value is loaded it is left unchanged.
            if (Value != null) Startup.Enabled = Value.Startup;
            base.OnSaved(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Normalize
        ///
        /// <summary>
        /// 設定情報の補正を行います。
        /// </summary>
        /// 
        /// <remarks>
        /// 不正な値が格納されていた場合、適切な値に補正します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        private void Normalize(Settings value)
        {
            // The startup registration is synced to the stored flag on every load, not only when
            // the flag changes.
            Startup.Enabled = value.Startup;

            // A content type that Contents.IsValidContent rejects is reset to Top.
            if (!Milaria.Widgets.Conversions.Contents.IsValidContent(value.ContentType))
            {
                value.ContentType = ContentType.Top;
            }

            // If either dimension is zero or below, which includes a never-saved object, the whole
            // geometry is reset relative to the screen that contains the origin.
            if (value.Width <= 0 || value.Height <= 0)
            {
                var screen = Screen.FromPoint(new Point(0, 0)) ?? Screen.PrimaryScreen;
                // Position is 10% and size 70% of the working area, truncated to int. A 1920 by
                // 1040 working area gives X 192, Y 104, width 1344 and height 728.
                value.X      = (int)(screen.WorkingArea.Width  * 0.1);
                value.Y      = (int)(screen.WorkingArea.Height * 0.1);
                value.Width  = (int)(screen.WorkingArea.Width  * 0.7);
                value.Height = (int)(screen.WorkingArea.Height * 0.7);
            }

            // System.Version compares component by component. When the stored version is lower
            // than the running one, the view switches to Information and the running version is
            // recorded, so later loads do not repeat the switch. Both strings must parse as
            // System.Version, or the constructor throws.
            if (new System.Version(value.LastShowVersion).CompareTo(new System.Version(Version.ToString(false))) < 0)
            {
                value.ContentType     = ContentType.Information;
                value.LastShowVersion = Version.ToString(false);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// GetInstallDirectory
        ///
        /// <summary>
        /// インストールディレクトリを取得します。
        /// </summary>
        /// 
        /// <returns>
        /// ディレクトリのパスを表す文字列
        /// </returns>
        /// 
        /* ----------------------------------------------------------------- */
        private string GetInstallDirectory()
        {
            try
            {
                // Reads the install location from the LocalMachine hive, under the same subkey
                // name used for the user settings. A missing key, a non-string value or any logged
                // exception gives null, and ProxyPath then falls back to Program Files.
                using (var key = Registry.LocalMachine.OpenSubKey(SubKeyName, false))
                {
                    if (key == null) return null;
                    return key.GetValue("InstallDirectory") as string;
                }
            }
            catch (Exception err)
            {
                this.LogWarn(err.ToString());
                return null;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenNewsChanged
        ///
        /// <summary>
        /// News プロパティが変更された時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenNewsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reports any change inside the nested object as a change to the root property name
            // News, so listeners on this folder see edits made deeper down. The Weather and Clock
            // handlers below do the same for their own names.
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("News"));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenWeatherChanged
        ///
        /// <summary>
        /// Weather プロパティが変更された時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenWeatherChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Weather"));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenClockChanged
        ///
        /// <summary>
        /// Clock プロパティが変更された時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenClockChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Clock"));
        }

        #endregion

        #region Fields
        /// <summary>
        /// Null until ProxyPath first resolves the proxy's path.
        /// </summary>
        private string _proxy;
        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// WeatherSettings
    ///
    /// <summary>
    /// 天気予報に関する設定情報を保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class WeatherSettings : ObservableProperty
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// AreaCode
        ///
        /// <summary>
        /// 地域コードを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int AreaCode
        {
            get { return _area; }
            set
            {
                // An equal value returns early with no notifications. A real change raises both
                // AreaCode and Area, because Area is computed from the code and has no field of
                // its own.
                if (_area == value) return;
                _area = value;
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("AreaCode"));
                OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Area"));
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Area
        ///
        /// <summary>
        /// 地域情報を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Milaria.Weather.AreaInfo Area
        {
            get
            {
                // A code of zero or below, including the default of -1, means the national area;
                // positive codes are looked up in ForecastAreas.
                if (AreaCode <= 0) return Milaria.Weather.Area.National;
                else return Milaria.Weather.Area.ForecastAreas.Find(AreaCode);
            }
            set
            {
                // Null stores -1, which the getter maps back to National.
                AreaCode = value != null ? value.Code : -1;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// 天気予報に関する通知を表示するかどうかを示す値を取得または
        /// 設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get { return _notification; }
            set { SetProperty(ref _notification, value); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// NowcastNotification
        ///
        /// <summary>
        /// ナウキャスト情報として、雨・小雨・雷雨に関する通知を
        /// 表示するかどうかを示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNowCastNotify")]
        public bool NowcastNotification
        {
            get { return _nowcast; }
            set { SetProperty(ref _nowcast, value); }
        }

        #endregion

        #region Fields
        /// <summary>
        /// AreaCode is the only serialized form of the area, because Area itself is not a data
        /// member.
        /// </summary>
        private int _area = -1;
        private bool _notification = true;
        private bool _nowcast = true;
        #endregion
    }
}
