/*
 * Shows a settings dialog. The controls bind through SettingBindingSource to SettingPresenter
 * properties. OnBind points that source at a live presenter and wires the OK and Cancel buttons to
 * the presenter.
 */
using System.Windows.Forms;
using Milaria.Forms.Behaviors;
using Milaria.Forms.Binding;

namespace Milaria.Services.Widgets.Tasktray
{
    /* ------------------------------------------------------------------------- */
    /// <summary>
    /// SettingWindow
    /// </summary>
    ///
    /// <remarks>
    /// ウィンドウの実装では、Presenter へバインド後に処理を実装する場合は、
    /// OnBind をオーバーライドしてください。
    /// </remarks>
    ///
    /* ------------------------------------------------------------------------- */
    public partial class SettingWindow : Milaria.Forms.Window
    {
        #region Constructors

        /* --------------------------------------------------------------------- */
        /// <summary>
        /// SettingWindow
        /// </summary>
        ///
        /// <summary>
        /// 既定の引数情報を使用して、インスタンスを生成します。
        /// </summary>
        ///
        /* --------------------------------------------------------------------- */
        public SettingWindow()
        {
            InitializeComponent();

            // These two calls depend on InitializeComponent having created the combo boxes. Their
            // SelectedValue is already bound to the View and NoticeLocation properties.
            ViewComboBox.Bind(ViewResource.Views);
            NoticeLocationComboBox.Bind(ViewResource.NoticeLocations);
        }

        #endregion

        #region Override methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// OnBind
        /// 
        /// <summary>
        /// 対応する Presenter クラスのインスタンスへバインドを通知します。
        /// </summary>
        /// 
        /// <param name="src">バインド予定のインスタンス</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnBind(Milaria.IBindable src)
        {
            base.OnBind(src);

            var presenter = src as SettingPresenter;
            // Any other IBindable gets only the base handling. Its controls stay unbound and the
            // buttons do nothing beyond the form's default Cancel result.
            if (presenter == null) return;

            // Replaces the design-time type with the instance. Each checkbox then writes to the
            // presenter as soon as its state changes (OnPropertyChanged).
            SettingBindingSource.DataSource = presenter;

            // The OK button calls presenter.Apply, and the Cancel button calls presenter.Close.
            Behaviors.Add(new ClickEventBehavior(ApplyButton, presenter.Apply));
            Behaviors.Add(new ClickEventBehavior(ExitButton, presenter.Close));
            Behaviors.Add(new CloseBehavior(this, presenter));
            Behaviors.Add(new DialogBehavior(presenter));
        }

        #endregion
    }
}
