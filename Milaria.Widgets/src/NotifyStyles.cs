/*
 * Supplies shared notification styles, each pairing a logo image with image, title and description
 * colors, and picks one by notification title. News, Weather and Clock copy Default's image and
 * title colors. Weather and Clock draw the description in a dark red (192, 0, 0). Static
 * initializers run in declaration order, so Default must stay declared before the styles that copy
 * its colors. Each style is created once and shared, so a change to one instance is seen by every
 * caller.
 */
using Milaria.Forms;
using Milaria.Widgets.Properties;

namespace Milaria.Widgets
{
    /* ----------------------------------------------------------------- */
    ///
    /// NotifyStyles
    ///
    /// <summary>
    /// NotifyStyle の情報を保持するための static クラスです。
    /// </summary>
    ///
    /* ----------------------------------------------------------------- */
    public static class NotifyStyles
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Default
        ///
        /// <summary>
        /// デフォルトのスタイル情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Default { get; } = new NotifyStyle
        {
            Image           = Resources.LogoDefault,
            ImageColor      = System.Drawing.Color.FromArgb(0xF2, 0xF2, 0xF2),
            TitleColor      = System.Drawing.Color.DimGray,
            DescriptionColor = System.Drawing.Color.Black,
        };

        /* ----------------------------------------------------------------- */
        ///
        /// News
        ///
        /// <summary>
        /// ニュース通知用のスタイル情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle News { get; } = new NotifyStyle
        {
            Image           = Resources.LogoNews,
            ImageColor      = Default.ImageColor,
            TitleColor      = Default.TitleColor,
            DescriptionColor = Default.DescriptionColor,
        };

        /* ----------------------------------------------------------------- */
        ///
        /// Weather
        ///
        /// <summary>
        /// 天気予報通知用のスタイル情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Weather { get; } = new NotifyStyle
        {
            Image           = Resources.LogoWeather,
            ImageColor      = Default.ImageColor,
            TitleColor      = Default.TitleColor,
            DescriptionColor = System.Drawing.Color.FromArgb(0xC0, 0x00, 0x00),
        };

        /* ----------------------------------------------------------------- */
        ///
        /// Clock
        ///
        /// <summary>
        /// 時計通知用のスタイル情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Clock { get; } = new NotifyStyle
        {
            Image           = Resources.LogoClockAlert,
            ImageColor      = Default.ImageColor,
            TitleColor      = Default.TitleColor,
            DescriptionColor = System.Drawing.Color.FromArgb(0xC0, 0x00, 0x00),
        };

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Get
        ///
        /// <summary>
        /// タイトルに対応するスタイル情報を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static NotifyStyle Get(string title)
        {
            // The title is compared with the resource strings by ordinal equality. A null or
            // unmatched title falls back to Default.
            if (title == Resources.TitleNews) return News;
            else if (title == Resources.TitleWeather) return Weather;
            else if (title == Resources.TitleClock) return Clock;
            else return Default;
        }
        #endregion
    }
}
