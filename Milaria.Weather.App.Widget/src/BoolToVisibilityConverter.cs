/*
 * WPF value converter between bool and Visibility: true shows an element and false collapses it.
 * Converting back treats only Visible as true. Both directions catch cast failures, so a null or
 * wrongly typed value yields Collapsed or false instead of an exception.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Milaria.Weather.App.Widget
{
    // === BoolToVisibilityConverter ===
    public class BoolToVisibilityConverter : IValueConverter
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Convert
        ///
        /// <summary>
        /// 値を変換します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public object Convert(object value, Type target, object parameter, CultureInfo culture)
        {
            try
            {
                // Unboxing a null or a non-bool throws, and the catch turns that into Collapsed.
                return ((bool)value) ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception) { return Visibility.Collapsed; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ConvertBack
        ///
        /// <summary>
        /// 値を変換します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public object ConvertBack(object value, Type target, object parameter, CultureInfo culture)
        {
            try
            {
                // Hidden and Collapsed both map back to false, and a value that is not a
                // Visibility also gives false.
                return ((Visibility)value == Visibility.Visible);
            }
            catch (Exception) { return false; }
        }
    }
}
