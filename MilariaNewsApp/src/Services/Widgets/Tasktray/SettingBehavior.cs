using System.Windows.Forms;
using Milaria.Forms.Behaviors;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingBehavior
    ///
    /// <summary>
    /// Shows the view to change the settings.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SettingBehavior : ShowBehavior<SettingWindow,SettingPresenter>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingBehavior
        ///
        /// <summary>
        /// Initializes a new instance of the SettingBehavior class with the
        /// specified arguments.
        /// </summary>
        /// 
        /// <param name="vm">View model.</param>
        ///
        /* ----------------------------------------------------------------- */
        public SettingBehavior(Milaria.IBindable vm) : base(vm) { }

        #endregion
    }
}
