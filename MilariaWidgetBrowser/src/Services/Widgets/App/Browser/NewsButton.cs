/*
 * A radio button that carries the ContentType it stands for; NewsPanel uses two of them as its
 * sort buttons. The constructor only records the type. Every visual setting is applied in
 * OnCreateControl, after the base creation step, so these settings replace any cursor, margin,
 * alignment or style colors set on the instance beforehand. The Styles groups give separate colors
 * for the normal, checked, pressed and hovered states.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Milaria.Forms;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    /// <summary>
    /// NewsButton
    /// </summary>
    ///
    /// <summary>
    /// ニュースのソート用ラジオボタンを表します。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class NewsButton : Milaria.Forms.RadioButton
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// NewsButton オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public NewsButton() : this(ContentType.None) { }

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// NewsButton オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="type">コンテンツの種類</param>
        ///
        /* ----------------------------------------------------------------- */
        public NewsButton(ContentType type)
        {
            // The parameterless constructor passes None, the same value the designer default
            // declares.
            ContentType = type;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// コンテンツの種類を取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        [Browsable(true)]
        [DefaultValue(ContentType.None)]
        public ContentType ContentType { get; set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        /// <summary>
        /// コントロールが作成された時に実行される処理です。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // A zero margin lets the button fill its table cell edge to edge. Centered alignment
            // keeps the label in the middle of the stretched button.
            Cursor    = Cursors.Hand;
            Margin    = new Padding(0);
            TextAlign = ContentAlignment.MiddleCenter;

            // Unchecked state: light gray background with mid-gray text. It has no border, since
            // the border color is empty and the border width is zero.
            Styles.NormalStyle.BackColor   = Color.FromArgb(227, 227, 227);
            Styles.NormalStyle.ContentColor = Color.FromArgb(128, 128, 128);
            Styles.NormalStyle.BorderColor = Color.Empty;
            Styles.NormalStyle.BorderSize  = 0;

            // The checked state uses the system window color, which NewsPanel also uses for its
            // background, so the selected button shares the panel's color.
            Styles.CheckedStyle.BackColor   = SystemColors.Window;
            Styles.CheckedStyle.ContentColor = Color.FromArgb(51, 51, 51);

            // Pressed and hovered states darken the background and switch the content to white;
            // pressed is the darker of the two.
            Styles.MouseDownStyle.BackColor   = Color.FromArgb(150, 150, 150);
            Styles.MouseDownStyle.ContentColor = Color.White;

            Styles.MouseOverStyle.BackColor   = Color.FromArgb(160, 160, 160);
            Styles.MouseOverStyle.ContentColor = Color.White;
        }

        #endregion
    }
}
