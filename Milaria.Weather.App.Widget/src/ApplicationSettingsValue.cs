using System.Runtime.Serialization;
using Milaria;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// ApplicationSettingsValue
    /// 
    /// <summary>
    /// アプリケーション自体の設定情報の値を保持するためのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ApplicationSettingsValue
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Partner
        /// 
        /// <summary>
        /// パートナーコードを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "pc")]
        public string Partner { get; set; }
    }
}
