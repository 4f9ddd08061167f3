/*
 * Base class for view models that turn user actions into messenger traffic instead of acting on
 * them directly. Each command property creates a RelayCommand on its first read and keeps it in a
 * backing field. When run, that command publishes a CommandMessage whose only payload is a fixed
 * string. The protected Send overloads also publish TasktrayMessage instances for balloon
 * notifications. Derived view models share the SettingsFolder passed to the constructor and use
 * Send to report events to receivers on the view model's messenger.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// BasicViewModel
    /// 
    /// <summary>
    /// 汎用的なコマンドを実装した ViewModel です。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public abstract class BasicViewModel : ViewModelBase
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// BasicViewModel
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="settings">ユーザ設定</param>
        /* ----------------------------------------------------------------- */
        public BasicViewModel(SettingsFolder settings) { Settings = settings; }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        /// 
        /// <summary>
        /// ユーザ設定を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public SettingsFolder Settings { get; }

        /* --------------------------------------------------------------------- */
        ///
        /// Show
        /// 
        /// <summary>
        /// ウィンドウを表示するコマンドを取得します。
        /// </summary>
        /// 
        /* --------------------------------------------------------------------- */
        public ICommand Show
        {
            // Lazy creation means a binding gets the same command object on every read. The
            // command sends "show" with no parameter, so a receiver can tell commands apart only
            // by that string.
            get
            {
                if (_show != null) return _show;
                _show = new RelayCommand(() => Send("show"));
                return _show;
            }
        }
        private ICommand _show;

        /* --------------------------------------------------------------------- */
        ///
        /// Close
        /// 
        /// <summary>
        /// 終了するコマンドを取得します。
        /// </summary>
        /// 
        /* --------------------------------------------------------------------- */
        public ICommand Close
        {
            // Uses the same cached pattern as Show and publishes "close".
            get
            {
                if (_close != null) return _close;
                _close = new RelayCommand(() => Send("close"));
                return _close;
            }
        }
        private ICommand _close;

        /* --------------------------------------------------------------------- */
        ///
        /// ShowSettings
        /// 
        /// <summary>
        /// 環境設定を表示するコマンドを取得します。
        /// </summary>
        /// 
        /* --------------------------------------------------------------------- */
        public ICommand ShowSettings
        {
            // Publishes "settings". This view model does not open any window itself.
            get
            {
                if (_showSettings != null) return _showSettings;
                _showSettings = new RelayCommand(() => Send("settings"));
                return _showSettings;
            }
        }
        private ICommand _showSettings;

        /* --------------------------------------------------------------------- */
        ///
        /// ShowVersion
        /// 
        /// <summary>
        /// バージョン情報を表示するコマンドを取得します。
        /// </summary>
        /// 
        /* --------------------------------------------------------------------- */
        public ICommand ShowVersion
        {
            // Uses the same cached RelayCommand pattern and publishes "version".
            get
            {
                if (_showVersion != null) return _showVersion;
                _showVersion = new RelayCommand(() => Send("version"));
                return _showVersion;
            }
        }
        private ICommand _showVersion;

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// Send
        /// 
        /// <summary>
        /// コマンドを送信します。
        /// </summary>
        /// 
        /// <param name="command">コマンドの内容</param>
        /* ----------------------------------------------------------------- */
        protected void Send(string command)
        {
            // MessengerInstance is the messenger that ViewModelBase exposes. The message reaches
            // receivers registered for CommandMessage on that messenger.
            MessengerInstance.Send(new CommandMessage(command));
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Send
        /// 
        /// <summary>
        /// バルーンヘルプで表示するメッセージを送信します。
        /// </summary>
        /// 
        /// <param name="content">任意の内容</param>
        /// <param name="notification">バルーンヘルプの説明部分の文字列</param>
        /* ----------------------------------------------------------------- */
        protected void Send<T>(T content, string notification)
        {
            // Shorthand that fills the balloon title with the localized TitleInformation resource.
            // A call such as Send(value, text) shows that fixed title above text.
            Send(content, Properties.Resources.TitleInformation, notification);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Send
        /// 
        /// <summary>
        /// バルーンヘルプで表示するメッセージを送信します。
        /// </summary>
        /// 
        /// <param name="content">任意の内容</param>
        /// <param name="title">バルーンヘルプのタイトル部分の文字列</param>
        /// <param name="notification">バルーンヘルプの説明部分の文字列</param>
        /* ----------------------------------------------------------------- */
        protected void Send<T>(T content, string title, string notification)
        {
            // The message's type argument follows T. A receiver must register for TasktrayMessage
            // with the matching content type to get it.
            MessengerInstance.Send(new TasktrayMessage<T>(content, title, notification));
        }

        #endregion
    }
}
