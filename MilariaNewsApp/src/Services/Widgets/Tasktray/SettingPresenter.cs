using System;
using System.Threading;
using Milaria.Observable.Extensions;

namespace Milaria.Services.Widgets.Tasktray
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingPresenter
    ///
    /// <summary>
    /// Represents the presenter to manage the setting view.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SettingPresenter : PresentableBase<SettingFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SettingPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the SettingPresenter class with 
        /// the specified arguments.
        /// </summary>
        ///
        /// <param name="settings">Setting list.</param>
        /// <param name="callback">Callback.</param>
        ///
        /* ----------------------------------------------------------------- */
        public SettingPresenter(SettingFolder settings, Action callback)
            : this(settings, callback, SynchronizationContext.Current) { }

        /* ----------------------------------------------------------------- */
        ///
        /// SettingPresenter
        ///
        /// <summary>
        /// Initializes a new instance of the SettingPresenter class with 
        /// the specified arguments.
        /// </summary>
        /// 
        /// <param name="settings">Setting list.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="context">Synchronization context.</param>
        ///
        /* ----------------------------------------------------------------- */
        public SettingPresenter(SettingFolder settings, Action callback, SynchronizationContext context)
            : base(settings, new Aggregator(), context)
        {
            // The callback, Reload in the main presenter, runs after the settings are saved.
            Callback = callback;
            // Property changes on the settings are forwarded so the view bindings on this
            // presenter update.
            Assets.Add(Facade.Forward(this));
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Version
        ///
        /// <summary>
        /// Gets the version of the application.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Version => Facade.Version.ToString(3, true);

        /* ----------------------------------------------------------------- */
        ///
        /// Uri
        ///
        /// <summary>
        /// Gets the URI of the help information.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Uri Uri => ContentType.Settings.ToUri();

        /* ----------------------------------------------------------------- */
        ///
        /// AutoUpdate
        ///
        /// <summary>
        /// Gets or sets a value indicating whether auto-update monitor
        /// is enabled.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool AutoUpdate
        {
            get => Facade.Value.AutoUpdate;
            set => Facade.Value.AutoUpdate = value;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Startup
        ///
        /// <summary>
        /// Gets or sets a value indicating whether this application is
        /// executed at startup.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Startup
        {
            get => Facade.Value.Startup.HasFlag(StartupType.Startup);
            set => Facade.Value.Set(StartupType.Startup, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// StartupMinimize
        ///
        /// <summary>
        /// Gets or sets the value to make this application minimized at
        /// startup.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool StartupMinimize
        {
            get => Facade.Value.Startup.HasFlag(StartupType.Minimize);
            set => Facade.Value.Set(StartupType.Minimize, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Notice
        ///
        /// <summary>
        /// Enables or disables all notifications.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Notice
        {
            // This reads true only when every bit in All is set. Setting it sets or clears all of
            // those bits together.
            get => Facade.Value.Notice.HasFlag(NoticeType.All);
            set => Facade.Value.Set(NoticeType.All, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// NoticeNews
        ///
        /// <summary>
        /// Enables or disables notifications when breaking news is
        /// received.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool NoticeNews
        {
            get => Facade.Value.Notice.HasFlag(NoticeType.News);
            set => Facade.Value.Set(NoticeType.News, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// NoticeHotNews
        ///
        /// <summary>
        /// Enables or disables notifications when hot news is received.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool NoticeHotNews
        {
            get => Facade.Value.Notice.HasFlag(NoticeType.HotNews);
            set => Facade.Value.Set(NoticeType.HotNews, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// NoticeEol
        ///
        /// <summary>
        /// Enables or disables notifications when the end-of-lifecycle
        /// is insufficient.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool NoticeEol
        {
            get => Facade.Value.Notice.HasFlag(NoticeType.Eol);
            set => Facade.Value.Set(NoticeType.Eol, value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// NoticeLocation
        ///
        /// <summary>
        /// Gets or sets the location which the notifications are appeared.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public NoticeLocation NoticeLocation
        {
            get => Facade.Value.NoticeLocation;
            set => Facade.Value.NoticeLocation = value;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// View
        ///
        /// <summary>
        /// Gets or sets the view type.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public ViewType View 
        {
            get => Facade.Value.View;
            set => Facade.Value.View = value;
        }

        private Action Callback { get; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Apply
        ///
        /// <summary>
        /// Applies settings and closes the view.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Apply()
        {
            // The window closes first. The settings are then saved and the callback reloads the
            // live settings, which sees the saved file.
            Close();
            Facade.Save();
            Callback();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Close
        ///
        /// <summary>
        /// Closes the view.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Close() => Send(new CloseMessage());

        #endregion
    }
}
