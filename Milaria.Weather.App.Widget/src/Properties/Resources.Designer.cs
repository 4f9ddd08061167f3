using System.Globalization;
using System.Resources;

namespace Milaria.Weather.App.Widget.Properties
{
    /* --------------------------------------------------------------------- */
    ///
    /// Resources
    /// 
    /// <summary>
    /// Resources.resx の文字列を取得するためのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    internal static class Resources
    {
        internal static ResourceManager ResourceManager { get; } =
            new ResourceManager("Milaria.Weather.App.Widget.Properties.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string TitleInformation   => Get(nameof(TitleInformation));
        internal static string MessageMinimize    => Get(nameof(MessageMinimize));
        internal static string MessageNowcast     => Get(nameof(MessageNowcast));
        internal static string MessageNowcastArea => Get(nameof(MessageNowcastArea));
        internal static string MessageClockAhead  => Get(nameof(MessageClockAhead));
        internal static string MessageClockBehind => Get(nameof(MessageClockBehind));
        internal static string UnitSecond         => Get(nameof(UnitSecond));
        internal static string ClockTooMuch       => Get(nameof(ClockTooMuch));
        internal static string DisplaySketch      => Get(nameof(DisplaySketch));
        internal static string DisplayAqua        => Get(nameof(DisplayAqua));
        internal static string DisplayPictogram   => Get(nameof(DisplayPictogram));

        private static string Get(string name) => ResourceManager.GetString(name, Culture);
    }
}
