/*
 * Data contracts for update information read from serialized data. RemoteSetting carries a version
 * string and a list of DownloadList entries. Each entry pairs an architecture name with a list of
 * DownloadFile items. The Downloads list is serialized under the member name "Items". Version goes
 * through the base Get/Set store with an empty-string default. Architecture, Files and Downloads
 * are plain auto-properties, so they stay null when the data leaves them out.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Milaria.DataContract;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// DownloadList
    /// 
    /// <summary>
    /// インストーラを配置する URI とファイル名を定義するクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class DownloadList : SerializableBase
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Architecture
        /// 
        /// <summary>
        /// アーキテクチャ名を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Architecture { get; set; }

        /* ----------------------------------------------------------------- */
        ///
        /// Files
        /// 
        /// <summary>
        /// ダウンロードするファイルの一覧を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public IList<DownloadFile> Files { get; set; }
    }
    /* --------------------------------------------------------------------- */
    ///
    /// RemoteSetting
    /// 
    /// <summary>
    /// 更新情報を定義するクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class RemoteSetting : SerializableBase
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Version
        /// 
        /// <summary>
        /// バージョン情報を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember]
        public string Version
        {
            // The getter passes a factory returning string.Empty as the default for the key
            // "Version", and the setter stores under the same key.
            get { return Get(() => string.Empty, nameof(Version)); }
            set { Set(value, nameof(Version)); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Downloads
        /// 
        /// <summary>
        /// Windows 用更新情報の一覧を取得または設定します。
        /// </summary>
        ///
        /// <remarks>
        /// シリアライズ時に Items という名前を使用するように設定しています。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        [DataMember(Name="Items")]
        public IList<DownloadList> Downloads { get; set; }

        #endregion
    }
}
