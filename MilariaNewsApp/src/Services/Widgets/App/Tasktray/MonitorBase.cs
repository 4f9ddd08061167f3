namespace Milaria.Services.Widgets.App.Tasktray;

using System;

/* ------------------------------------------------------------------------- */
///
/// MonitorBase
///
/// <summary>
/// Provides base functionality to monitor something.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public abstract class MonitorBase
{
    #region Constructor

    /* --------------------------------------------------------------------- */
    ///
    /// MonitorBase
    ///
    /// <summary>
    /// Initializes a new instance of the MonitorBase class with the
    /// specified settings.
    /// </summary>
    ///
    /// <param name="settings">Settings.</param>
    /// <param name="events">Event aggregator.</param>
    ///
    /* --------------------------------------------------------------------- */
    protected MonitorBase(SettingsFolder settings, IAggregator events)
    {
        // Both values are kept as given; derived monitors read Settings in their constructors, so
        // settings must be loaded before a monitor is built.
        Settings   = settings;
        Aggregator = events;
    }

    #endregion

    #region Properties

    /* --------------------------------------------------------------------- */
    ///
    /// Settings
    ///
    /// <summary>
    /// Gets the settings.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public SettingsFolder Settings { get; }

    /* --------------------------------------------------------------------- */
    ///
    /// Aggregator
    ///
    /// <summary>
    /// Gets the event aggregator.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public IAggregator Aggregator { get; }

    #endregion

    #region Methods

    /* --------------------------------------------------------------------- */
    ///
    /// Start
    ///
    /// <summary>
    /// Starts the monitoring.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public virtual void Start() => Start(TimeSpan.Zero);

    /* --------------------------------------------------------------------- */
    ///
    /// Start
    ///
    /// <summary>
    /// Starts the monitoring.
    /// </summary>
    ///
    /// <param name="delay">Delay time.</param>
    ///
    /* --------------------------------------------------------------------- */
    public abstract void Start(TimeSpan delay);

    /* --------------------------------------------------------------------- */
    ///
    /// Stop
    ///
    /// <summary>
    /// Stops the monitoring.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public abstract void Stop();

    /* --------------------------------------------------------------------- */
    ///
    /// Update
    ///
    /// <summary>
    /// Updates the settings.
    /// </summary>
    ///
    /// <param name="delay">Delay time.</param>
    ///
    /* --------------------------------------------------------------------- */
    public abstract void Update(TimeSpan delay);

    #endregion
}
