/*
 * Holds observable weather options: the forecast area as a stored integer code, a derived Area
 * view over it, and a toast-notification flag stored as EnableNotify.
 */
using System.Runtime.Serialization;
using Milaria.Services.Weather;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// WeatherSettings
    ///
    /// <summary>
    /// 天気予報の取得に関連した設定を保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class WeatherSettings : ObservableProperty
    {
        /* ----------------------------------------------------------------- */
        ///
        /// AreaCode
        /// 
        /// <summary>
        /// 天気予報情報を取得する地域のコードを取得または設定
        /// します。
        /// </summary>
        /// 
        /// <remarks>
        /// 0 以下の値が設定された場合、Area は全国 (Area.National) を
        /// 表します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public int AreaCode
        {
            get => _areaCode;
            // Area is computed from AreaCode, so when SetProperty reports a change of the code, a
            // change for Area is raised as well.
            set { if (SetProperty(ref _areaCode, value)) RaisePropertyChanged(nameof(Area)); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Area
        /// 
        /// <summary>
        /// 天気予報情報を取得する地域を表す値を取得または設定
        /// します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public AreaInfo Area
        {
            // A code of zero or below, including the default -1, means the national area; a
            // positive code is looked up in ForecastAreas.
            get => AreaCode <= 0 ? Services.Weather.Area.National :
                   Services.Weather.Area.ForecastAreas.Find(AreaCode);
            // Assigning null stores -1, which the getter reads back as National.
            set => AreaCode = value?.Code ?? -1;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Notification
        ///
        /// <summary>
        /// トースト通知を行うかどうかを示す値を取得または設定
        /// します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "EnableNotify")]
        public bool Notification
        {
            get => _notification;
            set => SetProperty(ref _notification, value);
        }

        #region Fields
        private int _areaCode = -1;
        private bool _notification = true;
        #endregion
    }
}
