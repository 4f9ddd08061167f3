/*
 * Computes an MD5 digest over a file's bytes followed by the ASCII bytes of a salt, and returns it
 * either as raw bytes or as a lowercase hex string. Compute streams the file into the hash in
 * fixed-size chunks and finishes with the salt. ComputeString formats whatever Compute returns.
 * Salt is the only state; it is read on every call, so changing it affects later computations. The
 * parameterless constructor supplies an empty salt.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Milaria.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// Checksum
    ///
    /// <summary>
    /// チェックサムに関する処理を行うクラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public class Checksum
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// Checksum
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Checksum() : this(string.Empty) { }

        /* ----------------------------------------------------------------- */
        ///
        /// Checksum
        ///
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Checksum(string salt)
        {
            Salt = salt;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Salt
        ///
        /// <summary>
        /// ソルトを取得または設定します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public string Salt { get; set; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Compute
        ///
        /// <summary>
        /// 指定されたファイルに対するチェックサムの値を計算します。
        /// </summary>
        ///
        /// <param name="path">ファイルのパス</param>
        /// 
        /// <returns>
        /// チェックサムを表す byte 配列。
        /// </returns>
        /// 
        /* ----------------------------------------------------------------- */
        public byte[] Compute(string path)
        {
            // A path that File.Exists rejects yields null instead of an exception; ComputeString
            // turns that null into an empty string.
            if (!File.Exists(path)) return null;

            using (var s = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (var r = new BinaryReader(s))
            using (var hash = new MD5CryptoServiceProvider())
            {
                // Reads 1024 bytes at a time, so a large file is never held in memory whole. Each
                // chunk goes in through TransformBlock, and passing null as its output buffer
                // skips copying the input out.
                while (true)
                {
                    var buff = r.ReadBytes(1024);
                    // ReadBytes returns an empty array at end of stream, which ends the loop. A
                    // file whose length is an exact multiple of 1024 takes one extra empty read to
                    // stop.
                    if (buff == null || buff.Length == 0) break;
                    hash.TransformBlock(buff, 0, buff.Length, null, 0);
                }

                // The salt has to go in through TransformFinalBlock after every file chunk. The
                // digest then covers file bytes followed by salt bytes, and Hash becomes available
                // only once the final block has been processed.
                var salt = Encoding.ASCII.GetBytes(Salt);
                hash.TransformFinalBlock(salt, 0, salt.Length);
                return hash.Hash;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ComputeString
        ///
        /// <summary>
        /// 指定されたファイルに対するチェックサムの値を文字列に変換します。
        /// </summary>
        ///
        /// <param name="path">ファイルのパス</param>
        /// 
        /// <returns>
        /// チェックサムを表す文字列。
        /// </returns>
        /// 
        /* ----------------------------------------------------------------- */
        public string ComputeString(string path)
        {
            var src = Compute(path);
            if (src == null || src.Length == 0) return string.Empty;

            var dest = new StringBuilder();
            // Each byte becomes two lowercase hex digits through "x2", so the 16-byte MD5 result
            // gives a 32-character string; for example, byte 0x0A renders as 0a.
            foreach (var b in src) dest.Append(b.ToString("x2"));
            return dest.ToString();
        }

        #endregion
    }
}
