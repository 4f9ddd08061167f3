namespace Milaria.Services.Widgets.App.Tasktray;

using Milaria.Forms;
using System.Drawing;
using System.Windows.Forms;

/* ------------------------------------------------------------------------- */
///
/// MainForm
///
/// <summary>
/// Represents the hidden main window that holds the tasktray icon.
/// </summary>
///
/* ------------------------------------------------------------------------- */
public partial class MainForm : StandardForm, IMainView
{
    #region Constructors

    /* --------------------------------------------------------------------- */
    ///
    /// MainForm
    ///
    /// <summary>
    /// Initializes a new instance of the MainForm class.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public MainForm()
    {
        InitializeComponent();

        TasktrayNotifyIcon.ContextMenuStrip = CreateMenu();
        TasktrayNotifyIcon.MouseClick += (s, e) =>
        {
            // Only a left click opens the window; a right click is left for the context menu.
            if (e.Button != MouseButtons.Left) return;
            Aggregator.GetEvents()?.Show.Publish();
        };
    }

    #endregion

    #region Methods

    /* --------------------------------------------------------------------- */
    ///
    /// Notify
    ///
    /// <summary>
    /// Displays the balloon notification.
    /// </summary>
    ///
    /// <param name="text">Description text.</param>
    /// <param name="title">Title text.</param>
    ///
    /* --------------------------------------------------------------------- */
    public void Notify(string text, string title) => Notify(text, title, ToolTipIcon.Info);

    /* --------------------------------------------------------------------- */
    ///
    /// Notify
    ///
    /// <summary>
    /// Displays the balloon notification.
    /// </summary>
    ///
    /// <param name="text">Description text.</param>
    /// <param name="title">Title text.</param>
    /// <param name="icon">Icon type.</param>
    ///
    /* --------------------------------------------------------------------- */
    public void Notify(string text, string title, ToolTipIcon icon)
    {
        TasktrayNotifyIcon.BalloonTipText  = text;
        TasktrayNotifyIcon.BalloonTipTitle = title;
        TasktrayNotifyIcon.BalloonTipIcon  = icon;
        // Balloon time is 10000 milliseconds, or 10 seconds.
        TasktrayNotifyIcon.ShowBalloonTip(10000);
    }

    #endregion

    #region Overrided methods

    /* --------------------------------------------------------------------- */
    ///
    /// OnFormClosing
    ///
    /// <summary>
    /// Raises the FormClosing event.
    /// </summary>
    ///
    /// <remarks>
    /// It is necessary to hide the tasktray notify icon manually.
    /// </remarks>
    ///
    /* --------------------------------------------------------------------- */
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        // Hiding the icon and releasing it stops a ghost icon staying in the tray after exit.
        TasktrayNotifyIcon.Visible = false;
        TasktrayNotifyIcon.Icon    = null;
    }

    #endregion

    #region Others

    /* --------------------------------------------------------------------- */
    ///
    /// CreateMenu
    ///
    /// <summary>
    /// Creates the context menu.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private ContextMenuStrip CreateMenu()
    {
        var dest = new ContextMenuStrip();

        // Menu items only raise events; MainPresenter and MainFacade handle the work.
        dest.Items.AddRange(new[]
        {
            Create(Properties.Resources.MenuShow, (s, e) => Aggregator.GetEvents()?.Show.Publish()),
            new ToolStripSeparator(),
            Create(Properties.Resources.MenuExit, (s, e) => Aggregator.GetEvents()?.Exit.Publish()),
        });

        return dest;
    }

    /* --------------------------------------------------------------------- */
    ///
    /// Create
    ///
    /// <summary>
    /// Creates a new value with the specified arguments.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private ToolStripItem Create(string text, System.EventHandler handler) =>
        new ToolStripMenuItem(text, null, handler);

    #endregion
}
