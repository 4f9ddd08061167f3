/* ------------------------------------------------------------------------- */
///
/// MainPresenter.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Drawing;
using Milaria.Processes;
using Milaria.Forms;
using Milaria.Log;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// MainPresenter
    ///
    /// <summary>
    /// MainForm 用のプレゼンタークラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class MainPresenter : PresenterBase<IMainView, IMessenger<string[]>, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="view">ビュー</param>
        /// <param name="model">メッセンジャー</param>
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public MainPresenter(IMainView view, IMessenger<string[]> model,
            SettingsFolder settings, EventAggregator events) :
            base(view, model, settings, events)
        {
            #region Settings load

            // Settings are loaded before AutoSave is enabled and before the Saved and Loaded
            // handlers are attached, so this first load does not trigger WhenChanged.
            Settings.Load();
            // With AutoSave on, saves happen without an explicit call. Each save reaches
            // WhenChanged through Saved, and with it a Sync command.
            Settings.AutoSave = true;
            Settings.Saved   += WhenChanged;
            Settings.Loaded  += WhenChanged;

            #endregion

            #region View settings

            // The main view and its caption share this aggregator, so their events reach the
            // subscribers registered below and in the child presenters.
            View.EventAggregator = View.Caption.EventAggregator = EventAggregator;
            // Move and resize are saved only for a visible window in the normal state; see
            // WhenMove and WhenResize.
            View.Move   += (s, e) => WhenMove();
            View.Resize += (s, e) => WhenResize();
            // Data received by the view and messages from the messenger go through the same
            // WhenReceived path, which turns them into a Command.
            View.Received += (s, e) => WhenReceived(e.Value);

            #endregion

            #region Model settings

            // Each message arrives as an argument array and is executed like a command line.
            Model.Subscribe(WhenReceived);

            #endregion

            #region Presenter settings

            // Null-conditional access skips these subscriptions when GetEvents returns null.
            EventAggregator.GetEvents()?.Load.Subscribe(WhenLoad);
            EventAggregator.GetEvents()?.ViewMode.Subscribe(WhenCompact);
            EventAggregator.GetEvents()?.Settings.Subscribe(WhenSettings);
            EventAggregator.GetEvents()?.Logo.Subscribe(WhenLogo);

            // The menu and web presenters are created here and not stored. They act only through
            // the handlers they register on the views, the settings and the aggregator.
            new SideMenuPresenter(Views.CreateMenuView(View), settings, events);
            new WebPresenter(Views.CreateWebView(View), settings, events);

            #endregion
        }

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLoad
        ///
        /// <summary>
        /// ロード時の処理を実行します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenLoad()
        {
            // Restores the saved position and size when the Load event fires, after the settings
            // were read in the constructor.
            View.Location = Settings.Value.Location;
            View.Size     = Settings.Value.Size;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenMove
        ///
        /// <summary>
        /// ビューがユーザの操作で移動された時の処理です。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenMove()
        {
            // Position is saved only for a visible window in the normal state. For example, a
            // minimized window's location never overwrites the saved one.
            if (!View.Visible || View.WindowState != System.Windows.Forms.FormWindowState.Normal) return;
            Settings.Value.Location = View.Location;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenResize
        ///
        /// <summary>
        /// ビューの大きさがユーザの操作で変更された時の処理です。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenResize()
        {
            // ViewMode is recorded on every resize, before the visibility check. Size, like
            // Location, is saved only in the normal state.
            Settings.Value.ViewMode = View.ViewMode;

            if (!View.Visible || View.WindowState != System.Windows.Forms.FormWindowState.Normal) return;
            Settings.Value.Size = View.Size;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenReceived
        ///
        /// <summary>
        /// データを受信した際の処理です。
        /// </summary>
        ///
        /// <param name="args">コマンドライン引数</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenReceived(string[] args) =>
            new Command(args).Execute(Settings, EventAggregator);

        /* ----------------------------------------------------------------- */
        ///
        /// WhenChanged
        ///
        /// <summary>
        /// 設定が変更された際の処理です。
        /// </summary>
        ///
        /// <remarks>
        /// AutoSave オプションが有効たっているため、Extended プロパティの
        /// 設定が変更された時にも呼ばれます。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        private void WhenChanged(object sender, EventArgs e) =>
            Send(new string[] { CommandType.Sync.ToString() });

        /* ----------------------------------------------------------------- */
        ///
        /// WhenCompact
        ///
        /// <summary>
        /// ViewMode.Compact 時の処理を実行します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenCompact()
        {
            // AutoSave is turned off and the Saved handler removed first, so the explicit Save
            // below does not also send a Sync command. The Loaded handler stays attached.
            Settings.AutoSave  = false;
            Settings.Saved    -= WhenChanged;
            // Compact mode is stored before saving so that the value is written out.
            Settings.Value.ViewMode = ViewMode.Compact;
            Settings.Save();

            // A Start command goes out through the messenger before the window closes.
            Send(new string[] { CommandType.Start.ToString() });
            // The view is closed on the UI thread with ExitCode.Done and the size and count values
            // given here.
            Sync(() => View.Close(ExitCode.Done, new Size(300, 75), 4));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenSettings
        ///
        /// <summary>
        /// Settings コンテンツに移行する時の処理を実行します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenSettings() => Views.ShowSettings(Settings, EventAggregator);

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLogo
        ///
        /// <summary>
        /// Logo コンテンツに移行する時の処理を実行します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenLogo() =>
            EventAggregator.GetEvents()?.Browse.Publish(
                Conversions.Contents.ToUri(ContentType.Logo)
            );

        /* ----------------------------------------------------------------- */
        ///
        /// Send
        ///
        /// <summary>
        /// コマンドを送信します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void Send(string[] message)
        {
            // A publishing failure is logged so it does not break the settings or view handler
            // that called Send.
            try { Model.Publish(message); }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        }

        #endregion
    }
}
