/*
 * Builds a context menu with one item each for Clock, Welcome and Settings, and reports the chosen
 * ContentType through Selected. The items are created once in the constructor and kept in a
 * dictionary keyed by type. GetMenu reads from that dictionary to fill Items. Each item's Click
 * handler reads the type back from the item's Tag and raises Selected.
 */
namespace Milaria.Services.Widgets.App.Browser
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Milaria.Forms;

    /* --------------------------------------------------------------------- */
    ///
    /// ContentContextMenu
    /// 
    /// <summary>
    /// コンテンツを選択するためのコンテキストメニューを定義するクラスです。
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
        /// 既定の設定でオブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentContextMenu()
        {
            // Welcome gets the Ctrl+H shortcut and Settings gets Ctrl+R. Clock has no shortcut.
            _menu = new Dictionary<ContentType, ToolStripItem>()
            {
                { ContentType.Clock, Create(
                    ContentType.Clock,
                    Properties.Resources.MenuClock,
                    Keys.None
                )},
                { ContentType.Welcome, Create(
                    ContentType.Welcome,
                    Properties.Resources.MenuHelp,
                    Keys.Control | Keys.H
                )},
                { ContentType.Settings, Create(
                    ContentType.Settings,
                    Properties.Resources.MenuSettings,
                    Keys.Control | Keys.R
                )},
            };

            // The display order is fixed here as Clock, Welcome, Settings. All three keys exist in
            // the dictionary, so none of these lookups returns null.
            Items.AddRange(new[] {
                GetMenu(ContentType.Clock),
                GetMenu(ContentType.Welcome),
                GetMenu(ContentType.Settings),
            });
        }

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Selected
        /// 
        /// <summary>
        /// メニューが選択された時に発生するイベントです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public event ValueEventHandler<ContentType> Selected;

        /* ----------------------------------------------------------------- */
        ///
        /// OnSelected
        /// 
        /// <summary>
        /// Selected イベントを発生させます。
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
        /// GetMenu
        /// 
        /// <summary>
        /// コンテンツの種類に対応するメニューを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ToolStripItem GetMenu(ContentType type)
        {
            // Types with no menu item, such as Contents1, return null instead of throwing
            // KeyNotFoundException.
            if (!_menu.ContainsKey(type)) return null;
            return _menu[type];
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Create
        /// 
        /// <summary>
        /// メニューアイテムを作成します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private ToolStripItem Create(ContentType type, string text, Keys keys)
        {
            // Tag holds the ContentType that the Click handler casts back. Putting a value of any
            // other type in Tag would make a click throw InvalidCastException.
            var menu = new ToolStripMenuItem() { Text = text, Tag = type };
            // ShortcutKeys is only assigned for real key combinations, so Keys.None leaves the
            // item without a shortcut.
            if (keys != Keys.None) menu.ShortcutKeys = keys;
            menu.Click += (s, e) => OnSelected(ValueEventArgs.Create((ContentType)menu.Tag));
            return menu;
        }

        #endregion

        #region Fields
        /// <summary>
        /// The dictionary is filled once in the constructor and never changed afterwards.
        /// </summary>
        private IDictionary<ContentType, ToolStripItem> _menu;
        #endregion
    }
}
