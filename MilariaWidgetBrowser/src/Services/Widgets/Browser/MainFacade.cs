using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Milaria.Services.Widgets.Mixin.Uri;
using Milaria.Web.Extensions;
using Milaria.Web;

namespace Milaria.Services.Widgets.Browser
{
    /* ---------------------------------------------------------------------- */
    ///
    /// MainFacade
    ///
    /// <summary>
    /// Behaviors for main system.
    /// </summary>
    ///
    /* ----------------------------------------------------------------------- */
    public class MainFacade : ObservableBase
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// MainFacade
        ///
        /// <summary>
        /// Initializes a new instance of the MainFacade class with the
        /// specified arguments.
        /// </summary>
        ///
        /// <param name="src">Application settings.</param>
        /// <param name="args">Application arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        public MainFacade(BrowserFolder src, IEnumerable<string> args)
        {
            // _settings must be assigned before Update and before MenuOnly is read, because
            // MenuOnly takes its width from the stored Size.
            _settings = src;
            Update(args);

            // A temporary content address is made only when no http argument was given and the
            // stored width leaves room for content. In menu-only mode Content stays null, and
            // MainPresenter.Navigate then posts nothing.
            if (Content == null && !MenuOnly)
            {
                Content = ContentType.Temporary.ToUri().With(_settings.Version, ViewType.Both);
            }
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Content
        ///
        /// <summary>
        /// Gets the URI of the content.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Uri Content { get; private set; }

        /* ------------------------------------------------------------------ */
        ///
        /// Menu
        ///
        /// <summary>
        /// Gets the URI of the main menu.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public Uri Menu => ContentType.Menu
                                      .ToUri()
                                      .With(_settings.Version);

        /* ------------------------------------------------------------------ */
        ///
        /// MenuOnly
        ///
        /// <summary>
        /// Gets a value indicating whether the menu only is displayed.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public bool MenuOnly => !ViewType.Both.HasBrowser(Size.Width);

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
            get => _settings.Value.Location;
            // Refresh raises the change notification, so bound views see the new value.
            set { _settings.Value.Location = value; Refresh(nameof(Location)); }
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
            get => _settings.Value.Size;
            set
            {
                _settings.Value.Size = value;
                // MenuOnly is derived from Size, so it is refreshed with it. The designer binds
                // RootPanel.Panel2Collapsed to MenuOnly, so narrowing the window collapses the
                // content panel.
                Refresh(nameof(Size), nameof(MenuOnly));
            }
        }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Update
        ///
        /// <summary>
        /// Updates the current information with the specified arguments.
        /// </summary>
        ///
        /// <param name="src">Application arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Update(IEnumerable<string> src)
        {
            var item = src.FirstOrDefault(e => e.StartsWith("http"));
            // With no match, Content keeps its previous value, so a launch without an address
            // re-shows the current page.
            if (item != null) Content = new Uri(item);
        }

        #endregion

        #region Implementations

        /* ------------------------------------------------------------------ */
        ///
        /// Dispose
        ///
        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally
        /// releases the managed resources.
        /// </summary>
        ///
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources;
        /// false to release only unmanaged resources.
        /// </param>
        ///
        /* ------------------------------------------------------------------ */
        protected override void Dispose(bool disposing) { }

        #endregion

        #region Fields
        /// <summary>
        /// The settings are owned by the caller; Program's using block disposes them after the
        /// window closes.
        /// </summary>
        private readonly BrowserFolder _settings;
        #endregion
    }
}
