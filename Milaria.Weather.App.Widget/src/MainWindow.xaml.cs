using System.Windows;
using System.Windows.Input;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// MainWindow
    /// 
    /// <summary>
    /// 天気予報を表示するウィジェットです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public partial class MainWindow : Window
    {
        /* ----------------------------------------------------------------- */
        ///
        /// MainWindow
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public MainWindow() => InitializeComponent();

        /* ----------------------------------------------------------------- */
        ///
        /// Window_MouseLeftButtonDown
        /// 
        /// <summary>
        /// ウィジェットを移動します。位置は Settings.Value.X/Y に書かれます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMove();
    }
}
