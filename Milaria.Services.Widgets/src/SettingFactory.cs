/*
 * Creates the application's settings objects and loads them from the registry. Create builds a
 * SettingFolder for the subkey. When SettingMigration reports that earlier settings must be moved,
 * Create migrates them into that folder and into a temporary BrowserFolder under the Browser child
 * key, then saves both; otherwise it just loads the folder. CreateForBrowser builds and loads a
 * BrowserFolder on its own. In both cases, loading runs inside Logger.Try and the object is
 * returned whatever that block does.
 */
using Milaria.Services.Widgets.Migration;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingFactory
    /// 
    /// <summary>
    /// 設定用オブジェクトを生成するファクトリを定義したクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public static class SettingFactory
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Create
        /// 
        /// <summary>
        /// SettingFolder オブジェクトを生成します。
        /// </summary>
        /// 
        /// <param name="version">アプリケーションのバージョン情報</param>
        /// 
        /// <remarks>
        /// 過去バージョンでレジストリ上に保存されていた設定が存在する場合は、
        /// その設定が現在のバージョンのキーへ移行されます。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static SettingFolder Create(SoftwareVersion version) =>
            Create(version, @"ZennoNia\MilariaNews");

        /* ----------------------------------------------------------------- */
        ///
        /// Create
        /// 
        /// <summary>
        /// SettingFolder オブジェクトを生成します。
        /// </summary>
        /// 
        /// <param name="version">アプリケーションのバージョン情報</param>
        /// <param name="subkey">レジストリのサブキー</param>
        /// 
        /// <remarks>
        /// 過去バージョンでレジストリ上に保存されていた設定が存在する場合は、
        /// その設定が現在のバージョンのキーへ移行されます。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public static SettingFolder Create(SoftwareVersion version, string subkey)
        {
            // dest is created before the guarded block and returned after it, so callers get an
            // object whenever construction succeeds, even if migration or loading does not
            // complete.
            var dest = new SettingFolder(version, subkey);
            Logger.Try(() => {
                if (SettingMigration.IsRequired(subkey))
                {
                    // The browser folder serves only as a migration target. It is saved and then
                    // disposed by using, so callers obtain their own through CreateForBrowser.
                    using (var s = new BrowserFolder(version, $"{subkey}\\Browser"))
                    {
                        SettingMigration.Invoke(subkey, dest, s);
                        // Both folders are saved right after migration. dest is not loaded on this
                        // path, so its values come from the migration.
                        dest.Save();
                        s.Save();
                    }
                }
                else dest.Load();
            });

            return dest;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateForBrowser
        /// 
        /// <summary>
        /// BrowserFolder オブジェクトを生成します。
        /// </summary>
        /// 
        /// <param name="version">アプリケーションのバージョン情報</param>
        /// 
        /* ----------------------------------------------------------------- */
        public static BrowserFolder CreateForBrowser(SoftwareVersion version) =>
            CreateForBrowser(version, @"Zennonia\MilariaNews\Browser");

        /* ----------------------------------------------------------------- */
        ///
        /// CreateForBrowser
        /// 
        /// <summary>
        /// BrowserFolder オブジェクトを生成します。
        /// </summary>
        /// 
        /// <param name="version">アプリケーションのバージョン情報</param>
        /// <param name="subkey">レジストリのサブキー</param>
        /// 
        /* ----------------------------------------------------------------- */
        public static BrowserFolder CreateForBrowser(SoftwareVersion version, string subkey)
        {
            var dest = new BrowserFolder(version, subkey);
            // Load is wrapped in Logger.Try, and the folder is returned whether or not loading
            // succeeds.
            Logger.Try(() => dest.Load());
            return dest;
        }

        #endregion
    }
}
