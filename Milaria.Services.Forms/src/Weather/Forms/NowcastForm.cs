using Milaria.Forms;
using Milaria.Log;
using Milaria.Services.Forms.Kernel32;
using Milaria.Tasks;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Milaria.Services.Weather.Forms
{
    /* ---------------------------------------------------------------------- */
    ///
    /// NowcastForm
    ///
    /// <summary>
    /// Provides functionality to show notifications.
    /// </summary>
    ///
    /* ---------------------------------------------------------------------- */
    public class NowcastForm : BorderlessForm, INowcastForm
    {
        #region Constructors

        /* ------------------------------------------------------------------ */
        ///
        /// NowcastForm
        ///
        /// <summary>
        /// Initializes a new instance of the NowcastForm class.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public NowcastForm()
        {
            InitializeComponent();
            Disposed += WhenDisposed;

            // Pop-up windows and navigation requested by the page are routed through the form's
            // own events, so a subscriber can take them over.
            WebBrowser.BeforeNewWindow += (s, e) => OnNewWindow(e);
            WebBrowser.BeforeNavigating += (s, e) => OnNavigating(e);
            // Every message the page raises is answered with OK, so the unattended pop-up is never
            // held up waiting for input.
            WebBrowser.MessageShowing += (s, e) => e.Result = DialogResult.OK;
        }

        #endregion

        #region Properties

        /* ------------------------------------------------------------------ */
        ///
        /// Value
        ///
        /// <summary>
        /// Gets the notification item.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NotifyItem Value
        {
            get { return _value; }
            private set
            {
                // Assigning the same item again neither resizes the form nor reloads the page.
                if (_value == value) return;
                _value = value;

                // Only a Nowcast value resizes the form and starts loading. Any other value,
                // including null, is just stored.
                if (!(value?.Value is Nowcast src)) return;

                // The window takes its size from the item, replacing the designer's 300 by 250.
                Width  = src.Width;
                Height = src.Height;
                WebBrowser.Start(new Uri(src.Uri.ToString()));
            }
        }

        /* ------------------------------------------------------------------ */
        ///
        /// IsBusy
        ///
        /// <summary>
        /// Gets a value indicating whether the current status is busy.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsBusy { get; private set; }

        /* ------------------------------------------------------------------ */
        ///
        /// ShowWithoutActivation
        ///
        /// <summary>
        /// Gets a value that indicates whether the window will be activated
        /// when it is displayed.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        protected override bool ShowWithoutActivation => true;

        #region obsoleted

        /* ------------------------------------------------------------------ */
        ///
        /// TopMost
        ///
        /// <summary>
        /// Gets or sets a value indicating whether this form should be
        /// displayed as the top-most form.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("Don't use this property")]
        public new bool TopMost
        {
            get => base.TopMost;
            set => base.TopMost = value;
        }

        #endregion

        #endregion

        #region Events

        /* ------------------------------------------------------------------ */
        ///
        /// Selected
        ///
        /// <summary>
        /// Occures when the item is selected.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public event ValueEventHandler<NotifyComponents> Selected;

        /* ------------------------------------------------------------------ */
        ///
        /// OnSelected
        ///
        /// <summary>
        /// Called when the item is selected.
        /// </summary>
        ///
        /// <param name="e">Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected virtual void OnSelected(ValueEventArgs<NotifyComponents> e)
        {
            Selected?.Invoke(this, e);
            // Hiding raises VisibleChanged, which cancels a running display wait in ShowAsync.
            // That method then marks the item disabled and raises Completed.
            Hide();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Completed
        ///
        /// <summary>
        /// Occures when all contents are loaded.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public event EventHandler Completed;

        /* ------------------------------------------------------------------ */
        ///
        /// OnCompleted
        ///
        /// <summary>
        /// Called when all contents are loaded.
        /// </summary>
        ///
        /// <param name="e">Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected virtual void OnCompleted(EventArgs e)
        {
            // IsBusy is cleared before Completed is raised, so handlers already see the form as
            // idle.
            IsBusy = false;
            Completed?.Invoke(this, e);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Navigating
        ///
        /// <summary>
        /// Occures when hyper link is moved.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public event EventHandler<NavigatingEventArgs> Navigating;

        /* ------------------------------------------------------------------ */
        ///
        /// OnNavigating
        ///
        /// <summary>
        /// Called when hyper link is moved.
        /// </summary>
        ///
        /// <param name="e">Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected virtual void OnNavigating(NavigatingEventArgs e) =>
            Navigating?.Invoke(this, e);

        /* ------------------------------------------------------------------ */
        ///
        /// NewWindow
        ///
        /// <summary>
        /// Occures when link is activated in new window.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        public event EventHandler<NavigatingEventArgs> NewWindow;

        /* ------------------------------------------------------------------ */
        ///
        /// OnNewWindow
        ///
        /// <summary>
        /// Called when link is activated in new window.
        /// </summary>
        ///
        /// <param name="e">Event arguments.</param>
        ///
        /* ------------------------------------------------------------------ */
        protected virtual void OnNewWindow(NavigatingEventArgs e)
        {
            // A subscriber to NewWindow takes over completely. The default handling below is then
            // skipped.
            if (NewWindow != null)
            {
                NewWindow(this, e);
                return;
            }

            try
            {
                // Only absolute http and https links go to the default browser. Any other link is
                // dropped, but the new window is still cancelled and the form closed.
                if (Uri.TryCreate(e.Url, UriKind.Absolute, out var uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
                e.Cancel = true;
                Close();
            }
            catch (Exception err) { this.LogError(err); }
        }

        #endregion

        #region Methods

        /* ------------------------------------------------------------------ */
        ///
        /// Show
        ///
        /// <summary>
        /// Shows the control.
        /// </summary>
        ///
        /// <param name="item">Item to show.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Show(NotifyItem item) => Show(item, Point.Empty);

        /* ------------------------------------------------------------------ */
        ///
        /// Show
        ///
        /// <summary>
        /// Shows the control.
        /// </summary>
        ///
        /// <param name="item">Item to show.</param>
        /// <param name="style">Display style.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Show(NotifyItem item, NotifyStyle style) => Show(item);

        /* ------------------------------------------------------------------ */
        ///
        /// Show
        ///
        /// <summary>
        /// Shows the control.
        /// </summary>
        ///
        /// <param name="item">Item to show.</param>
        /// <param name="location">Display location.</param>
        ///
        /* ------------------------------------------------------------------ */
        public void Show(NotifyItem item, Point location)
        {
            // The item is assigned first, so resizing and page loading start during the initial
            // delay, before the form appears.
            Value = item;
            IsBusy = true;
            // Not awaited: Show returns at once, and ShowAsync logs its own exceptions.
            ShowAsync(item.DisplayTime, item.InitialDelay, location).Forget();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// Show
        ///
        /// <summary>
        /// Shows the form.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private new void Show() => base.Show();

        /* ------------------------------------------------------------------ */
        ///
        /// ShowDialog
        ///
        /// <summary>
        /// Shows the form as the modal.
        /// </summary>
        ///
        /// <returns>DialogResult value.</returns>
        ///
        /* ------------------------------------------------------------------ */
        private new DialogResult ShowDialog() => base.ShowDialog();

        /* ------------------------------------------------------------------ */
        ///
        /// OnVisibleChanged
        ///
        /// <summary>
        /// Raise the Form.VisibleChanged event.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Location is adjusted each time the form turns visible, before VisibleChanged
            // handlers run.
            if (Visible) AdjustDesktopLocation();
            base.OnVisibleChanged(e);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// WhenDisposed
        ///
        /// <summary>
        /// Occures when the form is being disposed.
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void WhenDisposed(object sender, EventArgs e)
        {
            // The browser is removed from Controls before it is disposed, and the field is then
            // nulled. After disposal nothing may touch WebBrowser.
            Controls.Clear();
            WebBrowser.Dispose();
            WebBrowser = null;

            // メモリ使用量削減の目的でワーキングセットを解放します。
            var hProc = NativeMethods.GetCurrentProcess();
            NativeMethods.SetProcessWorkingSetSize(hProc, -1, -1);

            // The second collection reclaims objects whose finalizers ran during the wait.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /* ------------------------------------------------------------------ */
        ///
        /// ShowAsync
        ///
        /// <summary>
        /// Shows the form as the asynchronous method.
        /// </summary>
        ///
        /// <param name="time">Duration time.</param>
        /// <param name="delay">Initial delay.</param>
        /// <param name="location">Location</param>
        ///
        /// <returns>Task object.</returns>
        ///
        /* ------------------------------------------------------------------ */
        private async Task ShowAsync(TimeSpan time, TimeSpan delay,
            Point location)
        {
            var source = new CancellationTokenSource();
            // The item of this call; a later Show may replace Value while this one is displayed.
            var item = Value;

            try
            {
                // Hiding the form by any route cancels the display wait below, so the form's time
                // ends early.
                VisibleChanged += (s, e) => { if (!Visible) source.Cancel(); };

                // After this await the method continues on a pool thread because of
                // ConfigureAwait(false). For that reason every UI call below goes through Invoke.
                if (!delay.IsZero()) await Task.Delay(delay).ConfigureAwait(false);
                // If the form is already visible, another display is under way, and this call ends
                // without showing, hiding or completing.
                if (Visible) return;
                // Point.Empty, which the one-argument Show passes, selects SwitchLocation. Any
                // other point goes to ResetLocation.
                if (location.IsEmpty) SwitchLocation();
                else ResetLocation(location);

                Invoke(new Action(() => Show()));

                // Cancellation only means the form was hidden early. It is swallowed so the hide,
                // disable and completion steps below still run.
                try { await Task.Delay(time, source.Token).ConfigureAwait(false); }
                catch (TaskCanceledException) { }

                Invoke(new Action(() => Hide()));
                // Once its display has ended, the item is marked disabled.
                item.IsDisabled = true;
                OnCompleted(new EventArgs());
            }
            catch (Exception err) { this.LogDebug(err); }
        }

        #endregion

        #region Windows Form Designer generated code

        /* ------------------------------------------------------------------ */
        ///
        /// Dispose
        ///
        /// <summary>
        /// Releases the unmanaged resources used by the Forms and optionally
        /// releases the managed resources.
        /// </summary>
        ///
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to
        /// releases only unmanaged resources.
        /// </param>
        ///
        /* ------------------------------------------------------------------ */
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /* ------------------------------------------------------------------ */
        ///
        /// InitializeComponent
        ///
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        ///
        /* ------------------------------------------------------------------ */
        private void InitializeComponent()
        {
            WebBrowser = new WebControl();
            SuspendLayout();
            // 
            // WebBrowser
            //
            WebBrowser.Dock = DockStyle.Fill;
            WebBrowser.IsWebBrowserContextMenuEnabled = false;
            WebBrowser.Location = new Point(0, 0);
            WebBrowser.MinimumSize = new Size(20, 20);
            WebBrowser.Name = "WebBrowser";
            WebBrowser.ScriptErrorsSuppressed = true;
            WebBrowser.ScrollBarsEnabled = false;
            WebBrowser.Size = new Size(300, 250);
            WebBrowser.TabIndex = 0;
            // 
            // NowCastForm
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(300, 250);
            Controls.Add(WebBrowser);
            Location = new Point(0, 0);
            Name = "NowCastForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "降水予報";
            ResumeLayout(false);
        }

        #endregion

        private NotifyItem _value;
        private System.ComponentModel.IContainer components;
        private WebControl WebBrowser;
    }
}
