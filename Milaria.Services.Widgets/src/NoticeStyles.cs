using System.Drawing;
using Milaria.Services.Widgets.Properties;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// NoticeStyles
    /// 
    /// <summary>
    /// 通知用のスタイルを定義するクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    internal static class NoticeStyles
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Default
        /// 
        /// <summary>
        /// 標準スタイルを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Milaria.NoticeStyle Default { get; } = new Milaria.NoticeStyle
        {
            Title = new Milaria.NoticeTextStyle { Color = Color.DimGray },
            Text = new Milaria.NoticeTextStyle { Color = Color.Black },
            Image = new Milaria.NoticeImageStyle
            {
                Color = Color.FromArgb(242, 242, 242),
                Value = Milaria.Services.Widgets.Properties.Resources.LogoDefault
            }
        };

        /* ----------------------------------------------------------------- */
        ///
        /// News
        /// 
        /// <summary>
        /// ニュース用のスタイルを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Milaria.NoticeStyle News { get; } = new Milaria.NoticeStyle
        {
            Title = Default.Title,
            Text = Default.Text,
            Image = new Milaria.NoticeImageStyle
            {
                Color = Default.Image.Color,
                Value = Milaria.Services.Widgets.Properties.Resources.LogoNews
            }
        };
        /* ----------------------------------------------------------------- */
        ///
        /// HotNews
        /// 
        /// <summary>
        /// ホットニュース用のスタイルを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Milaria.NoticeStyle HotNews { get; } = new Milaria.NoticeStyle
        {
            Title = Default.Title,
            Text = Default.Text,
            Image = new Milaria.NoticeImageStyle
            {
                Color = Default.Image.Color,
                Value = Milaria.Services.Widgets.Properties.Resources.LogoHotNews
            }
        };
    }
}
