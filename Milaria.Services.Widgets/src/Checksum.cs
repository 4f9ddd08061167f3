/*
 * Computes a salted MD5 digest of a file's contents and formats it as lowercase hex. Compute
 * streams the file through MD5 in 1024-byte chunks and then feeds the ASCII bytes of Salt as the
 * final block, so the digest is MD5 of the file bytes followed by the salt bytes. ComputeString
 * calls Compute and turns the 16-byte result into a 32-character string. The salt is fixed per
 * instance by the constructor, so instances with different salts give different digests for the
 * same file.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// Checksum
    ///
    /// <summary>
    /// MD5 値に基づくチェックサム値を計算するためのクラスです。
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
        /// <param name="salt">ソルト値</param>
        /// 
        /* ----------------------------------------------------------------- */
        public Checksum(string salt) => Salt = salt;

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Salt
        ///
        /// <summary>
        /// ソルト値を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Salt { get; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Compute
        ///
        /// <summary>
        /// 指定されたファイルのチェックサム値をバイト配列として計算します。
        /// </summary>
        /// 
        /// <param name="path">ファイルの入力パス</param>
        /// 
        /// <returns>チェックサム値</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public byte[] Compute(string path)
        {
            // A missing path yields null rather than an exception, and ComputeString turns that
            // null into an empty string.
            if (!File.Exists(path)) return null;

            using (var src = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
            using (var md5 = new MD5CryptoServiceProvider())
            {
                // ReadBytes returns a shorter array for the last chunk and an empty array at end
                // of stream, which ends the loop; a 2500-byte file is hashed as chunks of 1024,
                // 1024 and 452 bytes.
                for (byte[] buffer; (buffer = src.ReadBytes(1024)) != null && buffer.Length > 0;)
                {
                    // Passing null as the output buffer only updates the hash state without
                    // copying the input anywhere.
                    md5.TransformBlock(buffer, 0, buffer.Length, null, 0);
                }
                var salt = Encoding.ASCII.GetBytes(Salt);
                // The salt must go in TransformFinalBlock after all file data, because Hash is
                // only available once the final block has been processed and reading it earlier
                // would throw.
                md5.TransformFinalBlock(salt, 0, salt.Length);
                return md5.Hash;
            }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// ComputeString
        ///
        /// <summary>
        /// 指定されたファイルのチェックサム値を文字列で取得します。
        /// </summary>
        /// 
        /// <param name="path">ファイルの入力パス</param>
        /// 
        /// <returns>チェックサム値</returns>
        /// 
        /* ----------------------------------------------------------------- */
        public string ComputeString(string path)
        {
            var chk = Compute(path);
            if (chk == null || chk.Length == 0) return string.Empty;

            var hex = new StringBuilder();
            // Each byte becomes two lowercase hex digits, so 10 becomes 0a and 255 becomes ff.
            foreach (var item in chk) hex.Append(item.ToString("x2"));
            return hex.ToString();
        }

        #endregion
    }
}
