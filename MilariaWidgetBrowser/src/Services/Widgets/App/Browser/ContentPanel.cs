/*
 * Lays out a two-row panel of content buttons and raises Selected when the user picks a content
 * type, either from a visible button or from the others context menu. InitializeLayout builds the
 * buttons, the others button and the menu, then maps each ContentType to its button in _buttons.
 * Select checks a button from code while _supress is set, so that change does not raise Selected
 * again. ResetMargin recentres both rows after creation and on each resize by widening the left
 * margin of each row's first button.
 */
namespace Milaria.Services.Widgets.App.Browser
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Milaria.Forms;
    using Conversions = Milaria.Services.Widgets.Conversions;

    /* --------------------------------------------------------------------- */
    ///
    /// ContentPanel
    /// 
    /// <summary>
    /// コンテンツ選択用パネルを定義するクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ContentPanel : System.Windows.Forms.FlowLayoutPanel
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ContentPanel
        /// 
        /// <summary>
        /// 既定の設定でオブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentPanel()
        {
            // All child controls and the _buttons map exist once the constructor returns.
            // ResetMargin and Select depend on them.
            InitializeLayout();
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Selected
        /// 
        /// <summary>
        /// ボタンが押された時に発生するイベントです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event ValueEventHandler<ContentType> Selected;

        /* ----------------------------------------------------------------- */
        ///
        /// OnSelected
        /// 
        /// <summary>
        /// Selected イベントを発生せます。
        /// </summary>
        /// 
        /// <param name="e">イベント引数。</param>
        /// 
        /* ----------------------------------------------------------------- */
        protected virtual void OnSelected(ValueEventArgs<ContentType> e) => Selected?.Invoke(this, e);

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Select
        /// 
        /// <summary>
        /// コンテンツの種類を選択状態にします。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種類。</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Select(ContentType type)
        {
            try
            {
                // While _supress is true, RaiseSelected and RaiseOthersSelected return early, so a
                // check made from code does not raise Selected. The finally block clears the flag
                // even if the lookup throws.
                _supress = true;
                // The requested type is first mapped through Conversions.Contents.GetContent, and
                // the mapped value is used as the button key. If the mapped type has no button,
                // nothing is checked.
                var content = Conversions.Contents.GetContent(type);
                // The hidden Clock and Welcome buttons are in _buttons too, so those types can be
                // checked here as well.
                if (_buttons.ContainsKey(content)) _buttons[content].Checked = true;
            }
            finally { _supress = false; }
        }

        #endregion

        #region Overide methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnCreateControl
        /// 
        /// <summary>
        /// コントロールが作成された時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnCreateControl()
        {
            // ResetMargin does nothing until Created is true, so this is the first point at which
            // the rows can be centred.
            base.OnCreateControl();
            ResetMargin();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnResize
        /// 
        /// <summary>
        /// コントロールのリサイズ時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnResize(EventArgs eventargs)
        {
            // The rows are recentred on every size change.
            base.OnResize(eventargs);
            ResetMargin();
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// ResetMargin
        /// 
        /// <summary>
        /// コンポーネントの余白をリセットします。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ResetMargin()
        {
            // Before creation the buttons may not have their final sizes, so no margins are set.
            if (!Created) return;

            // Column pitch is the button width plus its 1-pixel left and right margins. With
            // 48-pixel buttons, w is 50.
            var w = _buttons[ContentType.Contents1].Width + 2;

            #region First row

            // The first row holds five buttons (Contents1 to Contents5), so with w = 50 it is 250
            // pixels wide.
            var row1Width = w * 5;

            var first = _buttons[ContentType.Contents1];
            // For a 320-pixel panel, (320 - 250) / 2 - 1 gives a left margin of 34. Math.Max keeps
            // the margin at 0 when the panel is narrower than the row.
            var margin1 = Math.Max((Width - row1Width) / 2 - 1, 0);
            first.Margin = new Padding(margin1, 1, 1, 1);

            #endregion

            #region Second row

            // The flow break after Contents5 puts Contents6 at the start of the second row, so its
            // left margin centres that row.
            var other = _buttons[ContentType.Contents6];
            // The second row is three pitch-wide buttons (weather, fortune, rss), plus Contents6,
            // plus the others button, plus 4 pixels for those last two buttons' 1-pixel side
            // margins. With the default sizes that is 150 + 48 + 30 + 4 = 232, giving margin2 =
            // (320 - 232) / 2 - 1 = 43. The hidden buttons are not counted.
            var row2Width = w * 3 + other.Width + _others.Width + 4;

            var margin2 = Math.Max((Width - row2Width) / 2 - 1, 0);
            other.Margin = new Padding(margin2, 1, 1, 1);

            #endregion
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ShowContextMenu
        /// 
        /// <summary>
        /// コンテキストメニューを表示します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ShowContextMenu(object sender)
        {
            // A sender that is not a Control is ignored, because the menu needs a control to
            // anchor to.
            var control = sender as Control;
            if (control == null) return;
            // The menu opens at the control's bottom-left corner, in the control's own
            // coordinates.
            _context.Show(control, new System.Drawing.Point(0, control.Height));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// RaiseSelected
        /// 
        /// <summary>
        /// Selected イベントを発生とせます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void RaiseSelected(object sender)
        {
            // A change made through Select must not be reported as a user choice.
            if (_supress) return;

            var button = sender as ContentButton;
            // CheckedChanged also fires on the button that becomes unchecked, and this filter
            // drops that call. Only the newly checked button raises Selected.
            if (button == null || !button.Checked) return;

            OnSelected(ValueEventArgs.Create(button.ContentType));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// RaiseOthersSelected
        /// 
        /// <summary>
        /// コンテキストメニューが選択された時に実行されます。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void RaiseOthersSelected(object sender, ValueEventArgs<ContentType> e)
        {
            // The menu choice is reported first. Select then checks the matching button, and
            // because Select sets _supress, that check does not raise a second Selected.
            if (_supress) return;
            OnSelected(e);
            Select(e.Value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateMenu
        /// 
        /// <summary>
        /// 可視状態のメニューを作成します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private ContentButton CreateMenu(ContentType type, string text, int index)
        {
            // Visible buttons are 48x25 with 1-pixel margins. ResetMargin's pitch and the 320x60
            // panel size assume these values.
            var rv = new ContentButton(type, text)
            {
                Margin   = new Padding(1),
                Padding  = new Padding(0),
                Size     = new System.Drawing.Size(48, 25),
                TabIndex = index,
            };

            // Every visible button reports through RaiseSelected. The hidden buttons get no such
            // handler.
            rv.CheckedChanged += (s, e) => RaiseSelected(s);
            return rv;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateHidden
        /// 
        /// <summary>
        /// 不可視状態のメニューを作成します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private ContentButton CreateHidden(ContentType type) => new ContentButton(type, string.Empty)
        {
            Margin  = new Padding(0),
            Padding = new Padding(0),
            TabStop = false,
            Visible = false,
            Size    = new System.Drawing.Size(1, 1),
        };

        /* ----------------------------------------------------------------- */
        ///
        /// InitializeLayout
        /// 
        /// <summary>
        /// コンポーネントを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void InitializeLayout()
        {
            // Layout stays suspended while the controls are added, then resumes at the end of this
            // method.
            SuspendLayout();

            #region Visible items

            // TabIndex runs 0 to 8 across the visible buttons in display order. The others button
            // takes 9.
            var first = CreateMenu(
                ContentType.Contents1,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuTop,
                0
            );

            var society = CreateMenu(
                ContentType.Contents2,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuSociety,
                1
            );

            var politics = CreateMenu(
                ContentType.Contents3,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuPolitics,
                2
            );

            var economy = CreateMenu(
                ContentType.Contents4,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuEconomy,
                3
            );

            var world = CreateMenu(
                ContentType.Contents5,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuWorld,
                4
            );

            var other = CreateMenu(
                ContentType.Contents6,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuOther,
                5
            );

            var weather = CreateMenu(
                ContentType.Weather,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuWeather,
                6
            );

            var fortune = CreateMenu(
                ContentType.Fortune,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuFortune,
                7
            );

            var rss = CreateMenu(
                ContentType.Rss,
                Milaria.Services.Widgets.App.Browser.Properties.Resources.MenuFx,
                8
            );

            #endregion

            #region Invisible items

            // Clock and Welcome get invisible 1x1 buttons that never reach the tab order. This
            // gives them entries in _buttons, so Select can check them.
            var clock = CreateHidden(ContentType.Clock);

            var welcome = CreateHidden(ContentType.Welcome);

            #endregion

            #region Others button

            // The others button has no text, only an image, and it opens the context menu below
            // itself.
            _others = new FlatButton()
            {
                Content  = string.Empty,
                Cursor   = Cursors.Hand,
                Margin   = new Padding(1),
                Padding  = new Padding(0),
                Size     = new System.Drawing.Size(30, 25),
                TabIndex = 9,
            };

            _others.Styles.NormalStyle.BorderSize      = 0;
            _others.Styles.NormalStyle.Image           = Properties.Resources.OthersButton;
            _others.Styles.MouseDownStyle.BackColor    = System.Drawing.Color.FromArgb(0, 20, 100);
            _others.Styles.MouseOverStyle.BackColor    = System.Drawing.Color.FromArgb(0, 50, 145);
            _others.Styles.MouseOverStyle.Image        = Properties.Resources.OthersButtonHover;
            _others.Click += (s, e) => ShowContextMenu(s);

            _context = new ContentContextMenu();
            // Menu choices go through RaiseOthersSelected, so they raise this panel's Selected
            // event and also sync the button state.
            _context.Selected += (s, e) => RaiseOthersSelected(s, e);

            #endregion

            #region Properties

            BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            Dock      = DockStyle.Fill;
            Font      = new System.Drawing.Font(
                "Meiryo UI",
                14,
                System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Pixel,
                128
            );

            Margin    = new Padding(0);
            // The 60-pixel height fits two rows of 25-pixel buttons with 1-pixel top and bottom
            // margins (2 × 27 = 54).
            Size      = new System.Drawing.Size(320, 60);
            #endregion

            #region Setup

            // Add order sets flow order. The break after world starts the second row at other, and
            // ResetMargin depends on that arrangement.
            Controls.AddRange(new Control[] { first, society, politics, economy, world });
            SetFlowBreak(world, true);
            Controls.AddRange(new Control[] { other, weather, fortune, rss, _others, clock, welcome });

            #endregion

            #region Mapping

            // Keys come from each button's ContentType. Two buttons with the same type would make
            // this initializer throw ArgumentException. ResetMargin requires Contents1 and
            // Contents6 to be present.
            _buttons = new Dictionary<ContentType, ContentButton>()
            {
                { first.ContentType,    first },
                { society.ContentType,  society },
                { politics.ContentType, politics },
                { economy.ContentType,  economy },
                { world.ContentType,    world },
                { other.ContentType,    other },
                { weather.ContentType,  weather },
                { fortune.ContentType,  fortune },
				{ rss.ContentType,      rss },
				{ clock.ContentType,    clock },
				{ welcome.ContentType,  welcome },
            };

            #endregion

            // Passing false resumes layout without forcing an immediate layout pass.
            ResumeLayout(false);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Set up once in InitializeLayout and never changed afterwards.
        /// </summary>
        private IDictionary<ContentType, ContentButton> _buttons;
        private ContentContextMenu _context;
        private FlatButton _others;
        /// <summary>
        /// True only during Select, and read by both event paths to drop programmatic changes.
        /// </summary>
        private bool _supress;
		#endregion
    }
}
