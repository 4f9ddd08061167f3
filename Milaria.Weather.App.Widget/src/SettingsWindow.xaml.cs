using System.Windows;
using System.Windows.Controls;

using Milaria.Log;
using Milaria.Mixin.Logging;
using Milaria.Xui;

namespace Milaria.Weather.App.Widget
{
    // =========================================================================
    /// <summary>
    /// Represents the setting window.
    /// </summary>
    /// 
    /// <remarks>
    /// このクラスは、XAML で完全な MVVM を実装すると複雑になる
    /// 処理を分離するために定義されています。主な処理"だけ"しかしないで
    /// ください。
    /// </remarks>
    // =========================================================================
    public partial class SettingsWindow : Window
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsWindow
        /// 
        /// <summary>
        /// Initializes a new instance of the SettingsWindow class.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsWindow() => InitializeComponent();

        #endregion
    }
}
