/*
 * Defines a radio-style button that carries a ContentType alongside its caption, used to pick what
 * content to show. Its colours and cursor are applied when the control is created, so they
 * overwrite any values assigned to these styles beforehand.
 */
namespace Milaria.Services.Widgets.App.Browser
{
    using System.Windows.Forms;
    using Milaria.Forms;
    using System.ComponentModel;

    /* --------------------------------------------------------------------- */
    ///
    /// ContentButton
    /// 
    /// <summary>
    /// コンテンツを表示するためのボタンです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ContentButton : Milaria.Forms.RadioButton
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ContentButton
        /// 
        /// <summary>
        /// 既定の設定でオブジェクトを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentButton() : this(ContentType.Unknown) { }

        /* ----------------------------------------------------------------- */
        ///
        /// ContentButton
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="type">コンテンツの種類。</param>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentButton(ContentType type) : this(type, type.ToString()) { }

        /* ----------------------------------------------------------------- */
        ///
        /// ContentButton
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="text">テキスト。</param>
        /// <param name="type">コンテンツの種類。</param>
        /// 
        /* ----------------------------------------------------------------- */
        public ContentButton(ContentType type, string text)
        {
            // Every constructor ends here: the parameterless one passes ContentType.Unknown, and
            // the type-only one uses the enum name as the caption text.
            ContentType = type;
            Content     = text;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// ContentType
        /// 
        /// <summary>
        /// コンテンツの種類を取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        [Browsable(true)]
        [DefaultValue(ContentType.Unknown)]
        public ContentType ContentType { get; set; }

        #endregion

        #region Implementations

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
            // Base creation runs first, and the styling below then replaces any earlier values for
            // these style properties.
            base.OnCreateControl();

            Cursor = Cursors.Hand;
            TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // In the unchecked state the back and border colours stay Color.Empty with a zero
            // border, so only the content colour stands out.
            Styles.NormalStyle.BackColor       = System.Drawing.Color.Empty;
            Styles.NormalStyle.ContentColor    = System.Drawing.Color.FromArgb(107, 150, 229);
            Styles.NormalStyle.BorderColor     = System.Drawing.Color.Empty;
            Styles.NormalStyle.BorderSize      = 0;

            // The checked state uses the unchecked content colour as its fill and white content,
            // so the selected button appears inverted.
            Styles.CheckedStyle.BackColor      = System.Drawing.Color.FromArgb(107, 150, 229);
            Styles.CheckedStyle.ContentColor   = System.Drawing.Color.White;

            // The pressed and hover fills use the same colour values as the panel's others button,
            // so both kinds of button react alike.
            Styles.MouseDownStyle.BackColor    = System.Drawing.Color.FromArgb(0, 20, 100);
            Styles.MouseDownStyle.ContentColor = System.Drawing.Color.White;
            
            Styles.MouseOverStyle.BackColor    = System.Drawing.Color.FromArgb(0, 50, 145);
            Styles.MouseOverStyle.ContentColor = System.Drawing.Color.White;
        }

        #endregion
    }
}
