/* ------------------------------------------------------------------------- */
///
/// CommandWorker.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Linq;
using Milaria;
using Milaria.Widgets.Conversions;
using Milaria.Log;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// CommandWorker
    ///
    /// <summary>
    /// コマンド処理用のクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class CommandWorker
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// CommandWorker
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public CommandWorker(SettingsFolder settings, IEventAggregator events)
        {
            // CommandOperations.Execute builds a new worker for each command, so no state is
            // carried from one command to the next.
            Settings = settings;
            EventAggregator = events;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Settings
        ///
        /// <summary>
        /// アプリケーション設定を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public SettingsFolder Settings { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// EventAggregator
        ///
        /// <summary>
        /// イベント集約クラスを取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IEventAggregator EventAggregator { get; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        ///
        /// <summary>
        /// コマンドを処理します。
        /// </summary>
        ///
        /// <param name="cmd">コマンド</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Execute(Command cmd)
        {
            // Only Show and Browse act, and each uses only the first argument. Every other command
            // type is written to the debug log and otherwise ignored.
            switch (cmd.Type)
            {
                case CommandType.Show:
                    // With no arguments, FirstOrDefault passes null, and Show returns without
                    // changing anything.
                    Show(cmd.Arguments.FirstOrDefault());
                    break;
                case CommandType.Browse:
                    // With no arguments, null reaches Browse. There the Uri constructor throws and
                    // the exception is logged, so nothing is published.
                    Browse(cmd.Arguments.FirstOrDefault());
                    break;
                default:
                    // The log line holds the command type and all arguments joined by commas. For
                    // example, a Sync command with arguments x and y gives Ignore:Sync, a tab,
                    // then Arguments:x,y.
                    this.LogDebug(string.Format("Ignore:{0}\tArguments:{1}",
                        cmd.Type,
                        string.Join(",", cmd.Arguments.ToArray()))
                    );
                    break;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Show
        ///
        /// <summary>
        /// ContentType を切り替えます。
        /// </summary>
        ///
        /// <param name="type">ContentType を表す文字列</param>
        ///
        /* ----------------------------------------------------------------- */
        private void Show(string type)
        {
            // Parse errors and failures from the settings or event calls are all logged here, so a
            // malformed command does not propagate to whoever delivered it.
            try
            {
                if (string.IsNullOrEmpty(type)) return;

                // Parsing ignores case, so "weather" and "Weather" give the same value. An unknown
                // name throws ArgumentException, which the catch below logs.
                var content = (ContentType)Enum.Parse(typeof(ContentType), type, true);
                // Values that IsValidContent rejects are dropped without touching the settings.
                if (!content.IsValidContent()) return;

                // Settings is never stored as the current content. It only raises the event that
                // MainPresenter answers by opening the settings dialog.
                if (content.IsContent(ContentType.Settings))
                {
                    EventAggregator.GetEvents().Settings.Publish();
                }
                else
                {
                    // When the requested content includes LogoL, LogoS is also set, so the stored
                    // value carries both flags.
                    if (content.IsContent(ContentType.LogoL)) content |= ContentType.LogoS;
                    // Presenters listening for a ContentType change on the settings react to this
                    // assignment by reselecting the menu item, starting or stopping the clock
                    // monitor, and loading the matching page.
                    Settings.Value.ContentType = content;
                }
            }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Browse
        ///
        /// <summary>
        /// ブラウザにリンク先を開かせます。
        /// </summary>
        ///
        /// <param name="url">リンク先を表す URL</param>
        ///
        /* ----------------------------------------------------------------- */
        private void Browse(string url)
        {
            // A null, empty or relative string makes new Uri throw. The exception is logged and
            // nothing is published.
            try { EventAggregator.GetEvents().Browse.Publish(new Uri(url)); }
            catch (Exception err) { this.LogWarn(err.ToString()); }
        }

        #endregion
    }

    /* --------------------------------------------------------------------- */
    ///
    /// CommandOperations
    ///
    /// <summary>
    /// Command クラスの機能を拡張するクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class CommandOperations
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Execute
        ///
        /// <summary>
        /// コマンドを処理します。
        /// </summary>
        ///
        /// <param name="cmd">コマンド</param>
        /// <param name="settings">アプリケーション設定</param>
        /// <param name="events">イベント集約クラス</param>
        ///
        /* ----------------------------------------------------------------- */
        public static void Execute(this Command cmd,
            SettingsFolder settings, IEventAggregator events) =>
            new CommandWorker(settings, events).Execute(cmd);
    }
}
