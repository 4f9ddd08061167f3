/*
 * A horizontal split container that forms the left menu. The top pane holds a category panel, and
 * the bottom pane shows one view at a time: a news panel, a clock panel or a web control. Select
 * is the common entry point; the category and news panels call it with a ContentType built by
 * combining GetContent of one value and GetOptions of another with bitwise OR. Select raises
 * Selected so listeners can cancel, records the type and swaps the matching view into Panel2. The
 * news and clock panels attach the one web control, and choosing web content detaches it from
 * both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Milaria;
using Milaria.Forms;
using Milaria.Clock.Forms;
using Milaria.Widgets.Conversions;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// SideMenu
    /// 
    /// <summary>
    /// 左側のメインメニューに対応する SplitContainer です。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class SideMenu : SplitContainer, IMenuView
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// SideMenu
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SideMenu() => InitializeLayout();

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// EventAggregator
        /// 
        /// <summary>
        /// イベント集約クラスを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEventAggregator EventAggregator
        {
            get => _events;
            set
            {
                if (_events == value) return;
                // The chained assignment runs right to left, so the web control, the clock and
                // this menu all hold the same aggregator. Assigning the current value again does
                // nothing.
                _events = _clock.EventAggregator = _web.EventAggregator = value;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ClockView
        /// 
        /// <summary>
        /// 時計ビューを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IClockView ClockView => _clock;

        /* ----------------------------------------------------------------- */
        ///
        /// WebView
        /// 
        /// <summary>
        /// WebControl に変換される IWebView を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWebView WebView => _web;

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Selected
        /// 
        /// <summary>
        /// コンテンツが選択された時に発生するイベントです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event ValueCancelEventHandler<ContentType> Selected;

        /* ----------------------------------------------------------------- */
        ///
        /// OnSelected
        /// 
        /// <summary>
        /// Selected イベントを発生させます。
        /// </summary>
        /// 
        /// <param name="e">イベント引数</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected virtual void OnSelected(ValueCancelEventArgs<ContentType> e)
            => Selected?.Invoke(this, e);

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Select
        /// 
        /// <summary>
        /// 指定したコンテンツを選択します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種類</param>
        ///
        /// <returns>
        /// Select に成功した場合は true を、それ以外の場合は false を
        /// 返却します。
        /// </returns>
        /// 
        /* ----------------------------------------------------------------- */
        public bool Select(ContentType type)
        {
            // Returns false when the type is already current or the control's handle is not
            // created yet. In both cases _type stays unchanged, including for the default
            // ContentType before any selection.
            if (_type == type || !Created) return false;

            var e = ValueEventArgs.Create(type);
            OnSelected(e);
            // A listener can set Cancel; the type is then neither recorded nor shown.
            if (e.Cancel) return false;

            // Setting _type before _category.Select means any re-entry into Select through the
            // category's Selected handler already sees the new type.
            _type = type;

            try
            {
                _category.Select(e.Value);
                Panel2.SuspendLayout();

                // The Clock check comes first, then news categories, and any other type falls to
                // the web view. True is returned even when the matching view was already
                // displayed.
                if (type.IsContent(ContentType.Clock)) SelectClock(type);
                else if (type.IsNewsCategory()) SelectNews(type);
                else SelectWeb(type);
                return true;
            }
            finally { Panel2.ResumeLayout(false); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// SelectNews
        /// 
        /// <summary>
        /// 主要ニュースのパネルを選択します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void SelectNews(ContentType type)
        {
            // The news panel gets every new type, even when it is already shown, so a change of
            // news options reaches it. The panel swap below happens only when it is not displayed
            // yet.
            _news.Select(type);
            if (Panel2.Controls.Contains(_news)) return;

            // The panel is sized to Panel2's client area before it is added. The shared web
            // control is attached again because SelectWeb may have detached it.
            _news.Size = Panel2.ClientSize;
            _news.Attach(_web);
            // Clearing removes whichever view was shown before, so Panel2 holds a single child.
            Panel2.Controls.Clear();
            Panel2.Controls.Add(_news);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// SelectClock
        /// 
        /// <summary>
        /// 時計のパネルを選択します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void SelectClock(ContentType type)
        {
            // The type parameter is not used. An already displayed clock is left as it is.
            if (Panel2.Controls.Contains(_clock)) return;

            _clock.Size = Panel2.ClientSize;
            _clock.Attach(_web);
            Panel2.Controls.Clear();
            Panel2.Controls.Add(_clock);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// SelectWeb
        /// 
        /// <summary>
        /// Web サイトのパネルを選択します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void SelectWeb(ContentType type)
        {
            if (Panel2.Controls.Contains(_web)) return;

            // The shared web control is released from both the news and clock panels before Panel2
            // takes it directly.
            _news.Detach();
            _clock.Detach();
            _web.Size = Panel2.ClientSize;
            Panel2.Controls.Clear();
            Panel2.Controls.Add(_web);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeLayout
        /// 
        /// <summary>
        /// 画面を初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void InitializeLayout()
        {
            SuspendLayout();

            _web = new WebControl
            {
                Name                      = "_web",
                Dock                      = DockStyle.Fill,
                MinimumSize               = new Size(20, 20),
                ScriptErrorsSuppressed    = true,
                AllowWebBrowserDrop       = false,
                IsWebBrowserContextMenuEnabled = false,
            };

            // Key presses in child controls are raised again as this menu's own PreviewKeyDown,
            // which MainForm forwards to its shortcut handling.
            _web.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);

            // Message boxes from the page are marked handled here.
            _web.MessageShowing += (s, e) => e.Handled = true;

            // Any navigation failure loads Properties.Resources.Error in the same control.
            _web.NavigatingError += (s, e) => _web.Start(Properties.Resources.Error);

            _category = new ContentPanel
            {
                Name                      = "_category",
                Dock                      = DockStyle.Fill,
                Margin                    = new Padding(0),
            };

            _category.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);

            // A category choice takes its content from the category and keeps the options of the
            // current type.
            _category.Selected += (s, e) => Select(e.Value.GetContent() | _type.GetOptions());

            _news = new NewsPanel();
            // The news panel holds the web control from the start, although Panel2 stays empty
            // until the first successful Select.
            _news.Attach(_web);
            _news.Dock = DockStyle.Fill;
            _news.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            // A news choice keeps the current content and takes its options from the news panel's
            // value.
            _news.Selected += (s, e) => Select(_type.GetContent() | e.Value.GetOptions());

            _clock = new ClockPanel();
            _clock.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            _clock.Dock = DockStyle.Fill;

            // These match the values MainForm's designer sets on LeftControl: a fixed 60-pixel top
            // pane and a 1-pixel splitter.
            this.Dock               = DockStyle.Fill;
            this.FixedPanel         = FixedPanel.Panel1;
            this.IsSplitterFixed    = true;
            this.Margin             = new Padding(0);
            this.Orientation        = Orientation.Horizontal;
            this.SplitterDistance   = 60;
            this.SplitterWidth      = 1;
            this.Panel1.BackColor   = Color.FromArgb(247, 247, 247);
            this.Panel1.Controls.Add(_category);
            this.Panel1.Padding     = new Padding(0, 3, 0, 0);
            this.Panel1MinSize      = 60;
            this.Panel2.BackColor   = SystemColors.Window;
            this.Panel2MinSize      = 1;

            ResumeLayout(false);
        }

        #endregion

        #region Fields
        private IEventAggregator _events;
        private ContentType _type;
        private ContentPanel _category;
        private NewsPanel _news;
        private ClockPanel _clock;
        private WebControl _web;
        #endregion
    }
}
