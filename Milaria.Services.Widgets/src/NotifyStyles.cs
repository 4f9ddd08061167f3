/*
 * Supplies the look of toast notification windows: a generic Default style plus News, Weather and
 * Clock styles that differ only in logo image and copy Default's three colors. Get chooses among
 * them by comparing the window title with the localized title resources. Each style is one shared
 * static instance, so changing a property of a returned style affects every later notification
 * using it. The styles are created in declaration order and the others read Default's colors, so
 * Default has to stay declared above them or it would still be null when they are built.
 */
using System.Drawing;
using Milaria.Forms;
using Milaria.Services.Widgets.Properties;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// NotifyStyles
    ///
    /// <summary>
    /// 通知ウィンドウのスタイルを定義したクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class NotifyStyles
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Get
        /// 
        /// <summary>
        /// タイトルを元に、適切なスタイルを選択して返します。
        /// </summary>
        /// 
        /// <param name="title">通知ウィンドウのタイトル</param>
        /// 
        /// <returns>通知ウィンドウのスタイル</returns>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Get(string title)
        {
            // The comparison is an exact, case-sensitive string equality checked in the order
            // news, weather, clock, so a title must equal the resource text exactly, whitespace
            // included. A title matching none of them, including null, falls back to Default.
            if (title == Resources.TitleNews) return News;
            else if (title == Resources.TitleWeather) return Weather;
            else if (title == Resources.TitleClock) return Clock;
            else return Default;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Default
        ///
        /// <summary>
        /// 汎用スタイルを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Default { get; } = new NotifyStyle
        {
            Image            = Resources.LogoDefault,
            ImageColor       = Color.FromArgb(242, 242, 242),
            TitleColor       = Color.DimGray,
            DescriptionColor = Color.Black
        };

        /* ----------------------------------------------------------------- */
        ///
        /// News
        ///
        /// <summary>
        /// ニュースを表すスタイルを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle News { get; } = new NotifyStyle
        {
            Image            = Resources.LogoNews,
            ImageColor       = Default.ImageColor,
            TitleColor       = Default.TitleColor,
            DescriptionColor = Default.DescriptionColor
        };

        /* ----------------------------------------------------------------- */
        ///
        /// Weather
        ///
        /// <summary>
        /// 天気予報を表すスタイルを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Weather { get; } = new NotifyStyle
        {
            Image            = Resources.LogoWeather,
            ImageColor       = Default.ImageColor,
            TitleColor       = Default.TitleColor,
            DescriptionColor = Default.DescriptionColor
        };

        /* ----------------------------------------------------------------- */
        ///
        /// Clock
        ///
        /// <summary>
        /// 時報を表すスタイルを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Clock { get; } = new NotifyStyle
        {
            Image            = Resources.LogoClockAlert,
            ImageColor       = Default.ImageColor,
            TitleColor       = Default.TitleColor,
            DescriptionColor = Default.DescriptionColor
        };
    }
}
