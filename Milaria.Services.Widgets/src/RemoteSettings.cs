/*
 * Defines how settings published by the server are fetched and held. RemoteSettingsMonitor polls
 * the remote settings address once a day through RemoteSettingsConverter. The converter parses the
 * response stream as JSON into JsonRemoteSettings, the wire shape, and converts that into the
 * observable RemoteSettings with ToRemoteSettings; its constructor sets IgnoreException on the
 * base converter. RemoteSettings marks LastChecked and the two intervals as data members, while
 * Version and Downloads carry no DataMember attribute and so are left out of its data contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Milaria.Net.Http;

namespace Milaria.Services.Widgets
{
    #region RemoteSettings

    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettings
    ///
    /// <summary>
    /// サーバから受け取る設定ファイルを保持するオブジェクトです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class RemoteSettings : ObservableProperty
    {
        /* ----------------------------------------------------------------- */
        ///
        /// LastChecked
        ///
        /// <summary>
        /// 最後に問い合わせを実施した日時を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public System.DateTime LastChecked
        {
            get => _lastChecked;
            set => SetProperty(ref _lastChecked, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// TransmissionInterval
        ///
        /// <summary>
        /// 通信間隔を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int TransmissionInterval
        {
            get => _transmissionInterval;
            set => SetProperty(ref _transmissionInterval, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateInterval
        ///
        /// <summary>
        /// サーバを問い合わせる頻度を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int UpdateInterval
        {
            get => _updateInterval;
            set => SetProperty(ref _updateInterval, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Version
        ///
        /// <summary>
        /// ソフトウェアのバージョンを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Version
        {
            // Without a DataMember attribute this value is not part of the stored contract; it is
            // filled from the JSON by ToRemoteSettings.
            get => _version;
            set => SetProperty(ref _version, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Downloads
        /// 
        /// <summary>
        /// ダウンロード関連のパラメータ一覧を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public IList<DownloadSettings> Downloads => _downloads;

        #region Fields
        private string _version = string.Empty;
        /// <summary>
        /// Downloads has no setter, so this list is the only one and ToRemoteSettings fills it by
        /// appending items.
        /// </summary>
        private IList<DownloadSettings> _downloads = new List<DownloadSettings>();
        /// <summary>
        /// MinValue marks that no check has been recorded yet, and ToRemoteSettings leaves it at
        /// this value.
        /// </summary>
        private System.DateTime _lastChecked = System.DateTime.MinValue;
        /// <summary>
        /// These interval defaults, 600 and 3600, hold only until ToRemoteSettings copies the
        /// server's values over them.
        /// </summary>
        private int _transmissionInterval = 600;
        private int _updateInterval = 3600;
        #endregion
    }

    #endregion

    #region JsonRemoteSettings

    /* --------------------------------------------------------------------- */
    ///
    /// JsonRemoteSettings
    ///
    /// <summary>
    /// JSON フォーマットによる設定ファイルを保持するクラスです。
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
        /// 現在公開中のバージョンを取得または設定します。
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
        /// ダウンロード項目一覧を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public IList<DownloadSettings> Items { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateInterval
        /// 
        /// <summary>
        /// サーバを問い合わせる頻度を取得または設定します。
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
        /// 通信間隔を取得または設定します。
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
        /// RemoteSettings オブジェクトへ変換します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RemoteSettings ToRemoteSettings()
        {
            // The object initializer runs after RemoteSettings' field initializers, so the JSON
            // values for Version and both intervals replace the defaults.
            var dest = new RemoteSettings
            {
                Version              = Version,
                TransmissionInterval = TransmissionInterval,
                UpdateInterval       = UpdateInterval,
            };
            // Items must not be null here, since foreach over null throws a
            // NullReferenceException; the same DownloadSettings objects are added, not copies.
            foreach (var item in Items) dest.Downloads.Add(item);
            return dest;
        }
    }

    #endregion

    #region RemoteSettingsConverter

    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettingsConverter
    ///
    /// <summary>
    /// HTTP レスポンスを RemoteSettings へ変換するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class RemoteSettingsConverter : ContentConverterBase<RemoteSettings>
    {
        /* ----------------------------------------------------------------- */
        ///
        /// RemoteSettingsConverter
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public RemoteSettingsConverter() => IgnoreException = true;

        /* ----------------------------------------------------------------- */
        ///
        /// OnConvert
        ///
        /// <summary>
        /// 変換処理の実装です。
        /// </summary>
        ///
        /// <param name="src">Stream</param>
        ///
        /// <returns>RemoteSettings</returns>
        ///
        /* ----------------------------------------------------------------- */
        protected override RemoteSettings OnConvert(System.IO.Stream src)
        {
            // A fresh JSON converter is created on every conversion, so no parsing state is kept
            // between responses.
            var converter = new JsonContentConverter<JsonRemoteSettings>();
            // When the JSON converter returns null, the null-conditional call skips
            // ToRemoteSettings and the result is null.
            return converter.Convert(src)?.ToRemoteSettings();
        }
    }

    #endregion

    #region RemoteSettingsMonitor

    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettingsMonitor
    ///
    /// <summary>
    /// 設定監視用のクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class RemoteSettingsMonitor : ServiceMonitor<RemoteSettings>
    {
        /* ----------------------------------------------------------------- */
        ///
        /// RemoteSettingsMonitor
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public RemoteSettingsMonitor() : base(new RemoteSettingsConverter())
        {
            // Interval is fixed at one day here; the UpdateInterval and TransmissionInterval
            // values received are not applied by this constructor.
            Interval = System.TimeSpan.FromDays(1);
            // The address comes from ContentUri.GetRemoteSettingsUri, so changing the endpoint
            // means changing that method.
            Uri      = ContentUri.GetRemoteSettingsUri();
        }
    }

    #endregion
}
