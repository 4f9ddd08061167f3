/* ------------------------------------------------------------------------- */
///
/// ViewFactory.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Diagnostics;
using Milaria.Forms;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ViewFactory
    ///
    /// <summary>
    /// ビュー用のオブジェクトを生成する工場クラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ViewFactory
    {
        /* ----------------------------------------------------------------- */
        ///
        /// CreateMainView
        ///
        /// <summary>
        /// メインビューのオブジェクトを生成します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IMainView CreateMainView() => new MainForm();

        /* ----------------------------------------------------------------- */
        ///
        /// CreateMenuView
        ///
        /// <summary>
        /// メニュービューのオブジェクトを生成します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IMenuView CreateMenuView(IMainView hint)
        {
            // When the main view is the concrete MainForm, its embedded menu is returned so the
            // presenter drives the control already on screen. Any other IMainView gets a new
            // SideMenu.
            var form = hint as MainForm;
            if (form == null) return new SideMenu();
            return form.MenuView;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateWebView
        ///
        /// <summary>
        /// Web ビューのオブジェクトを生成します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public virtual IWebView CreateWebView(IMainView hint)
        {
            // Same rule as the menu: MainForm's own web view is reused, and other views get a new
            // WebControl.
            var form = hint as MainForm;
            if (form == null) return new WebControl();
            return form.WebView;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateClockView
        ///
        /// <summary>
        /// Clock ビューのオブジェクトを生成します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public virtual Milaria.Clock.Forms.IClockView CreateClockView(IMenuView hint)
        {
            // The clock view is the one embedded in SideMenu when available, otherwise a new
            // ClockPanel.
            var menu = hint as SideMenu;
            if (menu == null) return new ClockPanel();
            return menu.ClockView;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ShowSettings
        ///
        /// <summary>
        /// 設定画面を表示します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public virtual void ShowSettings(SettingsFolder settings, IEventAggregator events)
        {
            // The presenter is disposed when the modal dialog closes, which detaches it from the
            // shared settings and events, and the dialog after it.
            using (var dialog = new SettingsForm())
            using (var presenter = new SettingsPresenter(dialog, settings, events))
            {
                // ShowDialog blocks until the dialog closes, so the using blocks end only after
                // the user has finished.
                dialog.ShowDialog();
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ShowWebBrowser
        ///
        /// <summary>
        /// 既定のブラウザで指定した URI を開きます。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public virtual void ShowWebBrowser(Uri uri)
        {
            // Null and relative URIs are ignored without any message.
            if (uri == null || !uri.IsAbsoluteUri) return;
            // Only http and https are passed on. For example, a mailto or file URI returns here
            // without being opened.
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return;
            // The absolute form of the URI is handed to Process.Start to open.
            Process.Start(uri.AbsoluteUri);
        }
    }
}
