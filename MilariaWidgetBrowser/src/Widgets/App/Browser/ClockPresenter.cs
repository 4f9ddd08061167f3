/* ------------------------------------------------------------------------- */
///
/// ClockPresenter.cs
///
/* ------------------------------------------------------------------------- */
using System;
using Milaria.Clock.Forms;
using Milaria.Tasks;
using Milaria.Forms;
using Milaria.Log;
using Milaria;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockPresenter
    ///
    /// <summary>
    /// 時刻調整を行うクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class ClockPresenter : PresenterBase<IClockView, ClockFacade, SettingsFolder>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// ClockPresenter
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="view">ビュー</param>
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public ClockPresenter(IClockView view,
            SettingsFolder settings, IEventAggregator events) :
            base(view, new ClockFacade(settings, events), settings, events)
        {
            // On Load, Model.Update starts or stops the time monitor to match the saved
            // ContentType.
            EventAggregator?.GetEvents()?.Load.Subscribe(() => Model.Update());

            // Settings changes are routed by property name to WhenChanged, which acts only on
            // ContentType and Clock.
            Settings.PropertyChanged += (s, e) => WhenChanged(e.PropertyName);

            // The sync runs through Async and is not awaited, so the view stays responsive while
            // the external tool runs. Errors are logged inside ClockFacade.Sync.
            View.Sync += (s, e) => this.Async(() => Model.Sync()).Forget();

            // This is a second subscriber to the same monitor. ClockFacade already stores each
            // offset in Result, and this one passes it to the view.
            Model.Monitor.Subscribe(WhenReceived);
        }

        #endregion

        #region Others

        /* ----------------------------------------------------------------- */
        ///
        /// WhenChanged
        ///
        /// <summary>
        /// 設定項目が変更された時の処理です。
        /// </summary>
        ///
        /// <param name="name">変更された項目</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenChanged(string name)
        {
            switch (name)
            {
                // Switching content may show or hide the clock, so Update starts or stops the
                // monitor accordingly.
                case "ContentType":
                    Model.Update();
                    break;
                // A new server name goes straight to the existing monitor, so later queries use it
                // without the facade being rebuilt.
                case "Clock":
                    Model.Monitor.Server = Settings.Value.Clock.Server;
                    break;
                default:
                    break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// WhenReceived
        ///
        /// <summary>
        /// 時刻情報を受信した際の処理です。
        /// </summary>
        ///
        /// <param name="offset">時刻のずれ</param>
        ///
        /* ----------------------------------------------------------------- */
        private void WhenReceived(TimeSpan offset)
        {
            // The offset is written to the view through Sync. Any exception is logged so it does
            // not escape into the monitor's callback.
            try { Sync(() => View.Offset = offset); }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        }

        #endregion
    }
}
