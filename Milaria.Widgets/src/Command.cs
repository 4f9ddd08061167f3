/*
 * Represents a command as a CommandType plus an ordered list of string arguments. It can be built
 * from a type and an argument list, from a token sequence whose first token names the type, or
 * from a URI. A cmd-scheme URI takes its type from the host and its arguments from the path
 * segments and the query. Any other URI becomes a Url command that carries the full URI text.
 * ToArray and ToString turn the command back into a type-first token sequence. The arguments are
 * copied on construction and exposed only as an enumerable.
 */
using System;
using System.Linq;

namespace Milaria.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// Command
    ///
    /// <summary>
    /// 独自仕様のコマンドを表すクラスです。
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
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="type">コマンド種別</param>
        ///
        /* ----------------------------------------------------------------- */
        public Command(CommandType type) : this(type, new System.Collections.Generic.List<string>()) { }

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="type">コマンド種別</param>
        /// <param name="args">引数一覧</param>
        ///
        /* ----------------------------------------------------------------- */
        public Command(CommandType type, System.Collections.Generic.IEnumerable<string> args)
        {
            Type = type;
            // ToList copies the caller's sequence, so later changes to that sequence do not alter
            // this command.
            _args = args.ToList();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="args">コマンド引数群</param>
        ///
        /* ----------------------------------------------------------------- */
        public Command(System.Collections.Generic.IEnumerable<string> args)
        {
            // The first token names the type and is matched case-insensitively by Enum.Parse. An
            // empty sequence makes First throw, and an unknown name makes Parse throw. For
            // example, the tokens URL, a, b give Type Url with arguments a and b.
            Type = (CommandType)Enum.Parse(typeof(CommandType), args.First(), true);
            _args = args.Skip(1).ToList();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Command
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /// <param name="uri">コマンド引数を含む文字列</param>
        ///
        /* ----------------------------------------------------------------- */
        public Command(Uri uri)
        {
            // Uri reports its scheme in lowercase, so the exact comparison with cmd also matches a
            // scheme written in capitals.
            if (uri.Scheme == "cmd")
            {
                // Uri also reports the host in lowercase, which the ignore-case parse accepts. For
                // example, a cmd URI with host url, path /a/b and query ?x=1 gives Type Url and
                // arguments a, b and x=1.
                Type  = (CommandType)Enum.Parse(typeof(CommandType), uri.Host, true);
                _args = CreateArguments(uri);
            }
            else
            {
                // Any non-cmd URI is kept whole as the single argument, in the form Uri.ToString
                // produces.
                Type  = CommandType.Url;
                _args = new System.Collections.Generic.List<string> { uri.ToString() };
            }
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
        public CommandType Type { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Arguments
        ///
        /// <summary>
        /// 引数一覧を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public System.Collections.Generic.IEnumerable<string> Arguments { get { return _args; } }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// ToString
        /// 
        /// <summary>
        /// オブジェクトを表す文字列を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public override string ToString() { return string.Join(" ", ToArray()); }

        /* ----------------------------------------------------------------- */
        ///
        /// ToArray
        /// 
        /// <summary>
        /// オブジェクトを配列に変換します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string[] ToArray()
        {
            // The type name comes first, then the arguments in order. ToString joins these with
            // single spaces, so a Url command with arguments a and b prints as Url a b.
            return new[] { Type.ToString() }.Concat(Arguments).ToArray();
        }

        /* ----------------------------------------------------------------- */
        ///
        /// CreateArguments
        /// 
        /// <summary>
        /// 引数を作成します。
        /// </summary>
        ///
        /// <param name="uri">Arguments の作成に使用する URI</param>
        /// 
        /* ----------------------------------------------------------------- */
        private System.Collections.Generic.IList<string> CreateArguments(Uri uri)
        {
            var dest = new System.Collections.Generic.List<string>();

            // A bare / path has length 1 and contributes no arguments.
            if (uri.AbsolutePath.Length > 1)
            {
                // Splitting on / and skipping empty pieces drops the leading slash and any doubled
                // or trailing slashes, so /a//b/ yields a and b. Segments keep the escaped form
                // that AbsolutePath returns.
                var args = uri.AbsolutePath.Split('/');
                foreach (var arg in args)
                {
                    if (!string.IsNullOrEmpty(arg)) dest.Add(arg);
                }
            }

            // Query includes its leading ?, so a length above 1 means the query is not empty. The
            // query is added whole, without splitting on &, as the last argument.
            if (uri.Query.Length > 1) dest.Add(uri.Query.Substring(1));
            return dest;
        }

        #endregion

        #region Fields
        private System.Collections.Generic.IList<string> _args = null;
        #endregion
    }
}
