namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;

/* ------------------------------------------------------------------------- */
///
/// IMainView
///
/// <summary>
/// The tasktray's hidden main window: an IForm whose Aggregator carries the
/// Show and Exit events of the tray icon and its menu.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public interface IMainView : IForm { }
