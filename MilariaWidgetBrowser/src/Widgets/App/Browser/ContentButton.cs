/*
 * A radio-style button that carries a ContentType value alongside its displayed text, so a
 * containing panel can tell which category was chosen. The constructors chain downward. The
 * parameterless one uses ContentType.Unknown, the one-argument one uses the enum name as text, and
 * the two-argument one assigns both. Its look is fixed when the control is created. Normally it
 * has no background or border. It gets a filled background when checked, and darker backgrounds on
 * hover and press.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Milaria.Forms;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ContentButton
    ///
    /// <summary>
    /// ContentType プロパティを持つラジオボタンです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ContentButton : Milaria.Forms.RadioButton
    {
        /* ----------------------------------------------------------------- */
        //
        // コンストラクタ
        //
        /* ----------------------------------------------------------------- */
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ContentButton
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public ContentButton() : this(ContentType.Unknown)
        {
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ContentButton
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="type">種類</param>
        ///
        /* ----------------------------------------------------------------- */
        public ContentButton(ContentType type) : this(type, type.ToString())
        {
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ContentButton
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="type">種類</param>
        /// <param name="text">テキスト</param>
        ///
        /* ----------------------------------------------------------------- */
        public ContentButton(ContentType type, string text)
        {
            // The text goes into Content. With the one-argument constructor it is the enum name,
            // so ContentType.Sports would show as "Sports".
            ContentType = type;
            Content     = text;
        }

        #endregion

        /* ----------------------------------------------------------------- */
        //
        // Public Properties
        //
        /* ----------------------------------------------------------------- */
        #region Public Properties

        /* ----------------------------------------------------------------- */
        ///
        /// ContentType
        ///
        /// <summary>
        /// 選択肢の種類を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [Browsable(true), DefaultValue(ContentType.Unknown)]
        public ContentType ContentType { get; set; }

        #endregion

        /* ----------------------------------------------------------------- */
        //
        // Public Methods
        //
        /* ----------------------------------------------------------------- */
        #region Public Methods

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
            // Every value below is assigned after base creation, so it overwrites any cursor,
            // alignment or style a caller set before the control was created. Changes to the look
            // belong here or must be made after creation.
            base.OnCreateControl();

            Cursor    = Cursors.Hand;
            TextAlign = ContentAlignment.MiddleCenter;

            // In the normal state only the content is drawn in the accent color, with no
            // background or border.
            Styles.NormalStyle.BackColor   = Color.Empty;
            Styles.NormalStyle.ContentColor = Color.FromArgb(107, 150, 229);
            Styles.NormalStyle.BorderColor = Color.Empty;
            Styles.NormalStyle.BorderSize  = 0;

            // Checked swaps roles: the color used for normal content becomes the background, and
            // the content turns white.
            Styles.CheckedStyle.BackColor   = Color.FromArgb(107, 150, 229);
            Styles.CheckedStyle.ContentColor = Color.White;

            // Press and hover both use white content on a dark background. The press background
            // has lower component values than the hover one, so pressing looks darker.
            Styles.MouseDownStyle.BackColor = Color.FromArgb(0, 20, 100);
            Styles.MouseDownStyle.ContentColor = Color.White;

            Styles.MouseOverStyle.BackColor = Color.FromArgb(0, 50, 145);
            Styles.MouseOverStyle.ContentColor = Color.White;
        }

        #endregion
    }
}
