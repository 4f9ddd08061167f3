/*
 * Adds extension methods on SettingsFolder that read and write a typed value in the current user's
 * registry hive, under Software\ followed by the folder's Location and an optional subkey. For a
 * Location of A\B and subkey News the key is Software\A\B\News, and a null or empty subkey uses
 * Software\A\B itself. The conversion itself is left to Formatter. Both directions log any
 * exception as a warning and swallow it, so a failed Save is silent and a failed Load returns
 * default(T).
 */
using System;
using Milaria.DataContract;
using Milaria.Log;
using Microsoft.Win32;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsExtension
    ///
    /// <summary>
    /// SettingsFolder のための拡張メソッドです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public static class SettingsExtension
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Load
        ///
        /// <summary>
        /// レジストリの値を読み込みます。
        /// </summary>
        /// 
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <typeparam name="T">値の型</typeparam>
        /// 
        /// <returns>読み込んだ値</returns>
        /* ----------------------------------------------------------------- */
        public static T Load<T>(this SettingsFolder src) =>
            Load<T>(src, string.Empty);

        /* ----------------------------------------------------------------- */
        ///
        /// Load
        ///
        /// <summary>
        /// レジストリの値を読み込みます。
        /// </summary>
        /// 
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="subkey">サブキー名</param>
        /// <typeparam name="T">値の型</typeparam>
        /// 
        /// <returns>読み込んだ値</returns>
        /* ----------------------------------------------------------------- */
        public static T Load<T>(this SettingsFolder src, string subkey)
        {
            try
            {
                // Load and Save both build the key name through GetSubKeyName, so a value is read
                // back from the same key it was written to.
                var name = GetSubKeyName(src, subkey);
                // The key is opened read-only; OpenSubKey returns null when the key does not
                // exist, and that null is what Formatter.Deserialize receives.
                using (var key = Registry.CurrentUser.OpenSubKey(name, false))
                {
                    return Formatter.Deserialize<T>(key);
                }
            }
            catch (Exception err) { src.LogWarn(err); }
            // Reached only after an exception. default(T) is null for reference types such as
            // Settings and zero or false for value types, so callers must expect it.
            return default;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Save
        ///
        /// <summary>
        /// レジストリの値を上書きします。
        /// </summary>
        /// 
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="value">保存する値</param>
        /// <typeparam name="T">値の型</typeparam>
        /* ----------------------------------------------------------------- */
        public static void Save<T>(this SettingsFolder src, T value) =>
            Save(src, string.Empty, value);

        /* ----------------------------------------------------------------- */
        ///
        /// Save
        ///
        /// <summary>
        /// レジストリの値を上書きします。
        /// </summary>
        /// 
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="value">保存する値</param>
        /// <param name="subkey">サブキー名</param>
        /// <typeparam name="T">値の型</typeparam>
        /* ----------------------------------------------------------------- */
        public static void Save<T>(this SettingsFolder src, string subkey, T value)
        {
            try
            {
                var name = GetSubKeyName(src, subkey);
                // CreateSubKey opens the key for writing, creating it and any missing parent keys
                // if needed.
                using (var dest = Registry.CurrentUser.CreateSubKey(name))
                {
                    Formatter.Serialize(dest, value);
                }
            }
            catch (Exception err) { src.LogWarn(err); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// GetSubKeyName
        /// 
        /// <summary>
        /// サブキーの名前を取得します。
        /// </summary>
        /// 
        /// <param name="src">SettingsFolder オブジェクト</param>
        /// <param name="subkey">サブキー</param>
        /// 
        /* ----------------------------------------------------------------- */
        private static string GetSubKeyName(SettingsFolder src, string subkey) =>
            string.IsNullOrEmpty(subkey) ?
            @"Software\" + src.Location :
            @"Software\" + src.Location + @"\" + subkey;
    }
}
