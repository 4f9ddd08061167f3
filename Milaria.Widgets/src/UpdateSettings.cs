using System.Runtime.Serialization;

namespace Milaria.Widgets
{
    /* ----------------------------------------------------------------------
     * UpdateSettings
     *
     * Summary:
     * アプリケーションの更新に関連する情報を保持するクラスです。
     * 
     * ---------------------------------------------------------------------- */
    [DataContract]
    public class UpdateSettings
    {
        #region Properties

        /* ----------------------------------------------------------------- 
         * Version
         * 
         * Summary:
         * 更新されたバージョンを取得または設定します。
         * 
         * ----------------------------------------------------------------- */
        [DataMember]
        public string Version { get; set; }

        /* ----------------------------------------------------------------- 
         * UpdateDirectory
         * 
         * Summary:
         * 更新ファイルが格納されているディレクトリを取得または設定します。
         * 
         * ----------------------------------------------------------------- */
        [DataMember]
        public string UpdateDirectory { get; set; }

        #endregion
    }
}
