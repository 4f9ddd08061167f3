/*
 * Exposes the skin choice and the always-on-top flag to a context menu. It reads and writes the
 * shared SettingsFolder value directly and keeps no local copy. The three skin flags act like
 * radio items over one stored string. The constructor subscribes to the settings' PropertyChanged,
 * so changes from any source, including the settings window, are re-announced under this view
 * model's property names.
 */
using GalaSoft.MvvmLight.Command;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// ContextMenuViewModel
    /// 
    /// <summary>
    /// コンテキストメニューの ViewModel です。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ContextMenuViewModel : BasicViewModel
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ContextMenuViewModel
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /// <param name="settings">ユーザ設定</param>
        /* ----------------------------------------------------------------- */
        public ContextMenuViewModel(SettingsFolder settings) : base(settings)
        {
            // The handler stays attached for the life of the settings object, which keeps this
            // view model reachable from it.
            Settings.PropertyChanged += Settings_PropertyChanged;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// IsAqua
        /// 
        /// <summary>
        /// アクアパターンが有効かどうかを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool IsAqua
        {
            // Exact string comparison with the skin's Name. A stored value of "aqua" makes IsAqua
            // true and the other two flags false.
            get { return Settings.Value.Skin == Skin.Aqua.Name; }
            // Setting false does nothing, so unchecking the active item leaves the skin unchanged.
            // Only picking another skin changes it.
            set { if (value) Settings.Value.Skin = Skin.Aqua.Name; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// IsSketch
        /// 
        /// <summary>
        /// 線画パターンが有効かどうかを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool IsSketch
        {
            get { return Settings.Value.Skin == Skin.Sketch.Name; }
            // Follows the same one-way rule as IsAqua: only true writes the setting.
            set { if (value) Settings.Value.Skin = Skin.Sketch.Name; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// IsPictogram
        /// 
        /// <summary>
        /// ピクトグラムパターンが有効かどうかを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool IsPictogram
        {
            get { return Settings.Value.Skin == Skin.Pictogram.Name; }
            // Follows the same one-way rule as IsAqua: only true writes the setting.
            set { if (value) Settings.Value.Skin = Skin.Pictogram.Name; }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// TopMost
        /// 
        /// <summary>
        /// 常に前面に表示するかどうかを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public bool TopMost
        {
            get { return Settings.Value.TopMost; }
            // Writes straight into the settings. The change notification comes back through
            // Settings_PropertyChanged, not from this setter.
            set { Settings.Value.TopMost = value; }
        }

        #endregion

        #region Misc

        /* ----------------------------------------------------------------- */
        ///
        /// Settings_PropertyChanged
        /// 
        /// <summary>
        /// Settings のプロパティ変更時に実行されるハンドラです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relies on the settings raising PropertyChanged with the setting's property name.
            // Names other than TopMost and Skin are ignored.
            switch (e.PropertyName)
            {
                case "TopMost": RaisePropertyChanged("TopMost"); break;
                // One skin change flips two flags at once (the old one off, the new one on), so
                // all three flags are re-announced.
                case "Skin":
                    RaisePropertyChanged("IsAqua");
                    RaisePropertyChanged("IsSketch");
                    RaisePropertyChanged("IsPictogram");
                    break;
                default: break;
            }
        }

        #endregion
    }
}
