/*
 * Keeps the side menu's selection and the stored ContentType in step in both directions, using the
 * SettingsFolder as its model. It also creates the web-menu and clock presenters for the menu's
 * sub-views. On load it selects the saved type and only then subscribes to Selected. Later changes
 * to ContentType in the settings reselect the menu. A user selection is either cancelled, routed
 * to the Settings event, or stored as the new content type.
 */
using Milaria.FileSystem;
using Milaria.Forms;
using System;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// SideMenuPresenter
    ///
    /// <summary>
    /// Provides functionality for SideMenuView.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SideMenuPresenter : PresenterBase<IMenuView, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SideMenuPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the SideMenuPresenter class with
        /// the specified arguments.
        /// </summary>
        /// 
        /// <param name="view">View object.</param>
        /// <param name="settings">Settings information.</param>
        /// <param name="events">Event aggregator.</param>
        ///
        /* ----------------------------------------------------------------- */
        public SideMenuPresenter(IMenuView view, SettingsFolder settings, IAggregator events) :
            base(view, settings, events)
        {
            // Both child presenters are built from this view's parts and share the same settings
            // and aggregator. Neither is kept in a field.
            new WebMenuPresenter(View.WebView, settings, events);
            new ClockPresenter(Views.CreateClockView(View), settings, events);

            View.Aggregator = Aggregator;
            Aggregator.GetEvents()?.Load.Subscribe(WhenLoad);

            Model.PropertyChanged += (s, e) => WhenChanged(e.PropertyName);
        }

        #endregion

        #region Event handlers

        /* ----------------------------------------------------------------- */
        ///
        /// WhenLoad
        ///
        /// <summary>
        /// Invoked when the form is loaded.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenLoad() => Sync(() =>
        {
            // The saved type is selected before Selected is subscribed, so this initial selection
            // is not handled by WhenSelected as a user choice.
            View.Select(Model.Value.ContentType);
            View.Selected += WhenSelected;
        });

        /* ----------------------------------------------------------------- */
        ///
        /// WhenChanged
        ///
        /// <summary>
        /// Invoked when some properties are changed.
        /// </summary>
        ///
        /// <param name="name">Property name.</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenChanged(string name)
        {
            switch (name)
            {
                case nameof(Model.Value.ContentType):
                    // Only ContentType changes reselect the menu; every other property name falls
                    // through to the default case and is ignored.
                    Sync(() => View.Select(Model.Value.ContentType));
                    break;
                default:
                    break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenSelected
        ///
        /// <summary>
        /// Invoked when the content type is selected.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenSelected(object s, ValueCancelEventArgs<ContentType> e)
        {
            // The switch tests GetContent() of the value, while the default case stores e.Value
            // unmodified, so any extra flags in e.Value are kept in the settings.
            var type = e.Value.GetContent();
            switch (type)
            {
                case ContentType.None:
                case ContentType.UpdateInformation:
                case ContentType.Other:
                case ContentType.Online:
                case ContentType.Logo:
                case ContentType.Exit:
                    // Cancelling rejects the selection for these types, and the stored content
                    // type stays as it was.
                    e.Cancel = true;
                    break;
                case ContentType.Settings:
                    // Settings is cancelled as a selection and instead published as an event,
                    // which MainPresenter answers by showing the settings view.
                    e.Cancel = true;
                    Aggregator.GetEvents()?.Settings.Publish();
                    break;
                default:
                    // Storing the value changes the shared settings that other presenters watch
                    // for ContentType. Cancel is set to false so the menu accepts the selection.
                    Model.Value.ContentType = e.Value;
                    e.Cancel = false;
                    break;
            }
        }

        #endregion
    }
}
