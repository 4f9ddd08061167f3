/*
 * Pairs two sort buttons, topics and ranking, in a 25-pixel strip above a content area and reports
 * the chosen sort as a ContentType. Attach places a single view in Panel2 below the buttons. A
 * user click ends in RaiseSelected, which raises Selected with SortOption. Select checks a button
 * from code under the _suppress flag, so no event comes back from it. SortOption reads only the
 * ranking button: Ranking when it is checked, otherwise None.
 */
using Milaria.Net35;
using System.Drawing;
using System.Windows.Forms;
using static System.Windows.Forms.DockStyle;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    /// <summary>
    /// NewsPanel
    /// </summary>
    ///
    /// <summary>
    /// ニュースビューとソート用ボタンをまとめたビューを表します。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class NewsPanel : SplitContainer
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// NewsPanel オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public NewsPanel()
        {
            InitializeLayout();
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 並べ替えの種類を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public ContentType SortOption => _ranking.Checked ? ContentType.Ranking : ContentType.None;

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
        protected virtual void OnSelected(Milaria.ValueEventArgs<ContentType> e)
        {
            Selected?.Invoke(this, e);
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 選択状態が変更された時に発生するイベントです。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public event Milaria.ValueEventHandler<ContentType> Selected;

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// 指定したオプションに応じて選択状態にします。
        /// </summary>
        ///
        /// <param name="option">コンテンツの種類</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Select(ContentType option)
        {
            try
            {
                // While _suppress is set, RaiseSelected ignores the CheckedChanged events caused
                // below, so a sort pushed in from outside is not reported back as a user choice.
                // The finally block clears the flag even if setting Checked throws.
                _suppress = true;
                // Any option that has the Ranking flag checks the ranking button, whatever its
                // other bits, for example a news category combined with Ranking. Every other
                // value, None included, checks topics.
                if (option.HasFlag(ContentType.Ranking)) _ranking.Checked = true;
                else _topics.Checked = true;
            }
            finally { _suppress = false; }
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// ビューを Panel2 にアタッチします。
        /// </summary>
        /// 
        /// <remarks>
        /// Detach() を実行していない場合、現在アタッチされているビューを
        /// 切断してから、指定されたビューをアタッチします。
        /// </remarks>
        ///
        /// <param name="view">ビュー</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Attach(Control view)
        {
            // Clearing first leaves at most one view in Panel2. Controls.Clear does not dispose
            // the removed views, so a removed view can be attached again elsewhere.
            Detach();
            Panel2.Controls.Add(view);
        }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Panel2 にアタッチされているビューを切断します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Detach() => Panel2.Controls.Clear();

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// Selected イベントを発生させます。
        /// </summary>
        ///
        /// <param name="sender">送信オブジェクト</param>
        ///
        /* ----------------------------------------------------------------- */
        private void RaiseSelected(object sender)
        {
            // Three cases are ignored: changes made inside Select, senders that are not a
            // NewsButton, and a button that has just lost its check. If a click moves the check
            // from one button to the other and both fire CheckedChanged, only the newly checked
            // one gets through, so one click raises one event.
            if (_suppress || !(sender is NewsButton button) || !button.Checked) return;
            // The value raised is the panel's current sort option, either Ranking or None, and not
            // the button's own ContentType.
            OnSelected(Milaria.ValueEventArgs.Create(SortOption));
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// レイアウトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void InitializeLayout()
        {
            // Layout stays suspended until every child and splitter setting is in place. It then
            // resumes without forcing an immediate layout pass.
            SuspendLayout();

            // Topics starts out checked so that SortOption reads None until the user chooses Ranking.
            _topics = new NewsButton(ContentType.None)
            {
                Checked   = true,
                Content   = Properties.Resources.MenuTopics,
                Dock      = Fill,
                TabIndex  = 0
            };
            // Both buttons route to RaiseSelected, which filters by sender and checked state.
            _topics.CheckedChanged += (s, e) => RaiseSelected(s);

            _ranking = new NewsButton(ContentType.Ranking)
            {
                Checked = false,
                Content = Properties.Resources.MenuRanking,
                Dock    = Fill,
                TabIndex = 1
            };
            _ranking.CheckedChanged += (s, e) => RaiseSelected(s);

            // One full-height row split into two 50% columns, with topics in column 0 and ranking
            // in column 1, each docked to fill its half.
            _buttons = new TableLayoutPanel
            {
                Dock = Fill,
                Margin = new Padding(0),
                ColumnCount = 2,
                ColumnStyles =
                {
                    new ColumnStyle(SizeType.Percent, 50.0f),
                    new ColumnStyle(SizeType.Percent, 50.0f)
                },
                Controls = { { _topics, 0, 0 }, { _ranking, 1, 0 } },
                RowCount = 1,
                RowStyles =
                {
                    new RowStyle(SizeType.Percent, 100.0f),
                },
            };

            BackColor        = SystemColors.Window;
            Dock             = DockStyle.Fill;
            // Panel1, the button strip, sits above Panel2. It stays at the 25-pixel
            // SplitterDistance when the panel resizes, with a 1-pixel splitter the user cannot
            // drag. A Panel2MinSize of 0 lets the content area shrink to nothing.
            FixedPanel       = FixedPanel.Panel1;
            IsSplitterFixed  = true;
            Margin           = new Padding(0);
            Orientation      = Orientation.Horizontal;
            Panel2MinSize    = 0;
            SplitterDistance = 25;
            SplitterWidth    = 1;

            Panel1.Controls.Add(_buttons);
            ResumeLayout(false);
        }

        #endregion

        #region Fields
        private TableLayoutPanel _buttons;
        private NewsButton _topics;
        private NewsButton _ranking;
        /// <summary>
        /// Set only while Select runs.
        /// </summary>
        private bool _suppress = false;
        #endregion
    }
}
