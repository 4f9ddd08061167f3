/*
 * Lays out category buttons in two centered rows and reports the chosen ContentType through
 * Selected. The first row holds five buttons. The second holds four more plus a button that opens
 * a context menu; two invisible buttons for Clock and Help also sit in it. A user click on a
 * category button, or a choice in the menu, raises Selected. Select marks a button
 * programmatically, and the _supress flag keeps that from raising the event. ResetMargin recenters
 * both rows whenever the panel is created or resized.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Milaria;
using Milaria.Forms;
using Milaria.Collections;
using Milaria.Widgets.Conversions;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ContentPanel
    /// 
    /// <summary>
    /// Provides functionality to the panel including all content controls.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ContentPanel : FlowLayoutPanel
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ContentPanel
        /// 
        /// <summary>
        /// Initializes a new instance of the ContentPanel class.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentPanel()
        {
            InitializeLayout();
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Selected
        /// 
        /// <summary>
        /// Occurs when the item is selected.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event ValueEventHandler<ContentType> Selected;

        /* ----------------------------------------------------------------- */
        ///
        /// OnSelected
        /// 
        /// <summary>
        /// Raises the Selected event. This method is intended to be invoked
        /// in the subclass.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected virtual void OnSelected(ValueEventArgs<ContentType> e)
        {
            Selected?.Invoke(this, e);
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Select
        /// 
        /// <summary>
        /// Selects the specified content type.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public void Select(ContentType type)
        {
            try
            {
                // The flag stops RaiseSelected and RaiseOthersSelected from reporting this
                // programmatic change as a user selection. The finally block clears it even if
                // mapping or checking throws.
                _supress = true;
                // The type is first mapped through GetContent. If the mapped type has no button in
                // _buttons, nothing is checked and no error occurs.
                var dest = type.GetContent();
                if (_buttons.ContainsKey(dest)) _buttons[dest].Checked = true;
            }
            finally { _supress = false; }
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// OnCreateControl
        /// 
        /// <summary>
        /// Creates the control.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The first real margin calculation happens here, because ResetMargin does nothing
            // until Created is true.
            ResetMargin();
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// OnResize
        /// 
        /// <summary>
        /// Occurs when the control is resized.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            ResetMargin();
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// ResetMargin
        /// 
        /// <summary>
        /// Refreshes the margin value by the total of the width of the
        /// first line and the second line.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void ResetMargin()
        {
            // OnResize already fires during construction, when Size is set and before _buttons is
            // filled. This guard keeps the dictionary from being read then.
            if (!Created) return;

            // Each 48-pixel button takes 2 more pixels for its 1-pixel left and right margins, so
            // the five-button first row spans 250. In a 320-wide panel, x1 = (320 - 250) / 2 - 1 =
            // 34.
            var w1     = _buttons[ContentType.Top].Width + 2;
            var width1 = w1 * 5;
            var x1     = Math.Max((Width - width1) / 2 - 1, 0);
            _buttons[ContentType.Top].Margin = new Padding(x1, 1, 1, 1);

            // The second row has three 50-pixel buttons, Sports at 60, the others button at 30,
            // and 4 pixels for those two buttons' margins, for a total of 244. In a 320-wide
            // panel, x2 = (320 - 244) / 2 - 1 = 37. Max clamps to 0 when the panel is narrower
            // than a row.
            var width2 = w1 * 3 + _buttons[ContentType.Sports].Width + _others.Width + 4;
            var x2     = Math.Max((Width - width2) / 2 - 1, 0);
            _buttons[ContentType.Sports].Margin = new Padding(x2, 1, 1, 1);
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// ShowContextMenu
        /// 
        /// <summary>
        /// Shows the context menu.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private void ShowContextMenu(object sender)
        {
            var src = sender as Control;
            if (src == null) return;
            // The point is in the sender's own coordinates, so the menu opens just below the
            // sender's left edge.
            _context.Show(src, new System.Drawing.Point(0, src.Height));
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// RaiseSelected
        /// 
        /// <summary>
        /// Raises the Selected event.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void RaiseSelected(object sender)
        {
            // Unchecked senders are skipped, so a button losing its check reports nothing and only
            // the newly checked button raises Selected.
            if (_supress) return;
            if (!((sender as ContentButton)?.Checked ?? false)) return;
            OnSelected(ValueEventArgs.Create(((ContentButton)sender).ContentType));
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// RaiseOthersSelected
        /// 
        /// <summary>
        /// Raises the Selected event from the context menu.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void RaiseOthersSelected(object sender, ValueEventArgs<ContentType> e)
        {
            if (_supress) return;
            // The event is raised first with the menu's value. Select then marks the matching
            // button; because Select sets _supress, the resulting CheckedChanged does not raise a
            // second event.
            OnSelected(e);
            Select(e.Value);
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// CreateMenu
        /// 
        /// <summary>
        /// Creates a new instance of the ContentButton class.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private ContentButton CreateMenu(ContentType type, string text, int index)
        {
            // Sports is 60 pixels wide and the others are 48. ResetMargin's row widths depend on
            // exactly these sizes.
            var size = type != ContentType.Sports ?
                       new System.Drawing.Size(48, 25) :
                       new System.Drawing.Size(60, 25);

            var dest = new ContentButton(type, text) {
                Margin   = new Padding(1),
                Padding  = new Padding(0),
                Size     = size,
                TabIndex = index
            };
            // Every category button reports through RaiseSelected, which filters out suppressed
            // and unchecked changes.
            dest.CheckedChanged += (s, e) => RaiseSelected(s);
            
            return dest;
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// CreateHidden
        /// 
        /// <summary>
        /// Creates a new instance of the ContentButton class.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        private ContentButton CreateHidden(ContentType type)
        {
            // These buttons give Select a target for Clock and Help, which have no visible button.
            // Being invisible, out of the tab order and 1x1, they take no room in the rows.
            return new ContentButton(type, "") {
                Margin  = new Padding(0),
                Padding = new Padding(0),
                TabStop = false,
                Visible = false,
                Size    = new System.Drawing.Size(1, 1)
            };
        }

        /* ----------------------------------------------------------------- */
        /// 
        /// InitializeLayout
        ///
        /* ----------------------------------------------------------------- */
        private void InitializeLayout()
        {
            // Layout is suspended while the buttons are built and added. ResumeLayout(false)
            // resumes without forcing an immediate layout pass.
            SuspendLayout();

            var menu1  = CreateMenu(ContentType.Top,     Properties.Resources.MenuTop, 0);
            var menu2  = CreateMenu(ContentType.Society, Properties.Resources.MenuSociety, 1);
            var menu3  = CreateMenu(ContentType.Politics,Properties.Resources.MenuPolitics, 2);
            var menu4  = CreateMenu(ContentType.Economy, Properties.Resources.MenuEconomy, 3);
            var menu5  = CreateMenu(ContentType.World,   Properties.Resources.MenuWorld, 4);
            var menu6  = CreateMenu(ContentType.Sports,  Properties.Resources.MenuSports, 5);
            var menu7  = CreateMenu(ContentType.Weather, Properties.Resources.MenuWeather, 6);
            var menu8  = CreateMenu(ContentType.Finance, Properties.Resources.MenuFortune, 7);
            var menu9  = CreateMenu(ContentType.Fx,      Properties.Resources.MenuFx, 8);
            var menu10 = CreateHidden(ContentType.Clock);
            var menu11 = CreateHidden(ContentType.Help);

            // This is a FlatButton, not a ContentButton, so it never takes part in selection.
            // Clicking it only opens the context menu.
            _others = new FlatButton {
                Content  = string.Empty,
                Cursor   = Cursors.Hand,
                Margin   = new Padding(1),
                Padding  = new Padding(0),
                Size     = new System.Drawing.Size(30, 25),
                TabIndex = 9
            };

            _others.Styles.NormalStyle.BorderSize  = 0;
            _others.Styles.NormalStyle.Image       = Properties.Resources.OthersButton;
            _others.Styles.MouseDownStyle.BackColor = System.Drawing.Color.FromArgb(0, 20, 100);
            _others.Styles.MouseOverStyle.BackColor = System.Drawing.Color.FromArgb(0, 50, 145);
            _others.Styles.MouseOverStyle.Image     = Properties.Resources.OthersButtonHover;
            _others.Click += (s, e) => ShowContextMenu(s);

            _context = new ContentContextMenu();
            // Menu choices go through RaiseOthersSelected so they are both reported and reflected
            // on the button rows.
            _context.Selected += (s, e) => RaiseOthersSelected(s, e);

            BackColor = System.Drawing.Color.FromArgb(247, 247, 247);
            Dock      = DockStyle.Fill;
            Font      = new System.Drawing.Font("Meiryo UI", 14F,
                        System.Drawing.FontStyle.Regular,
                        System.Drawing.GraphicsUnit.Pixel,
                        ((byte)(128)));
            Margin    = new Padding(0);
            // Setting Size here raises OnResize before _buttons is assigned below. ResetMargin's
            // Created check covers that call.
            Size      = new System.Drawing.Size(320, 60);

            Controls.AddRange(new Control[] {
                menu1,
                menu2,
                menu3,
                menu4,
                menu5
            });
            // The flow break ends the first row after five buttons, which is the split
            // ResetMargin's centering assumes.
            SetFlowBreak(menu5, true);
            Controls.AddRange(new Control[] {
                menu6,
                menu7,
                menu8,
                menu9,
                _others,
                menu10,
                menu11
            });

            // Keys come from each button's ContentType. Two buttons with the same type would make
            // this initializer throw.
            _buttons = new Dictionary<ContentType, ContentButton>() {
                { menu1.ContentType,  menu1  },
                { menu2.ContentType,  menu2  },
                { menu3.ContentType,  menu3  },
                { menu4.ContentType,  menu4  },
                { menu5.ContentType,  menu5  },
                { menu6.ContentType,  menu6  },
                { menu7.ContentType,  menu7  },
                { menu8.ContentType,  menu8  },
                { menu9.ContentType,  menu9  },
                { menu10.ContentType, menu10 },
                { menu11.ContentType, menu11 }
            };

            ResumeLayout(false);
        }

        #endregion

        #region Fields
        private IDictionary<ContentType, ContentButton> _buttons;
        private ContentContextMenu _context;
        private FlatButton _others;
        private bool _supress = false;
        #endregion
    }
}
