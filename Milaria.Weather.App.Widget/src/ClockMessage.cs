/*
 * Immutable message carrying a measured difference between the system clock and a time signal,
 * together with the NTP server used and the point its balloon should show at. The constructor
 * fixes the offset, the server name and the balloon centre X and Y. Path and Url are computed
 * values rather than constructor inputs. Path is rebuilt on each read from the folder of the entry
 * assembly, so the helper program has to sit next to the running executable.
 */
using System.IO;
using System.Reflection;
using Milaria;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// ClockMessage
    /// 
    /// <summary>
    /// 時報取得を行うためのメッセージです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class ClockMessage : GalaSoft.MvvmLight.Messaging.MessageBase
    {
        /* ----------------------------------------------------------------- */
        ///
        /// ClockMessage
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public ClockMessage(System.TimeSpan offset, int x, int y, string server)
        {
            // All four values are set only here, so a message cannot change after it has been
            // sent.
            Offset = offset;
            X      = x;
            Y      = y;
            Server = server;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Offset
        /// 
        /// <summary>
        /// システム時刻と時報との差を示す TimeSpan オブジェクトを
        /// 取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public System.TimeSpan Offset { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Path
        /// 
        /// <summary>
        /// 時刻補助プログラムのパスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Path
        {
            // Joins the entry assembly's directory with a fixed file name. For an executable in
            // C:\App the result is C:\App\ClockAdjuster.exe.
            get { return System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location),
                "ClockAdjuster.exe"
            ); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Server
        /// 
        /// <summary>
        /// NTP サーバ名を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Server { get; }


        /* ----------------------------------------------------------------- */
        ///
        /// Url
        /// 
        /// <summary>
        /// 時報に関する情報を表示するページの URL を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Url => "http://xml.forecast-feed.example/nowcast_clock.php";

        /* ----------------------------------------------------------------- */
        ///
        /// X/Y
        /// 
        /// <summary>
        /// 吹き出しの中心部分の座標を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public int X { get; }
        /// <summary>
        /// Plain integers stored as given, with no check against screen bounds.
        /// </summary>
        public int Y { get; }
    }
}
