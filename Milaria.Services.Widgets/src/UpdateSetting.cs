/*
 * Data contract for a pending update: the version chosen for download and the directory where the
 * installer is placed. Both values are kept in the base Get/Set store under their property names.
 * Each getter supplies a factory returning string.Empty as the default.
 */
using System.Runtime.Serialization;
using Milaria.DataContract;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// UpdateSetting
    /// 
    /// <summary>
    /// 新しいバージョンの情報を定義するクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    [DataContract]
    public class UpdateSetting : SerializableBase
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Version
        /// 
        /// <summary>
        /// ダウンロード対象となっているバージョン情報を取得または設定します。
        /// </summary>
        /// 
        /* --------------------------------------------------------------------- */
        [DataMember]
        public string Version
        {
            // The key passed to Get and Set is nameof(Version), so the stored entry and the data
            // member share one name, and renaming the property changes both.
            get { return Get(() => string.Empty, nameof(Version)); }
            set { Set(value, nameof(Version)); }
        }

        /* --------------------------------------------------------------------- */
        ///
        /// UpdateDirectory
        /// 
        /// <summary>
        /// インストーラが配置されるディレクトリを取得または設定します。
        /// </summary>
        /// 
        /* --------------------------------------------------------------------- */
        [DataMember]
        public string UpdateDirectory
        {
            get { return Get(() => string.Empty, nameof(UpdateDirectory)); }
            set { Set(value, nameof(UpdateDirectory)); }
        }

        #endregion
    }
}
