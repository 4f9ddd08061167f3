/*
 * Starts the widget as a single instance. A process that is not the server hands its command-line
 * arguments to Activator.Publish and quits at once. The server process takes the locator from the
 * XAML resources and registers handlers for command, nowcast and clock messages. Each handler
 * queues its work on the UI dispatcher, because the messages arrive on other threads. The server
 * then creates the tray icon and shows the main window. On exit, the settings are saved and the
 * tray is disposed.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// App
    /// 
    /// <summary>
    /// アプリケーションの開始と、コマンドおよびメッセージの受信を行います。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public partial class App : Application
    {
        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// OnStartup
        /// 
        /// <summary>
        /// 既に起動しているプロセスがあれば引数を渡して終了し、なければ
        /// ウィジェットを表示します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnStartup(StartupEventArgs e)
        {
            // The base startup runs first, so Resources["Locator"] is available below.
            base.OnStartup(e);
            // Only the server instance builds any UI; every other instance forwards its arguments
            // and ends.
            if (!ViewModelLocator.Activator.IsServer)
            {
                ViewModelLocator.Activator.Publish(e.Args);
                Shutdown();
                // Shutdown does not end this method, so the return keeps the setup below from
                // running in the forwarding instance.
                return;
            }

            // Locator must be set before any message arrives, because Execute reads it.
            Locator = (ViewModelLocator)Resources["Locator"];
            // Messages come from the monitors' threads, so each is handled on the UI thread.
            Messenger.Default.Register<CommandMessage>(this, m => Post(() => Execute(m.Command)));
            // The overload of NoticeWindow.Show is chosen by the message type. Tasktray re-sends
            // these same messages when its balloon is clicked, so they land here too.
            Messenger.Default.Register<NowcastMessage>(this, m => Post(() => NoticeWindow.Show(m)));
            Messenger.Default.Register<ClockMessage>(this, m => Post(() => NoticeWindow.Show(m)));

            // Tasktray registers its own receivers in its constructor, after the App's handlers
            // already exist.
            Tasktray   = new Tasktray(Locator);
            // MainWindow is set here rather than by StartupUri, so the forwarding instance never
            // creates a window.
            MainWindow = new MainWindow();
            MainWindow.Show();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// OnExit
        /// 
        /// <summary>
        /// 設定を保存して終了します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        protected override void OnExit(ExitEventArgs e)
        {
            // Null-conditional because a forwarding instance also reaches OnExit while Locator and
            // Tasktray are still null.
            Locator?.ForecastViewModel.Settings.Save();
            Tasktray?.Dispose();
            base.OnExit(e);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        /// 
        /// <summary>
        /// CommandMessage の内容を実行します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void Execute(string command)
        {
            // An unknown command string matches no case and is ignored.
            switch (command)
            {
                // Visible is set before Activate so that a hidden widget is shown and then brought
                // to the front.
                case "show":
                    Locator.ForecastViewModel.Visible = true;
                    MainWindow.Activate();
                    break;
                case "close":
                    Shutdown();
                    break;
                case "settings":
                    // Edits count only while the window is visible; Apply and Cancel clear it.
                    Locator.SettingsViewModel.Visible = true;
                    // ShowDialog blocks inside this dispatched action until the window closes.
                    new SettingsWindow().ShowDialog();
                    break;
                case "version":
                    new VersionWindow().ShowDialog();
                    break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Post
        /// 
        /// <summary>
        /// UI スレッドで非同期に実行します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private void Post(Action action) => Dispatcher.BeginInvoke(action);

        #endregion

        #region Properties
        /// <summary>
        /// Null until OnStartup finishes the server setup.
        /// </summary>
        private ViewModelLocator Locator { get; set; }
        /// <summary>
        /// Created only in the server instance; OnExit disposes it.
        /// </summary>
        private Tasktray Tasktray { get; set; }
        #endregion
    }
}
