using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using Milaria.Collections.Extensions;
using Milaria.Observable.Extensions;
using Milaria.Services.Widgets.Ipc;

namespace Milaria.Services.Widgets.Browser
{
    /* ---------------------------------------------------------------------- */
    ///
    /// MainPresenter
    ///
    /// <summary>
    /// Handles the logic for the main system.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class MainPresenter : PresentableBase<MainFacade>
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the MainPresenter class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="src">Application settings.</param>
        /// <param name="ipc">Message subscriber.</param>
        /// <param name="args">Application arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        public MainPresenter(BrowserFolder src,
            Messenger ipc, IEnumerable<string> args
        ) : this(src, ipc, args, SynchronizationContext.Current) { }

        /* ------------------------------------------------------------------ */
        ///
        /// MainPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the MainPresenter class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="src">Application settings.</param>
        /// <param name="ipc">Message subscriber.</param>
        /// <param name="args">Application arguments.</param>
        /// <param name="context">Thread context.</param>
        ///
        /* ------------------------------------------------------------------ */
        public MainPresenter(BrowserFolder src,
            Messenger ipc, IEnumerable<string> args,
            SynchronizationContext context
        ) : base(new MainFacade(src, args), new Aggregator(), context)
        {
            // MainBindingSource is bound to this presenter, not to the facade, so facade
            // notifications such as MenuOnly have to reach the view through the presenter.
            Assets.Add(Facade.Forward(this));

            // Each message carries the arguments of a later launch, published by Program when it
            // is not the server.
            Assets.Add(ipc.Subscribe(e =>
            {
                // The window is activated first, then Navigate updates Content. If the new
                // arguments hold no http address, the current Content is posted again.
                Post(new ActivateMessage());
                Navigate(e);
            }));
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Menu
        ///
        /// <summary>
        /// Gets the URI of the main menu.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Uri Menu => Facade.Menu;

        /* ------------------------------------------------------------------ */
        ///
        /// MenuOnly
        ///
        /// <summary>
        /// Gets a value indicating whether the menu only is displayed.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public bool MenuOnly => Facade.MenuOnly;

        /* ------------------------------------------------------------------ */
        ///
        /// Location
        ///
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Point Location
        {
            get => Facade.Location;
            set => Facade.Location = value;
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Size
        ///
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Size Size
        {
            get => Facade.Size;
            set => Facade.Size = value;
        }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Navigate
        ///
        /// <summary>
        /// Navigates to the specified URI.
        /// </summary>
        ///
        /// <param name="src">Message containing navigate command.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Navigate(IEnumerable<string> src)
        {
            // Update runs before Navigate so the posted address is the one from src whenever src
            // has one.
            Facade.Update(src);
            Navigate();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Navigate
        ///
        /// <summary>
        /// Navigates to the specified URI.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public void Navigate()
        {
            // Content is null only when the app started in menu-only mode without an address. The
            // posted Uri reaches MainWindow.Navigate through its Subscribe<Uri>.
            if (Facade.Content != null) Post(Facade.Content);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates current information with the specified arguments.
        /// </summary>
        ///
        /// <param name="location">Form location.</param>
        /// <param name="size">Form size.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Update(Point location, Size size)
        {
            // Each setter writes the settings and raises notifications; setting Size also
            // refreshes MenuOnly, which may collapse or expand the content panel.
            Location = location;
            Size = size;
        }

        #endregion
    }
}
