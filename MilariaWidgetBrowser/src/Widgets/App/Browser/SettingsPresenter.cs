/* ------------------------------------------------------------------------- */
///
/// SettingsPresenter.cs
///
/* ------------------------------------------------------------------------- */
using System;
using Milaria;
using Milaria.Forms;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsPresenter
    ///
    /// <summary>
    /// 設定ダイアログ用のプレゼンタークラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SettingsPresenter : PresenterBase<ISettingsView, SettingsFolder, SettingsFolder>
    {
        /* ----------------------------------------------------------------- */
        ///
        /// SettingsPresenter
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="view">ビュー</param>
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsPresenter(ISettingsView view,
            SettingsFolder settings, IEventAggregator events) :
            base(view, new SettingsFolder(), settings, events)
        {
            // Product and version text are set once. The version line is "Version " followed by
            // Settings.Version.ToString(true).
            View.Product = "MilariaWidget";
            View.Version = string.Format("Version {0}", Settings.Version.ToString(true));

            // ViewFactory.ShowSettings disposes this presenter once the modal dialog closes.
            View.Load  += WhenLoad;
            View.Apply += WhenApply;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLoad
        ///
        /// <summary>
        /// 初期化時の処理を実行します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenLoad(object sender, EventArgs e)
        {
            // Model is a separate SettingsFolder, loaded fresh here. The dialog therefore edits
            // its own copy, and the shared settings see nothing until Apply.
            Model.Load();
            // The view is bound to the copy's values, not to the shared settings.
            View.Bind(Model.Value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenApply
        ///
        /// <summary>
        /// アプリケーション設定を適用する時の処理を実行します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenApply(object sender, EventArgs e)
        {
            // The copy is saved first and the shared settings reloaded second. This lets the
            // shared folder read the new values and raise Loaded, which MainPresenter answers with
            // a Sync command and WebMenuPresenter with a refresh. Reloading first would read the
            // old values.
            Model.Save();
            Settings.Load();
        }
    }
}
