/*
 * Builds the browser's menu: a fixed category strip on top, and below it a content area that shows
 * one host at a time, either the news panel, the clock panel or the bare web control. A single
 * WebControl instance is shared and moved between these hosts. Category clicks and sort clicks
 * both end in Select. Select merges the clicked part with the current _type, lets Selected
 * handlers cancel, records the new type and swaps Panel2 to the matching host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Milaria;
using Milaria.Forms;
using Milaria.Services.Clock.Forms;
using Milaria.Services.Widgets.App.Browser.Properties;
using static Milaria.Services.Widgets.Conversions.Contents;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    /// <summary>
    /// SideMenu
    /// </summary>
    ///
    /// <summary>
    /// メニューを表すビューです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class SideMenu : SplitContainer, IMenuView
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// SideMenu オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SideMenu()
        {
            InitializeLayout();
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// イベントを集約するオブジェクトを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IAggregator Aggregator
        {
            get => _events;
            set
            {
                // Reassigning the same aggregator is skipped. Otherwise the chained assignment
                // gives _events, the web view and the clock view one shared aggregator.
                if (_events == value) return;
                _clock.Aggregator = _web.Aggregator = _events = value;
            }
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 時刻表示用のビューを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IClockControl ClockView => _clock;

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ウェブページ表示用のビューを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWebControl WebView => _web;

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 選択された項目が変更された時に発生するイベントです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public event ValueCancelEventHandler<ContentType> Selected;

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Selected イベントを発生させます。
        /// </summary>
        ///
        /// <param name="e">イベント引数</param>
        ///
        /* ----------------------------------------------------------------- */
        protected virtual void OnSelected(ValueCancelEventArgs<ContentType> e) => Selected?.Invoke(this, e);

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 指定した項目を選択します。
        /// </summary>
        ///
        /// <remarks>
        /// false を返却した時は終了しているか、指定したメニューが現在の
        /// 選択状態と変化がなかったかのどちらかです。
        /// </remarks>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /// <returns>true:成功 / false:失敗、または変化なし</returns>
        ///
        /* ----------------------------------------------------------------- */
        public bool Select(ContentType type)
        {
            // Nothing is raised when the type is unchanged or the control is not yet created; such
            // calls are dropped, not queued.
            if (_type == type || !Created) return false;

            // Cancel starts false. A Selected handler that sets it vetoes the change, leaving
            // _type and the views untouched.
            var e = ValueEventArgs.Create(type, false);
            OnSelected(e);
            if (e.Cancel) return false;

            // _type is stored before the views change, so a nested call for the same type made
            // during the update stops at the first check.
            _type = type;

            try
            {
                _category.Select(e.Value);

                Panel2.SuspendLayout(); // Panel2 への描画を中断
                // Clock content is tested first, then news categories; anything else shows the web
                // control alone. Panel2 layout resumes in the finally block even if a swap throws.
                if (type.HasContent(ContentType.Clock)) SelectClock(type);
                else if (type.IsNewsCategory()) SelectNews(type);
                else SelectWeb(type);
                return true;
            }
            finally { Panel2.ResumeLayout(false); }
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// News ビューを Panel に挿入します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /* ----------------------------------------------------------------- */
        private void SelectNews(ContentType type)
        {
            // The sort buttons are synced on every news selection, even when the news panel is
            // already shown, so a change of option alone still updates them. NewsPanel.Select
            // raises no Selected event back.
            _news.Select(type);
            if (Panel2.Controls.Contains(_news)) return;
            _news.Size = Panel2.ClientSize;
            // Attaching moves the shared web control into the news panel. A WinForms control has
            // one parent, so this also takes it out of the clock panel or Panel2. The Clear call
            // below removes the old host without disposing it.
            _news.Attach(_web);
            Panel2.Controls.Clear();
            Panel2.Controls.Add(_news);
        }
        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Clock ビューを Panel に挿入します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /* ----------------------------------------------------------------- */
        private void SelectClock(ContentType type)
        {
            if (Panel2.Controls.Contains(_clock)) return;
            _clock.Size = Panel2.ClientSize;
            _clock.Attach(_web);
            Panel2.Controls.Clear();
            Panel2.Controls.Add(_clock);
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Web ビューを Panel に挿入します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /* ----------------------------------------------------------------- */
        private void SelectWeb(ContentType type)
        {
            if (Panel2.Controls.Contains(_web)) return;
            // Both hosts release the web control before it is placed directly in Panel2.
            _news.Detach();
            _clock.Detach();
            _web.Size = Panel2.ClientSize;
            Panel2.Controls.Clear();
            Panel2.Controls.Add(_web);
        }

        #endregion

        #region Initialize

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 描画用の各種オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void InitializeLayout()
        {
            SuspendLayout();

            _web = new WebControl
            {
                Name = nameof(_web),
                Dock = DockStyle.Fill,
                MinimumSize = new Size(20, 20)
            };
            _web.ScriptErrorsSuppressed = true; // エラー静止
            _web.AllowWebBrowserDrop = false;
            _web.IsWebBrowserContextMenuEnabled = false;
            // Key presses inside child controls are forwarded through OnPreviewKeyDown, so
            // subscribers to this menu's PreviewKeyDown see them too.
            _web.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            _web.MessageShowing += (s, e) => e.Result = DialogResult.OK;
            // A failed navigation restarts the web control on the Error resource.
            _web.NavigatingError += (s, e) => _web.Start(Resources.Error); 

            _category = new ContentPanel
            {
                Name   = nameof(_category),
                Dock   = DockStyle.Fill,
                Margin = new Padding(0)
            };
            _category.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            // A category click keeps the option part of _type. Example: with a news category plus
            // Ranking shown, choosing another category passes that category's content plus Ranking
            // to Select.
            _category.Selected += (s, e) => Select(e.Value.GetContent() | _type.GetOptions());

            _news = new NewsPanel();
            // The news panel holds the web control from the start, but Panel2 stays empty until a
            // Select succeeds.
            _news.Attach(_web);
            _news.Dock = DockStyle.Fill;
            _news.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            // A sort click keeps the content part of _type and takes the option part from the
            // panel's value, Ranking or None.
            _news.Selected += (s, e) => Select(_type.GetContent() | e.Value.GetOptions());

            _clock = new ClockPanel();
            _clock.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            _clock.Dock = DockStyle.Fill;

            Dock             = DockStyle.Fill;
            // The category strip is fixed at 60 pixels, which is also its minimum size. It sits
            // above Panel2 with a 1-pixel splitter the user cannot move.
            FixedPanel       = FixedPanel.Panel1;
            IsSplitterFixed  = true;
            Margin           = new Padding(0);
            Orientation      = Orientation.Horizontal;
            SplitterDistance = 60;
            SplitterWidth    = 1;

            Panel1.BackColor = Color.FromArgb(247, 247, 247);
            Panel1.Padding   = new Padding(0, 3, 0, 0);
            Panel1.Controls.Add(_category);

            Panel1MinSize   = 60;
            Panel2.BackColor = SystemColors.Window;
            Panel2MinSize   = 1;

            ResumeLayout(false);
        }

        #endregion

        #region Fields
        private IAggregator _events;
        /// <summary>
        /// The last type accepted by Select. New requests are compared with it, and the click
        /// handlers keep its content or option part.
        /// </summary>
        private ContentType _type;
        private ContentPanel _category;
        private NewsPanel _news;
        private ClockPanel _clock;
        private WebControl _web;
        #endregion
    }
}
