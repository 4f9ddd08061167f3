/*
 * Binds the application's Settings to registry storage and keeps side effects in step with it. The
 * static constructor sets process-wide network options once. The instance constructor configures
 * the base folder and subscribes to PropertyChanged of the nested News, Weather and Clock objects,
 * relaying each as a change named after that object. OnLoaded moves those subscriptions from the
 * old Settings to the newly loaded one after normalizing it, and OnSaved rewrites the OS startup
 * entry from Value.Startup. The path properties resolve helper executables beside the assembly or
 * in the install directory read from the machine registry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Milaria.FileSystem;
using Milaria.Generics;
using Milaria.Log;
using Milaria.Net;
using Milaria.Services.Widgets.Conversions;
using Microsoft.Win32;
using System.Net;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsFolder
    ///
    /// <summary>
    /// 設定情報を保持するためのクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SettingsFolder : SettingsFolder<Settings>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsFolder
        ///
        /// <summary>
        /// 静的オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        static SettingsFolder()
        {
            // A static constructor runs once per process before the first instance, so these
            // settings apply to all networking in the process, not just to this folder.
            Network.DisableOptions();
            // DefaultConnectionLimit caps concurrent connections per host for ServicePoint-based
            // requests, here at five.
            ServicePointManager.DefaultConnectionLimit = 5;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsFolder
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="asm">アセンブリ情報</param>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsFolder(Assembly asm) :
            base(asm, DataContract.Format.Registry, @"ZennoNia\MilariaNews")
        {
            // The reader's Location gives the directory that ExecutablePath and ClockPath are
            // built from.
            _reader      = asm.GetReader();

            AutoSave     = false;
            Version.Digit = 3;

            // These subscriptions cover the Settings object created with the base; OnLoaded moves
            // them when a loaded object replaces it.
            Value.News.PropertyChanged    += WhenNewsChanged;
            Value.Weather.PropertyChanged += WhenWeatherChanged;
            Value.Clock.PropertyChanged   += WhenClockChanged;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// ExecutablePath
        /// 
        /// <summary>
        /// アプリケーションの実行ファイルのパスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string ExecutablePath
        {
            get
            {
                var dir = Path.GetDirectoryName(_reader.Location);
                // Every view mode, Mini included, is shown by the browser executable.
                var file = "MilariaWidgetBrowser.exe";

                // Only the directory is taken from the reader, so the browser executable must sit
                // beside the assembly.
                return Path.Combine(dir, file);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ProxyPath
        /// 
        /// <summary>
        /// 実行ファイルのパスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string ProxyPath
        {
            get
            {
                // The path is computed once and cached in _proxy, so the registry lookup in
                // GetInstallDirectory happens only on first access, and later changes to the
                // install location are not seen by this instance.
                if (string.IsNullOrEmpty(_proxy))
                {
                    _proxy = Path.Combine(GetInstallDirectory(), "MilariaNewsProxy.exe");
                }
                return _proxy;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ClockPath
        /// 
        /// <summary>
        /// 時刻同期アプリケーションの実行ファイルのパスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string ClockPath
        {
            get
            {
                // Same directory as ExecutablePath; only the file name differs.
                var dir = Path.GetDirectoryName(_reader.Location);
                return Path.Combine(dir, "MilariaClockSync.exe");
            }
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnLoaded (overrided)
        /// 
        /// <summary>
        /// 設定の読み込み完了時に実行されるハンドラです。
        /// </summary>
        /// 
        /// <param name="e">イベント引数</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnLoaded(ValueChangedEventArgs<Settings> e)
        {
            // Detaching from the old objects keeps their later changes from being relayed as
            // changes of this folder.
            if (e.OldValue != null)
            {
                e.OldValue.News.PropertyChanged    -= WhenNewsChanged;
                e.OldValue.Weather.PropertyChanged -= WhenWeatherChanged;
                e.OldValue.Clock.PropertyChanged   -= WhenClockChanged;
            }
            if (e.NewValue != null)
            {
                // Normalization runs before the handlers are attached and before base.OnLoaded is
                // called.
                Normalize(e.NewValue);
                e.NewValue.News.PropertyChanged    += WhenNewsChanged;
                e.NewValue.Weather.PropertyChanged += WhenWeatherChanged;
                e.NewValue.Clock.PropertyChanged   += WhenClockChanged;
            }
            base.OnLoaded(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnSaved (overrided)
        /// 
        /// <summary>
        /// 設定の保存完了時に実行されるハンドラです。
        /// </summary>
        /// 
        /// <param name="e">イベント引数</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnSaved(KeyValueEventArgs<DataContract.Format, string> e)
        {
            if (Value != null)
            {
                // Enabled mirrors Value.Startup, so each save writes the entry either on or off;
                // the command is the proxy path passed through Quote.
                var startup = new Startup("MilariaNews")
                {
                    Command = ProxyPath.Quote(),
                    Enabled = Value.Startup
                };

                startup.Save();
            }

            base.OnSaved(e);
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// Normalize
        /// 
        /// <summary>
        /// 設定内容の値を正規化します。
        /// </summary>
        /// 
        /// <param name="value">Settings オブジェクト</param>
        /// 
        /* ----------------------------------------------------------------- */
        private void Normalize(Settings value)
        {
            if (!value.ContentType.IsContent()) value.ContentType = ContentType.Contents1;
            // Either dimension being zero or negative resets the whole rectangle. On a working
            // area of 1920 by 1040 this gives X 192, Y 104, Width 1344 and Height 728, a window of
            // 70% of the area offset by 10%.
            if (value.Width <= 0 || value.Height <= 0)
            {
                var screen  = Screen.FromPoint(new Point(0, 0)) ?? Screen.PrimaryScreen;
                value.X     = (int)(screen.WorkingArea.Width  * 0.1);
                value.Y     = (int)(screen.WorkingArea.Height * 0.1);
                // The int casts truncate, so a 1366-wide area gives a width of 956 from 956.2.
                value.Width = (int)(screen.WorkingArea.Width  * 0.7);
                value.Height = (int)(screen.WorkingArea.Height * 0.7);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// GetInstallDirectory
        /// 
        /// <summary>
        /// インストール先を表すフォルダパスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private string GetInstallDirectory()
        {
            // ProgramFiles follows the process bitness, so a 32-bit process on 64-bit Windows gets
            // the x86 Program Files folder.
            var pf = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            var result = Path.Combine(pf, "MilariaNews");

            try
            {
                // The install location is read from the machine-wide hive under Software\ and the
                // same Location as the user settings, and Program Files\MilariaNews is used when the
                // value is missing or empty.
                using (var lm = Registry.LocalMachine.OpenSubKey(@"Software\" + Location, false))
                {
                    // lm is null when the key is missing, and a non-string value turns into null
                    // through as, so both cases reach the fallback.
                    var kv = lm?.GetValue("InstallDirectory") as string;
                    return kv.HasValue() ? kv : result;
                }
            }
            catch (Exception err) { this.LogWarn(err); }
            // Reached after a registry exception, which is logged and otherwise ignored.
            return result;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenNewsChanged
        /// 
        /// <summary>
        /// News のプロパティが変更された時に実行されるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenNewsChanged(object sender, PropertyChangedEventArgs e) =>
            OnPropertyChanged(new PropertyChangedEventArgs("News"));

        /* ----------------------------------------------------------------- */
        ///
        /// WhenWeatherChanged
        /// 
        /// <summary>
        /// Weather のプロパティが変更された時に実行されるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenWeatherChanged(object sender, PropertyChangedEventArgs e) =>
            OnPropertyChanged(new PropertyChangedEventArgs("Weather"));

        /* ----------------------------------------------------------------- */
        ///
        /// WhenClockChanged
        /// 
        /// <summary>
        /// Clock のプロパティが変更された時に実行されるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenClockChanged(object sender, PropertyChangedEventArgs e) =>
            OnPropertyChanged(new PropertyChangedEventArgs("Clock"));

        #endregion

        #region Fields
        /// <summary>
        /// Set once in the constructor and used for every executable path that lives next to the
        /// assembly.
        /// </summary>
        private readonly AssemblyReader _reader;
        /// <summary>
        /// Cache for ProxyPath; null until the first read.
        /// </summary>
        private string _proxy;
        #endregion
    }
}
