/*
 * Code-behind of the version dialog. It wires the exit button to close the window and opens
 * navigated hyperlinks in the default browser instead of inside the window.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Milaria;
using Milaria.Log;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// VersionWindow
    /// 
    /// <summary>
    /// バージョン情報を表示するためのウィンドウです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public partial class VersionWindow : Window
    {
        /* ----------------------------------------------------------------- */
        ///
        /// VersionWindow
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public VersionWindow()
        {
            InitializeComponent();
            // The button only closes the window and sets no result.
            ExitButton.Click += (s, e) => Close();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OpenUri
        /// 
        /// <summary>
        /// 指定した URI を既定のブラウザで開きます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void OpenUri(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Passing the absolute URI to Process.Start lets the shell open it with the
                // default handler. Failures are logged, and Handled is set in the finally block
                // even then, so the hyperlink never navigates the window itself.
                Process.Start(e.Uri.AbsoluteUri);
            }
            catch (Exception err) { this.LogError(err.Message, err); }
            finally { e.Handled = true; }
        }
    }
}
