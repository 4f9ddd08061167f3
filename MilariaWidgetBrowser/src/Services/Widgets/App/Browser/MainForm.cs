/*
 * The main window is a borderless form. Its constructor turns form events (Load, Activated,
 * Deactivate) and four shortcut keys into events published through Aggregator, and it sends key
 * presses from the side menu and the web control to DoShortcutKeys. Any startup arguments are
 * passed to OnReceived once the form is first shown. Width decides the layout: OnResize picks a
 * view mode, and the ViewMode setter moves the side menu to another container only when the mode
 * changes. Close records an exit code, shrinks the window step by step and then closes it.
 */
#pragma warning disable CS1591

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Milaria;
using Milaria.Forms;
using Milaria.Log;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// MainForm
    /// 
    /// <summary>
    /// 主画面です。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public partial class MainForm : BorderlessForm, IMainView
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// MainForm
        /// 
        /// <summary>
        /// インタンスを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public MainForm()
        {
            // This must run first, because HeaderControl, LeftControl and RightControl are created
            // here and are used below.
            InitializeComponent();

            // Gives the designer-created header control to the borderless base as its caption.
            Caption = HeaderControl;

            Load += (s, e) =>
            {
                // Aggregator is read each time an event fires, so it may be assigned after
                // construction. While it is null, or GetEvents returns null, nothing is published.
                // The shortcut handlers below follow the same rule.
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.Load.Publish();
            };

            Activated += (s, e) =>
            {
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.Activated.Publish();
            };

            Deactivate += (s, e) =>
            {
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.Deactivate.Publish();
            };

            // Keys and modifiers are combined with bitwise OR to match KeyData. F5 publishes
            // Refresh, Ctrl+H publishes Help, Ctrl+R publishes Settings and Ctrl+Shift+M publishes
            // ViewMode.
            ShortcutKeys.Add(Keys.F5, () =>
            {
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.Refresh.Publish();
            });

            ShortcutKeys.Add(Keys.H | Keys.Control, () =>
            {
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.Help.Publish();
            });

            ShortcutKeys.Add(Keys.R | Keys.Control, () =>
            {
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.Settings.Publish();
            });

            ShortcutKeys.Add(Keys.M | Keys.Shift | Keys.Control, () =>
            {
                var events = Aggregator;
                if (events == null) return;
                events.GetEvents()?.ViewMode.Publish();
            });

            // KeyData carries the key together with its modifiers, so combinations such as Ctrl+H
            // pressed while focus is in the menu or the browser reach DoShortcutKeys. SideMenu
            // raises its own PreviewKeyDown for its child controls, so they are covered as well.
            LeftControl.PreviewKeyDown += (s, e) => DoShortcutKeys(e.KeyData);
            RightControl.PreviewKeyDown += (s, e) => DoShortcutKeys(e.KeyData);

            // Message boxes from the page are answered with OK, so none is shown.
            RightControl.MessageShowing += (s, e) => e.Result = DialogResult.OK;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// MainForm
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /// <param name="args">起動時に指定した引数へのアクセサ</param>
        /// 
        /* ----------------------------------------------------------------- */
        public MainForm(string[] args) : this()
        {
            // With null or empty args no Shown handler is added. Otherwise the arguments are
            // raised a single time, because Shown fires only on the first display, after Load.
            if (args == null || args.Length == 0) return;
            Shown += (s, e) => OnReceived(EnumerableEventArgs.Create(args));
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// ViewMode
        /// 
        /// <summary>
        /// ビューの表示形態を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewMode ViewMode
        {
            get => _viewMode;
            set
            {
                // OnResize assigns this on every resize. The early return means UpdateLayout runs
                // only when the mode actually changes.
                if (_viewMode == value) return;
                _viewMode = value;
                UpdateLayout(value);
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// MenuView
        /// 
        /// <summary>
        /// メインメニューを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMenuView MenuView => LeftControl;

        /* ----------------------------------------------------------------- */
        ///
        /// WebView
        /// 
        /// <summary>
        /// WebControl に変換される IWebControl を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWebControl WebView => RightControl;

        /* ----------------------------------------------------------------- */
        ///
        /// IMainView.WindowState
        /// 
        /// <summary>
        /// ウィンドウの状態を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        FormWindowState IMainView.WindowState => WindowState;

        /* ----------------------------------------------------------------- */
        ///
        /// IMainView.Received
        /// 
        /// <summary>
        /// 引数を受信した時に発生するイベントです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        event EnumerableEventHandler<string> IMainView.Received
        {
            // Forwards to the base class's Received event, so handlers added through IMainView get
            // the same notifications as handlers on the base event.
            add => base.Received += value;
            remove => base.Received -= value;
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Close
        /// 
        /// <summary>
        /// 指定した終了コードと指定したサイズになるまで画面を収縮させながら
        /// 終了します。
        /// </summary>
        /// 
        /// <remarks>
        /// 引数 delta は、段階的に小さくする際に、現在の画面サイズをどの
        /// 程度小さくさせるかを指定します。値が大きいほど、一度に小さくな
        /// る割合が低下し、動作が滑らかになります。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public void Close(ExitCode code) => Close(code, new Size(300, 75), 4);

        /// <summary>
        /// Example with the defaults: 800x500 shrinking to 300x75 with delta 4 gives steps of 200
        /// and 125. The size goes 600x375, then 400x250, then 300x125, and the loop stops because
        /// the width has reached its target. The loop ends as soon as either dimension reaches its
        /// target. A delta of 0 throws at the division below; the catch logs it and the form is not
        /// closed.
        /// </summary>
        public void Close(ExitCode code, Size size, int delta)
        {
            try
            {
                // The exit code is recorded before the shrinking starts.
                Environment.ExitCode = (int)code;
                // The designer minimum of 330x200 would block the shrink, so it is cleared first.
                // Because of this, the Math.Max calls below compare against 0 and only raise a
                // negative requested size.
                MinimumSize = new Size(0, 0);
                int w = Math.Max(size.Width, MinimumSize.Width);
                int h = Math.Max(size.Height, MinimumSize.Height);

                int dw = Width  / delta;
                int dh = Height / delta;

                while (Width > w && Height > h)
                {
                    Width  -= Math.Min(dw, Width  - w);
                    Height -= Math.Min(dh, Height - h);
                }

                Close();
            }
            catch (Exception err) { this.LogError(err.Message, err); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnResize
        /// 
        /// <summary>
        /// サイズ変更時に実行されるハンドラです。
        /// </summary>
        ///
        /// <param name="e">イベント引数</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnResize(EventArgs e)
        {
            // Example: a width of 339 gives Mini and 340 gives Normal. The mode is set before
            // base.OnResize, so the controls are already regrouped when Resize handlers run. While
            // Close shrinks the window, the form switches to Mini once it is narrower than 340.
            ViewMode = Width < 340 ? ViewMode.Mini : ViewMode.Normal;
            base.OnResize(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnVisibleChanged
        /// 
        /// <summary>
        /// 可視状態を変更した時に実行されるハンドラです。
        /// </summary>
        ///
        /// <param name="e">イベント引数</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base method runs first, so VisibleChanged handlers see the change. Each time the
            // form becomes visible it is repositioned and brought to the front; hiding it does
            // neither.
            base.OnVisibleChanged(e);
            if (!Visible) return;
            AdjustDesktopLocation();
            BringToFront();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// UpdateLayout
        /// 
        /// <summary>
        /// レイアウトを更新します。
        /// </summary>
        /// 
        /// <param name="mode">ビューモード</param>
        /// 
        /* ----------------------------------------------------------------- */
        private void UpdateLayout(ViewMode mode)
        {
            var isNarrow = mode == ViewMode.Mini;
            // Mini (narrow) mode puts the menu directly in WrapperPanel and leaves ContentsPanel, with
            // the web control, out of the form. Normal (wide) mode puts the menu back in the left split
            // pane.
            var panel = !isNarrow ? ContentsPanel.Panel1 : WrapperPanel as Control;

            // Nothing is done if LeftControl is not assigned yet or is already inside the target
            // container. At startup the designer places it in ContentsPanel.Panel1, so Normal mode
            // needs no change.
            if (LeftControl == null || LeftControl.Parent == panel) return;

            try
            {
                SuspendLayout();
                // Clearing WrapperPanel also takes out ContentsPanel, and clearing Panel1 takes
                // out the menu, so each branch below fills empty containers.
                WrapperPanel.Controls.Clear();
                ContentsPanel.Panel1.Controls.Clear();

                if (isNarrow)
                {
                    WrapperPanel.Controls.Add(LeftControl);
                }
                else
                {
                    // The menu goes back into the left pane first, then the split container is
                    // returned to WrapperPanel, which restores the designer's nesting.
                    ContentsPanel.Panel1.Controls.Add(LeftControl);
                    WrapperPanel.Controls.Add(ContentsPanel);
                }
            }
            finally { ResumeLayout(); }
        }

        #endregion

        #region Fields
        /// <summary>
        /// Starts at the enum's default value until OnResize or a caller assigns a mode.
        /// </summary>
        private ViewMode _viewMode;
        #endregion
    }
}
