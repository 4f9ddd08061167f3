using System;
using System.IO;
using Milaria.Net.Http;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSettingConverter
    /// 
    /// <summary>
    /// RemoteSetting クラス変換用オブジェクトを定義するクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class RemoteSettingConverter : ContentConverterBase<RemoteSetting>
    {
        /* ----------------------------------------------------------------- */
        ///
        /// RemoteSettingConverter
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public RemoteSettingConverter() { IgnoreException = true; }

        /* ----------------------------------------------------------------- */
        ///
        /// OnConvert
        /// 
        /// <summary>
        /// 変換用の処理を実行します。
        /// </summary>
        /// 
        /// <param name="src">変換元のオブジェクト</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override RemoteSetting OnConvert(Stream src) =>
            new JsonContentConverter<RemoteSetting>().Convert(src);
    }
}
