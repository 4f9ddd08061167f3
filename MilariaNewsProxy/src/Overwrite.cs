/*
 * Applies a pending update that is recorded under a per-user registry key. IsRequired reports
 * whether that key exists. Invoke reads the folder named in the key's UpdateDirectory value,
 * copies that folder's files up into its parent folder, deletes the folder, and then deletes the
 * key.
 */
using Microsoft.Win32;
using System.IO;

namespace Milaria.Services.Widgets.Proxy
{
    public static class Overwrite
    {
        public static void Invoke()
        {
            Invoke(GetDefaultName());
        }

        public static void Invoke(string name)
        {
            using (var subkey = Registry.CurrentUser.OpenSubKey(GetSubkeyName(name), false))
            {
                if (subkey == null) return;
                // A missing or non-string value yields null, which Move ignores, so the key is
                // still deleted below.
                Move(subkey.GetValue("UpdateDirectory") as string);
            }

            // The key was opened read-only and its handle is closed by now, so deleting it here
            // does not conflict with that handle.
            Registry.CurrentUser.DeleteSubKeyTree(GetSubkeyName(name));
        }

        public static bool IsRequired()
        {
            return IsRequired(GetDefaultName());
        }

        public static bool IsRequired(string name)
        {
            using (var subkey = Registry.CurrentUser.OpenSubKey(GetSubkeyName(name), false))
            {
                return subkey != null;
            }
        }

        private static void Move(string src)
        {
            if (string.IsNullOrEmpty(src)) return;

            var dest = Path.GetDirectoryName(src);
            foreach (var file in Directory.GetFiles(src))
            {
                var name = Path.GetFileName(file);
                File.Copy(file, Path.Combine(dest, name), true);
            }
            // Removed only once every file is copied: a failed copy keeps the folder and the key,
            // so the update is tried again at the next start.
            if (Directory.Exists(src)) Directory.Delete(src, true);
        }

        private static string GetSubkeyName(string name) =>
            $@"Software\{name}\AutoUpdate";

        private static string GetDefaultName() =>
            @"ZennoNia\MilariaNews";
    }
}
