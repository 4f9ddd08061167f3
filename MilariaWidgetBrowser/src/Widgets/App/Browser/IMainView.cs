namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// IMainView
    /// 
    /// <summary>
    /// メイン画面用のインターフェースです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public interface IMainView : Forms.IForm, Forms.IControl
    {
        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// WindowState
        /// 
        /// <summary>
        /// フォームのウィンドウサイズに関する状態を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        System.Windows.Forms.FormWindowState WindowState { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Caption
        /// 
        /// <summary>
        /// キャプションコントロールを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        Forms.CaptionControl Caption{ get; }

        /* ----------------------------------------------------------------- */
        ///
        /// ViewMode
        /// 
        /// <summary>
        /// 表示用モードを取得または設定します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        ViewMode ViewMode { get; set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Close
        /// 
        /// <summary>
        /// ウィンドウを閉じます。
        /// </summary>
        /// 
        /// <param name="code">終了コード</param>
        /// <param name="size">ウィンドウサイズ</param>
        /// <param name="delta">X 座標の増分</param>
        /// 
        /* ----------------------------------------------------------------- */
        void Close(ExitCode code, System.Drawing.Size size, int delta);

        #endregion

        #region Events

        /* ----------------------------------------------------------------- */
        ///
        /// Received
        /// 
        /// <summary>
        /// アドレスの情報を受信した時に発生するイベントです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        event ValueEventHandler<string[]> Received;

        #endregion
    }
}
