using Milaria.Forms;
using System;

namespace Milaria.Services.Widgets.App.Browser
{
    using IView = ISettingsView;

    /* --------------------------------------------------------------------- */
    ///
    /// SettingsPresenter 
    ///  
    /// <summary> 
    /// Provides functionality for SettingsView.
    /// </summary> 
    ///
    /* --------------------------------------------------------------------- */
    public class SettingsPresenter : PresenterBase<IView, SettingsFolder, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingsPresenter
        ///
        /// <summary>
        /// Edits a copy of the settings; the shared settings are loaded again
        /// when the copy is applied.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsPresenter(IView view, SettingsFolder settings, IAggregator events) :
            base(view, new SettingsFolder(System.Reflection.Assembly.GetExecutingAssembly()), settings, events)
        {
            View.Product = "MilariaWidget";
            View.Version = $"Version {Settings.Version.ToString(true)}";
            View.Load  += WhenLoad;
            View.Apply += WhenApply;
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        /// 
        /// WhenLoad (event handler)
        /// 
        /// <summary>
        /// Invoked when the settings dialog is opened.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenLoad(object sender, EventArgs e)
        {
            // The file is read again each time the dialog opens, so the dialog shows what is
            // stored, not unsaved edits.
            Model.Load();
            View.Bind(Model.Value);
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// WhenApply (event handler)
        /// 
        /// <summary>
        /// Invoked when the settings data is applied.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenApply(object sender, EventArgs e)
        {
            Model.Save();
            // After saving, the shared settings are reloaded so the other presenters see the
            // applied values through their Loaded handlers.
            Settings.Load();
        }

        #endregion
    }
}
