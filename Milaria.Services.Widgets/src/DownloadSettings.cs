using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// DownloadSettings
    ///
    /// <summary>
    /// ダウンロードファイルの設定を保持するクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class DownloadSettings
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Platform
        ///
        /// <summary>
        /// アーキテクチャを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember(Name = "Architecture")]
        public string Platform { get; set;  }

        /* ----------------------------------------------------------------- */
        ///
        /// Files
        /// 
        /// <summary>
        /// ファイル一覧を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [DataMember]
        public IList<DownloadFile> Files { get; set; }
    }
}
