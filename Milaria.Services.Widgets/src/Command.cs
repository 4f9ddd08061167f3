/*
 * Turns a launch request into a command type plus an argument list, from either of two sources.
 * The sequence constructor takes the first token as the type name and the remaining tokens as
 * arguments, and marks the command as a notice. The URI constructor reads the type from the host
 * of a cmd URI and the arguments from its path segments and query; any other scheme becomes a
 * Browse command carrying the whole URI. TryParse wraps Enum.Parse so that an unrecognized name
 * leaves Type at Unknown, and ToArray and ToString put the type name back in front of the
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// Command
    ///
    /// <summary>
    /// コマンドライン引数には、起動するアプリケーションの種類、
    /// bool 値が false の時に通知を抑制するための値、および
    /// 抑制するか否かを表す bool 値から構成されます。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class Command
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        /// 
        /// <summary>
        /// コマンドライン引数から初期化します。
        /// </summary>
        ///
        /// <param name="args">コマンドライン引数</param>
        /// 
        /* ----------------------------------------------------------------- */
        public Command(IEnumerable<string> args)
        {
            // First throws on an empty sequence, so at least one element is required. With SHOW a
            // b, the case-insensitive parse gives Show and the arguments a and b; an unrecognized
            // first token leaves Type at Unknown.
            if (TryParse(args.First(), true, out var dest)) Type = dest;
            // Only this constructor sets Notice; a command built from a URI keeps false.
            Notice  = true;
            _args   = args.Skip(1).ToList();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        ///
        /// <summary>
        /// Custom URI scheme から初期化します。
        /// </summary>
        ///
        /// <param name="uri">Custom URI</param>
        /// 
        /* ----------------------------------------------------------------- */
        public Command(Uri uri)
        {
            if (uri.Scheme == "cmd" && TryParse(uri.Host, true, out var type)) Type = type;
            else if (uri.Scheme == "cmd") Type = CommandType.Unknown;
            else
            {
                // Any scheme other than cmd, such as https, is passed on whole as the single
                // argument of a Browse command, and the early return skips CreateArguments.
                Type = CommandType.Browse;
                _args = new List<string> { uri.ToString() };
                return;
            }

            _args = CreateArguments(uri);
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Type
        ///
        /// <summary>
        /// コマンドの種類を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public CommandType Type { get; } = CommandType.Unknown;

        /* ----------------------------------------------------------------- */
        ///
        /// Arguments
        ///
        /// <summary>
        /// コマンドライン引数を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public IEnumerable<string> Arguments => _args;

        /* ----------------------------------------------------------------- */
        ///
        /// Notice
        ///
        /// <summary>
        /// コマンドライン引数から生成された (通知から実行された) かどうかを
        /// 示す値を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public bool Notice { get; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// ToString
        /// 
        /// <summary>
        /// 文字列表現に変換します。
        /// </summary>
        /// 
        /// <returns>文字列表現</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public override string ToString() => string.Join(" ", ToArray());

        /* ----------------------------------------------------------------- */
        ///
        /// ToArray
        /// 
        /// <summary>
        /// コマンドライン引数に変換します。
        /// </summary>
        /// 
        /// <returns>コマンドライン引数</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public string[] ToArray() => new[] { Type.ToString() }.Concat(Arguments).ToArray();

        /* ----------------------------------------------------------------- */
        ///
        /// CreateArguments
        /// 
        /// <summary>
        /// Custom URI scheme からコマンドラインを構成する引数リストを
        /// 作成します。
        /// </summary>
        /// 
        /// <param name="uri">Custom URI</param>
        /// 
        /// <returns>コマンドライン引数</returns>
        ///
        /* ----------------------------------------------------------------- */
        private IList<string> CreateArguments(Uri uri)
        {
            var result = new List<string>();

            // AbsolutePath is a lone slash when the URI has no path. Empty segments from doubled
            // or trailing slashes are dropped, so /a//b/ gives a and b, and segments stay in their
            // escaped form.
            if (uri.AbsolutePath.Length > 1) // "/" よりも長い場合
            {
                foreach (var arg in uri.AbsolutePath.Split('/'))
                {
                    if (!string.IsNullOrEmpty(arg)) result.Add(arg);
                }
            }

            if (uri.Query.Length > 1) // "?" よりも長い場合
            {
                // The query, minus its leading question mark, is kept as one argument and is not
                // split on ampersands.
                result.Add(uri.Query.Substring(1));
            }

            return result;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// TryParse
        /// 
        /// <summary>
        /// CommandType.Parse または
        /// CommandType.TryParse は、PCL のターゲットとなっている .NET
        /// Framework のバージョンには存在しないので這う這うの体で実装した
        /// メソッドです。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        private bool TryParse(string src, bool ignoreCase, out CommandType dest)
        {
            try
            {
                // Enum.Parse also accepts numeric strings and comma-separated names, so such input
                // parses successfully as well.
                dest = (CommandType)Enum.Parse(typeof(CommandType), src, ignoreCase);
                return true;
            }
            catch (Exception) { }

            // The out parameter must be assigned on failure too; both constructors only copy dest
            // when the result is true, so this Show value never reaches Type.
            dest = CommandType.Show;
            return false;
        }

        #endregion

        #region Fields
        private IList<string> _args;
        #endregion
    }
}
