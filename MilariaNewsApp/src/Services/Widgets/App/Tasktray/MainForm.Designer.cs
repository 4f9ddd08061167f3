using System.ComponentModel;
using System.Windows.Forms;

namespace Milaria.Services.Widgets.App.Tasktray;

partial class MainForm
{
    /* --------------------------------------------------------------------- */
    ///
    /// Dispose
    ///
    /// <overloads>
    /// <summary>
    /// Releases resources used in this instance.
    /// </summary>
    /// </overloads>
    ///
    /// <remarks>
    /// <para>
    /// Derived classes should override this method to release resources
    /// used in the derived classes.
    /// </para>
    /// <para>
    /// When overriding this method for releasing managed resources, it is
    /// necessary to call the base class with false.
    /// </para>
    /// </remarks>
    ///
    /// <summary>
    /// Releases managed and unmanaged resources.
    /// </summary>
    ///
    /// <param name="disposing">
    /// true if managed and unmanaged resources are released, or false
    /// if only unmanaged resources are released.
    /// </param>
    ///
    /* --------------------------------------------------------------------- */
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null)) components.Dispose();
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /* --------------------------------------------------------------------- */
    ///
    /// InitializeComponent
    ///
    /// <summary>
    /// Initializes the MainForm class.
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        this.TasktrayNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
        this.SuspendLayout();
        //
        // TasktrayNotifyIcon
        //
        this.TasktrayNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TasktrayNotifyIcon.Icon")));
        this.TasktrayNotifyIcon.Text = "MilariaWidget";
        this.TasktrayNotifyIcon.Visible = true;
        //
        // MainForm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(284, 61);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Location = new System.Drawing.Point(0, 0);
        this.Name = "MainForm";
        this.Text = "MilariaWidget";
        this.ResumeLayout(false);
    }

    #endregion

    #region Variables
    private IContainer components;
    private NotifyIcon TasktrayNotifyIcon;
    #endregion
}
