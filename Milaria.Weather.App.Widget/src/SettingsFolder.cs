/*
 * User settings store for the widget, built on the generic SettingsFolder with SettingsValue as
 * its payload. The constructor fixes a per-user working directory under the local application data
 * folder, sets the version digit count, and changes process-wide network defaults. Once values are
 * loaded, OnLoaded reads a partner code from the local machine registry, with a fallback.
 * Background resolves a skin image file name against the working directory and returns a path only
 * if the file exists.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Win32;
using Milaria;
using Milaria.Log;
using Milaria.Settings;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsFolder
    /// 
    /// <summary>
    /// ユーザ設定情報を格納・取得するためのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class SettingsFolder : SettingsFolder<SettingsValue>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsFolder
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsFolder() : base("Alrazo", "Weather")
        {
            // The directory becomes <LocalApplicationData>\Company\Product, using the assembly's
            // attributes. With Company A and Product B this gives ...\A\B.
            var path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var asm  = new AssemblyReader(Assembly);

            Directory = Path.Combine(path, $@"{asm.Company}\{asm.Product}");
            Version.Digit = 2;
            // Runs on construction, so the network defaults change for the whole process as soon
            // as any SettingsFolder exists.
            InitializeNetworkOptions();
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Directory
        /// 
        /// <summary>
        /// 個人用作業フォルダを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Directory { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Background
        /// 
        /// <summary>
        /// ウィンドウスキンの背景画像へのパスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Background
        {
            get
            {
                // A null Value, a null or empty file name, and a file missing from the working
                // directory all give an empty string, never null.
                var filename = Value?.Background;
                if (string.IsNullOrEmpty(filename)) return string.Empty;

                var path = Path.Combine(Directory, filename);
                return File.Exists(path) ? path : string.Empty;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Partner
        /// 
        /// <summary>
        /// パートナーコードを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Partner { get; private set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnLoaded
        /// 
        /// <summary>
        /// 設定値が読み込まれた際の処理を実行します。
        /// </summary>
        /// 
        /// <param name="e">読み込まれた設定値</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnLoaded(ValueChangedEventArgs<SettingsValue> e)
        {
            // Base handling runs first and the registry lookup runs after it, so Partner is
            // resolved once the values are in place.
            base.OnLoaded(e);

            try
            {
                // The key is opened read-only under HKEY_LOCAL_MACHINE. Any exception from opening
                // or loading is logged as a warning and not rethrown.
                using (var key = Registry.LocalMachine.OpenSubKey(SubKeyName, false))
                {
                    var appSettings = Milaria.Settings.Operations.Load<ApplicationSettingsValue>(key);
                    // A null result leaves Partner unchanged, and the default below then covers
                    // it.
                    if (appSettings != null) Partner = appSettings.Partner;
                }
            }
            catch (Exception err) { this.LogWarn(err.ToString()); }

            // An empty or missing registry value, or one that could not be read, falls back to a
            // fixed default code.
            if (string.IsNullOrEmpty(Partner)) Partner = "www2";
        }

        #endregion

        #region Other

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeNetworkOptions
        /// 
        /// <summary>
        /// ネットワークの動作方法を初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void InitializeNetworkOptions()
        {
            // NTP サーバとの通信時にタイミングがずれないように，
            // Nagle アルゴリズムを止める．
            ServicePointManager.Expect100Continue = false;
            // These ServicePointManager values are process-wide defaults that affect connections
            // created afterwards.
            ServicePointManager.UseNagleAlgorithm = false;
            // A null default proxy makes WebRequest connect directly unless a request sets its own
            // proxy.
            WebRequest.DefaultWebProxy = null;
        }

        #endregion
    }
}
