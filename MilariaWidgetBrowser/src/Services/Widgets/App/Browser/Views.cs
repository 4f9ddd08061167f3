/*
 * A static entry point through which callers create and show views; each method forwards to one
 * ViewFactory held in a static field. Configure swaps that factory, and any subclass passed in has
 * its overrides of the virtual methods take effect. If the factory is set to null, every Create
 * method returns null and every Show method does nothing. The hint parameters imply an order of
 * calls. With the default factory, CreateMenuView and CreateWebView return the controls already
 * inside a MainForm passed as the hint, and CreateClockView returns the clock inside a SideMenu
 * hint, so the main view is created first and the menu view before the clock view. Any other hint
 * yields a new, separate control.
 */
using System;
using Milaria.Forms;
using Milaria.Services.Clock.Forms;

namespace Milaria.Services.Widgets.App.Browser
{
    /// <summary>
    /// ビューへの参照を集約したクラスです。
    /// </summary>
    ///
    /// <remarks>
    /// ビューを作成する際とビューを表示する際には、Presenter クラスから
    /// このクラスを経由して ViewFactory を使用します。これによって、特定のビュー
    /// 毎に処理を分ける場合の複雑さを緩和することが可能になります。
    /// </remarks>
    ///
    /* --------------------------------------------------------------------- */
    public static class Views
    {
        /* --------------------------------------------------------------------- */
        /// <summary>
        /// ViewFactory オブジェクトを設定します。
        /// </summary>
        ///
        /// <param name="factory">ViewFactory オブジェクト</param>
        ///
        /* --------------------------------------------------------------------- */
        public static void Configure(ViewFactory factory) => _factory = factory;

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// メインビューを生成します。
        /// </summary>
        ///
        /// <returns>IMainView オブジェクト</returns>
        ///
        /* --------------------------------------------------------------------- */
        public static IMainView CreateMainView() => _factory?.CreateMainView();

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// メニュービューを生成します。
        /// </summary>
        ///
        /// <param name="hint">生成時のヒント</param>
        ///
        /// <returns>IMenuView オブジェクト</returns>
        ///
        /* --------------------------------------------------------------------- */
        public static IMenuView CreateMenuView(IMainView hint) => _factory?.CreateMenuView(hint);

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// Web 表示用のフォームを生成します。
        /// </summary>
        ///
        /// <param name="hint">生成時のヒント</param>
        ///
        /// <returns>IWebControl オブジェクト</returns>
        ///
        /* --------------------------------------------------------------------- */
        public static IWebControl CreateWebView(IMainView hint) => _factory?.CreateWebView(hint);

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// 時刻表示用のフォームを生成します。
        /// </summary>
        ///
        /// <param name="hint">生成時のヒント</param>
        ///
        /// <returns>IClockControl オブジェクト</returns>
        ///
        /* --------------------------------------------------------------------- */
        public static IClockControl CreateClockView(IMenuView hint) => _factory?.CreateClockView(hint);

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// 設定を表示します。
        /// </summary>
        ///
        /// <param name="settings">設定</param>
        /// <param name="events">イベント集約オブジェクト</param>
        ///
        /* --------------------------------------------------------------------- */
        public static void ShowSettings(SettingsFolder settings, IAggregator events) =>
            _factory?.ShowSettingsView(settings, events);

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// Web 関連のアプリケーションを起動します。
        /// </summary>
        ///
        /// <param name="uri">URI</param>
        ///
        /* --------------------------------------------------------------------- */
        public static void ShowWebView(Uri uri) => _factory?.ShowWebView(uri);

        #region Fields
        /// <summary>
        /// Starts as the default ViewFactory, so Views works without calling Configure. Because the
        /// field is static, one factory serves every caller in the process until Configure replaces
        /// it.
        /// </summary>
        private static ViewFactory _factory = new ViewFactory();
        #endregion
    }
}
