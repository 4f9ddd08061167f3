/*
 * Extension methods that load and save a value of type T under HKEY_CURRENT_USER, using the
 * SettingsFolder's Path as the key name, with an optional subkey appended. Load and Save both
 * build the name with GetSubKeyName, open the key and pass it to
 * Milaria.Settings.SettingsOperator, which reads or writes the value. A using block disposes the
 * key afterwards. Any exception is logged as a warning on src rather than rethrown, so Load
 * returns default(T) and Save returns with no sign of failure.
 */
using Milaria.Log;
using Milaria.Settings;
using Microsoft.Win32;
using System;

namespace Milaria.Services.Widgets
{
    /* --------------------------------------------------------------------- */
    ///
    /// SettingsOperator
    /// 
    /// <summary>
    /// RegistryKey オブジェクトを介して操作を行う拡張メソッドを定義する
    /// クラスです。
    /// </summary>
    ///
    /* --------------------------------------------------------------------- */
    public static class SettingsOperator
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Load
        /// 
        /// <summary>
        /// T 型のオブジェクトを読み込みます。
        /// item が存在しない場合は、T 型の規定値を返却します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static T Load<T>(this SettingsFolder src)
            => Load<T>(src, string.Empty);

        /* ----------------------------------------------------------------- */
        ///
        /// Load
        ///
        /// <summary>
        /// T 型のオブジェクトを読み込みます。
        /// item が存在しない場合は、T 型の規定値を返却します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static T Load<T>(this SettingsFolder src, string subkey)
        {
            // Exceptions from opening the key or reading from it are caught below, so the caller
            // gets default(T) instead of an exception.
            try
            {
                // A null or empty subkey gives src.Path unchanged. With Path "Software\App" and
                // subkey "Window", the name is "Software\App\Window".
                var name = GetSubKeyName(src, subkey);
                // The key is opened read-only. OpenSubKey returns null when the key does not
                // exist, and that null is passed as-is to the library Load.
                using (var registry = Registry.CurrentUser.OpenSubKey(name, false))
                {
                    return Milaria.Settings.SettingsOperator.Load<T>(registry);
                }
            }
            catch (Exception err) { src.LogWarn(err.ToString(), err); }

            // This line is reached only after a caught exception. For reference types the result
            // is null, so callers must check for it.
            return default(T);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Save
        /// 
        /// <summary>
        /// T 型のオブジェクトを保存します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static void Save<T>(this SettingsFolder src, T value)
            => Save(src, string.Empty, value);

        /* ----------------------------------------------------------------- */
        ///
        /// Save
        ///
        /// <summary>
        /// T 型のオブジェクトを保存します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public static void Save<T>(this SettingsFolder src, string subkey, T value)
        {
            // As in Load, any exception is logged on src and not propagated.
            try
            {
                var name = GetSubKeyName(src, subkey);
                // CreateSubKey opens the key for writing and creates it, along with any missing
                // parent keys, so Save works even when nothing has been stored before.
                using (var registry = Registry.CurrentUser.CreateSubKey(name))
                {
                    // How the value's members are written into the key is left to the library
                    // Save. The key is disposed once that call returns.
                    Milaria.Settings.SettingsOperator.Save(registry, value);
                }
            }
            catch (Exception err) { src.LogWarn(err.ToString(), err); }
        }

        /* ----------------------------------------------------------------- */
        ///
        /// GetSubKeyName
        /// 
        /// <summary>
        /// サブキー名を取得します。
        /// </summary>
        /// 
        /// <remarks>
        /// subkey が空文字ならば SettingsFolder で指定されたキー名を
        /// そのまま返却します。
        /// </remarks>
        ///
        /* ----------------------------------------------------------------- */
        private static string GetSubKeyName(SettingsFolder src, string subkey)
            => string.IsNullOrEmpty(subkey) ? src.Path : $@"{src.Path}\{subkey}";
    }
}
