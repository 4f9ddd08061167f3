using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using Milaria.Log;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// NoticeWindow
    /// 
    /// <summary>
    /// NowcastMessage および ClockMessage の内容を、吹き出しの中心
    /// (X, Y) に表示するウィンドウです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public partial class NoticeWindow : Window
    {
        /* ----------------------------------------------------------------- */
        ///
        /// NoticeWindow
        /// 
        /// <summary>
        /// 表示する内容とリンク、吹き出しの中心を指定してインスタンスを
        /// 初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public NoticeWindow(string text, string url, int x, int y)
        {
            InitializeComponent();
            MessageText.Text = text;
            LinkText.Text    = url;
            Link.NavigateUri = new Uri(url);
            // Centred on (x, y), but kept inside the working area: automatic notices give its
            // bottom-right corner.
            Loaded += (s, e) =>
            {
                Left = Math.Min(x - ActualWidth / 2, SystemParameters.WorkArea.Right - ActualWidth);
                Top  = Math.Min(y - ActualHeight / 2, SystemParameters.WorkArea.Bottom - ActualHeight);
            };
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Show
        /// 
        /// <summary>
        /// ナウキャストを表示します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static void Show(NowcastMessage m) =>
            new NoticeWindow($"{Properties.Resources.MessageNowcast} ({m.Value.Rain} mm)", m.Value.Url, m.X, m.Y).Show();

        /* ----------------------------------------------------------------- */
        ///
        /// Show
        /// 
        /// <summary>
        /// 時刻のずれを表示します。ボタンで時刻補助プログラムに NTP
        /// サーバを渡して起動します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static void Show(ClockMessage m)
        {
            var text = $"{m.Offset.TotalSeconds:F1} {Properties.Resources.UnitSecond} ({m.Server})";
            var dest = new NoticeWindow(text, m.Url, m.X, m.Y);
            dest.AdjustButton.Visibility = Visibility.Visible;
            dest.AdjustButton.Click += (s, e) => dest.LogWarn(() => Process.Start(m.Path, m.Server));
            dest.Show();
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
            // As in VersionWindow, Handled is set even on failure, so a launch error is only
            // logged.
            try
            {
                Process.Start(e.Uri.AbsoluteUri);
            }
            catch (Exception err) { this.LogError(err.Message, err); }
            finally { e.Handled = true; }
        }
    }
}
