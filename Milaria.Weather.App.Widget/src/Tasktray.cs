using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GalaSoft.MvvmLight.Messaging;
using Milaria.Log;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// Tasktray
    /// 
    /// <summary>
    /// タスクトレイのアイコンです。TasktrayMessage をバルーンで表示し、
    /// クリックされたときにその内容を開きます。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public sealed class Tasktray : IDisposable
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// Tasktray
        /// 
        /// <summary>
        /// アイコンを表示し、各メッセージの受信を開始します。
        /// </summary>
        /// 
        /// <remarks>
        /// The view model, which starts the monitors, is resolved only at a click, so the tray
        /// receives before the monitors can send.
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public Tasktray(ViewModelLocator locator)
        {
            _icon = new NotifyIcon { Icon = SystemIcons.Information, Text = "Weather", Visible = true };
            _icon.MouseClick += (s, e) => locator.ForecastViewModel.Show.Execute(null);
            _icon.BalloonTipClicked += (s, e) => this.LogWarn(() => _clicked?.Invoke());

            // The minimize notice (empty content) and the update message (its address).
            Register<string>(x => { if (!string.IsNullOrEmpty(x)) Process.Start(x); });
            // The announcement opens its page.
            Register<Uri>(x => Process.Start(x.ToString()));
            // Nowcast and clock notices open their windows.
            Register<NowcastMessage>(x => Messenger.Default.Send(x));
            Register<ClockMessage>(x => Messenger.Default.Send(x));
        }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Dispose
        /// 
        /// <summary>
        /// メッセージの受信を終了し、アイコンを消去します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public void Dispose()
        {
            Messenger.Default.Unregister(this);
            _icon.Dispose();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Register
        /// 
        /// <summary>
        /// TasktrayMessage(T) をバルーンで表示し、クリックされたときに
        /// clicked を実行するように登録します。
        /// </summary>
        /// 
        /// <remarks>
        /// The receiver captures clicked, so it is kept alive: the messenger holds it only weakly
        /// otherwise, and it would be gone after the first garbage collection.
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        private void Register<T>(Action<T> clicked) =>
            Messenger.Default.Register<TasktrayMessage<T>>(this, m => System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _clicked = () => clicked(m.Content);
                _icon.ShowBalloonTip(10000, m.Title, m.Notification, ToolTipIcon.Info);
            })), true);

        #endregion

        #region Fields
        private readonly NotifyIcon _icon;
        private Action _clicked;
        #endregion
    }
}
