using Milaria.Forms;
using System;
using System.Diagnostics;

namespace Milaria.Services.Widgets.App.Tasktray;

/* ------------------------------------------------------------------------- */
///
/// ViewFactory
///
/// <summary>
/// Provides functionality to create each instance of views.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public class ViewFactory
{
    /* --------------------------------------------------------------------- */
    ///
    /// CreateMainView
    ///
    /// <summary>
    /// Creates an instance of the main view.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public virtual IMainView CreateMainView() => new MainForm();

    /* --------------------------------------------------------------------- */
    ///
    /// CreateNotifyView
    ///
    /// <summary>
    /// Creates an instance of the notify view.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public virtual INotifyForm CreateNotifyView() => new NotifyForm()
    {
        Icon = Properties.Resources.App
    };

    /* --------------------------------------------------------------------- */
    ///
    /// ShowWebView
    ///
    /// <summary>
    /// Opens a web page for the specified URI.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public virtual void ShowWebView(Uri uri)
    {
        // Only absolute http or https links are opened, since Process.Start would otherwise run
        // whatever the string names.
        if (uri == null || !uri.IsAbsoluteUri ||
            (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        {
            throw new ArgumentException($"Unsupported URI:{uri}", nameof(uri));
        }
        Process.Start(uri.ToString());
    }
}
