/*
 * Holds the observable clock-synchronization options: whether to raise a toast when the local
 * clock drifts too far from the NTP server, the allowed drift in milliseconds, and the server host
 * name. Every setter goes through SetProperty so that change listeners, such as the relaying
 * handler SettingsFolder attaches to Settings.Clock, see each update.
 */
using System.Runtime.Serialization;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockSettings
    ///
    /// <summary>
    /// 時刻同期に関連した設定を保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class ClockSettings : ObservableProperty
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// NTP サーバとの時刻のずれの許容値を超えた場合にトースト通知を
        /// 行うかどうかを示す値を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get => _notification;
            // Serialized as EnableNotify, so changing the DataMember name would stop previously
            // stored values from loading.
            set => SetProperty(ref _notification, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Threshold
        ///
        /// <summary>
        /// NTP サーバとの時刻のずれの許容値をミリ秒単位で取得または設定
        /// します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableThreshold")]
        public int Threshold
        {
            get => _threshold;
            // Stored under the name EnableThreshold although it holds a count of milliseconds, not
            // a flag.
            set => SetProperty(ref _threshold, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Server
        ///
        /// <summary>
        /// NTP サーバのホスト名を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Server
        {
            get => _server;
            set => SetProperty(ref _server, value);
        }

        #region Fields
        private bool _notification;
        private string _server = "ntp.vendor.example";
        /// <summary>
        /// 120000 milliseconds is a two-minute tolerance.
        /// </summary>
        private int _threshold = 120000;
        #endregion
    }
}
