using Milaria.Forms;
using Milaria.Forms.Processes;
using System;
using System.Windows;

namespace Milaria.Services.Widgets.App.Tasktray;

/* ------------------------------------------------------------------------- */
///
/// Views
///
/// <summary>
/// Provides functionality to create views.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public static class Views
{
    /* --------------------------------------------------------------------- */
    ///
    /// Configure
    ///
    /// <summary>
    /// Sets the factory.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static void Configure(ViewFactory factory) => _factory = factory;

    /* --------------------------------------------------------------------- */
    ///
    /// CreateMainView
    ///
    /// <summary>
    /// Creates an instance of the main view.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static IMainView CreateMainView() => _factory?.CreateMainView();

    /* --------------------------------------------------------------------- */
    ///
    /// CreateNotifyView
    ///
    /// <summary>
    /// Creates an instance of the notify view.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static INotifyForm CreateNotifyView() => _factory?.CreateNotifyView();

    /* --------------------------------------------------------------------- */
    ///
    /// ShowWebView
    ///
    /// <summary>
    /// Opens a web page for the specified URI.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static void ShowWebView(Uri uri) => _factory?.ShowWebView(uri);

    #region Others

    /// <summary>
    /// A default factory is set so views can be created without calling Configure; passing null to
    /// Configure makes every call return null or do nothing.
    /// </summary>
    private static ViewFactory _factory = new ViewFactory();

    #endregion
}
