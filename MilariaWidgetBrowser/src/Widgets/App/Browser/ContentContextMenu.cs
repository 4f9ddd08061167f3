using System.Collections.Generic;
using System.Windows.Forms;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ContentContextMenu
    /// 
    /// <summary>
    /// Represents the context menu to display clock, help and settings menu.
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ContentContextMenu : ContextMenuStrip
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ContentContextMenu
        /// 
        /// <summary>
        /// Initializes a new instance of the ContentContextMenu class.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentContextMenu()
        {
            // Each content type maps to exactly one menu item; GetMenu reads from this map.
            _menu = new Dictionary<ContentType, ToolStripItem> {
                {
                    ContentType.Clock, Create(ContentType.Clock,
                    Properties.Resources.MenuClock, Keys.None)
                },
                {
                    ContentType.Help, Create(ContentType.Help,
                    Properties.Resources.MenuHelp, Keys.H | Keys.Control)
                },
                {
                    ContentType.Settings, Create(ContentType.Settings,
                    Properties.Resources.MenuSettings, Keys.C | Keys.Control)
                }
            };

            // Items are added in this order, which is the order shown in the menu.
            Items.AddRange(new ToolStripItem[] {
                GetMenu(ContentType.Clock),
                GetMenu(ContentType.Help),
                GetMenu(ContentType.Settings)
            });
        }

        #endregion

        #region Event

        /* ----------------------------------------------------------------- */
        ///
        /// Selected
        /// 
        /// <summary>
        /// Occurs when the menu is selected.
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
            // The sender is this menu, not the clicked item.
            Selected?.Invoke(this, e);
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// GetMenu
        /// 
        /// <summary>
        /// Gets the ToolStrip Item for the specified content type.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ToolStripItem GetMenu(ContentType type)
        {
            // Returns null for any type not in the menu, i.e. anything but Clock, Help and
            // Settings.
            if (!_menu.ContainsKey(type)) return null;
            return _menu[type];
        }

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// Create
        /// 
        /// <summary>
        /// Creates the ToolStrip Item for the specified content type.
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private ToolStripItem Create(ContentType type, string text, Keys keys)
        {
            var dest = new ToolStripMenuItem {
                Text          = text,
                Tag           = type
            };

            // Keys.None leaves no shortcut; Clock has none, Help uses Ctrl+H and Settings uses
            // Ctrl+C.
            if (keys != Keys.None) dest.ShortcutKeys = keys;
            // The type is read back from Tag at click time, so changing Tag changes what is
            // reported.
            dest.Click += (s, e) => OnSelected(ValueEventArgs.Create((ContentType)dest.Tag));

            return dest;
        }

        #endregion

        #region Fields
        private IDictionary<ContentType, ToolStripItem> _menu;
        #endregion
    }
}
