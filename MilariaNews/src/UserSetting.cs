/*
 * Holds the program's settings and keeps them in the registry. The constructor reads the install
 * directory and version from the machine-wide key, Load lays per-user values over them from the
 * current user's key, and Save writes those back. Load needs the constructor to have run first: it
 * compares the user's version with the machine's, and its startup check needs the install
 * directory. Times are stored as Unix seconds, intervals as whole seconds, flags as 0 or 1 and
 * enums as their integer codes. Registry failures are traced, not thrown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace MilariaNews
{
    public class UserSetting
    {
        /// <summary>
        /// Subkey path used under both the machine hive and the current-user hive; the value names
        /// below sit inside it.
        /// </summary>
        private static readonly string _RegRoot = "Software\\ZennoNia\\MilariaNews";
        private static readonly string _RegInstallDirectory = "InstallDirectory";
        private static readonly string _RegVersion = "Version";
        private static readonly string _RegActivate = "Activate";
        private static readonly string _RegLastCheckUpdate = "LastCheckUpdate";
        private static readonly string _RegUpdateInterval = "UpdateInterval";
        private static readonly string _RegTransmissionInterval = "TransmissionInterval";
        private static readonly string _RegX = "X";
        private static readonly string _RegY = "Y";
        private static readonly string _RegNotifyNews = "NotifyNews";
        private static readonly string _RegContentType = "ContentType";
        private static readonly string _RegCategory = "Category";
        private static readonly string _RegSortKind = "SortKind";
        private static readonly string _RegLastInformedVersion = "LastInformedVersion";
        /// <summary>
        /// Per-user Windows Run key; the value named below holds the quoted proxy path that is
        /// launched at sign-in.
        /// </summary>
        private static readonly string _RegStartupRoot = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
        private static readonly string _RegStartupName = "MilariaNews";
        private ContentType _type = ContentType.News;
        private Category _category = Category.Top;
        private SortKind _kind = SortKind.Topics;
        private string _install = string.Empty;
        private string _data = string.Empty;
        private string _version = "1.0.0";
        private string _inform = "1.0.0";
        /// <summary>
        /// These defaults stand when the registry has no value: hourly update, ten-minute
        /// transmission, window at (20, 20).
        /// </summary>
        private bool _startup = true;
        private Point _position = new Point(20, 20);
        private bool _news = true;
        private bool _activate = true;
        /// <summary>
        /// MinValue means no update check has been recorded; Load replaces it only with a positive
        /// stored time.
        /// </summary>
        private DateTime _last = DateTime.MinValue;
        private TimeSpan _interval = new TimeSpan(1, 0, 0);
        private TimeSpan _transmission = new TimeSpan(0, 10, 0);

        /// <summary>
        /// Reads only machine-wide values; with no key the install directory stays empty and the
        /// version stays 1.0.0, and an empty install directory later turns startup off.
        /// </summary>
        public UserSetting()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(_RegRoot, false))
                {
                    if (key == null) return;
                    _install = key.GetValue(_RegInstallDirectory, string.Empty) as string;
                    _version = key.GetValue(_RegVersion, "1.0.0") as string;
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }

        public string InstallDirectory { get { return _install; } }

        public string Version { get { return _version; } }

        public bool Startup { get { return _startup; } set { _startup = value; } }

        public Point Position { get { return _position; } set { _position = value; } }

        public bool Activated { get { return _activate; } set { _activate = value; } }

        public bool NotifyNews { get { return _news; } set { _news = value; } }

        public string LastInformedVersion { get { return _inform; } set { _inform = value; } }

        public DateTime LastCheckUpdate { get { return _last; } set { _last = value; } }

        public TimeSpan UpdateInterval { get { return _interval; } set { _interval = value; } }

        public TimeSpan TransmissionInterval { get { return _transmission; } set { _transmission = value; } }

        public ContentType ContentType { get { return _type; } set { _type = value; } }

        public Category Category { get { return _category; } set { _category = value; } }

        public SortKind SortKind { get { return _kind; } set { _kind = value; } }

        #region Method

        /// <summary>
        /// Lays per-user values over the current ones; with no user key it returns before
        /// ReadStartup, so Startup keeps its default of true.
        /// </summary>
        public void Load()
        {
            try
            {
                using (RegistryKey user = Registry.CurrentUser.OpenSubKey(_RegRoot, false))
                {
                    if (user == null) return;
                    var ver = user.GetValue(_RegVersion, string.Empty) as string;
                    // Compared as version numbers. The user value is taken only when it is newer
                    // than the machine value.
                    if (!string.IsNullOrEmpty(ver) && new System.Version(ver).CompareTo(new System.Version(_version)) > 0) _version = ver;
                    var inform = user.GetValue(_RegLastInformedVersion, string.Empty) as string;
                    if (!string.IsNullOrEmpty(inform)) _inform = inform;
                    // Zero or absent keeps the default. A value that is not a 32-bit integer makes
                    // the cast throw, and the catch below then ends loading at that point, so
                    // later values and the startup check are not read.
                    var last = (int) user.GetValue(_RegLastCheckUpdate, 0);
                    if (last > 0) _last = ToDateTime(last);
                    var update = (int) user.GetValue(_RegUpdateInterval, 0);
                    // For example, a stored 3600 gives a one-hour interval.
                    if (update > 0) _interval = new TimeSpan(0, 0, update);
                    var transmit = (int) user.GetValue(_RegTransmissionInterval, 0);
                    if (transmit > 0) _transmission = new TimeSpan(0, 0, transmit);
                    // Each coordinate falls back separately to the current value, so a stored X
                    // alone leaves Y at 20.
                    var x = (int) user.GetValue(_RegX, _position.X);
                    var y = (int) user.GetValue(_RegY, _position.Y);
                    _position = new Point(x, y);
                    // Any nonzero value means true; when the value is absent, the default 1 keeps
                    // the flag on.
                    var activate = (int) user.GetValue(_RegActivate, 1);
                    _activate = (activate != 0);
                    var news = (int) user.GetValue(_RegNotifyNews, 1);
                    _news = (news != 0);
                    // Absent values default to 0, which gives News, Top and Topics; the stored
                    // integer is unboxed straight into the enum.
                    var type = user.GetValue(_RegContentType, 0);
                    if (type != null) _type = (ContentType) type;
                    var category = user.GetValue(_RegCategory, 0);
                    if (category != null) _category = (Category) category;
                    var kind = user.GetValue(_RegSortKind, 0);
                    if (kind != null) _kind = (SortKind) kind;
                }
                // Runs only after the user key was read, and brings the Run entry in line with the
                // install directory.
                ReadStartup();
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }

        /// <summary>
        /// Writes every per-user setting except Version, then updates the Run entry; CreateSubKey
        /// opens the key for writing and creates it if it is missing.
        /// </summary>
        public void Save()
        {
            try
            {
                using (RegistryKey user = Registry.CurrentUser.CreateSubKey(_RegRoot))
                {
                    if (user == null) return;
                    user.SetValue(_RegLastInformedVersion, _inform);
                    // Stored as Unix seconds so that Load can turn it back with ToDateTime.
                    user.SetValue(_RegLastCheckUpdate, ToUnixTime(_last));
                    // The cast drops fractions of a second; ten minutes is saved as 600.
                    user.SetValue(_RegUpdateInterval, (int) _interval.TotalSeconds);
                    user.SetValue(_RegTransmissionInterval, (int) _transmission.TotalSeconds);
                    user.SetValue(_RegX, _position.X);
                    user.SetValue(_RegY, _position.Y);
                    user.SetValue(_RegActivate, (_activate ? 1 : 0));
                    user.SetValue(_RegNotifyNews, (_news ? 1 : 0));
                    user.SetValue(_RegContentType, (int) _type);
                    user.SetValue(_RegCategory, (int) _category);
                    user.SetValue(_RegSortKind, (int) _kind);
                }
                WriteStartup();
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }
        }

        #endregion //Method

        #region PrivateMethod

        /// <summary>
        /// Reads the value as seconds since the Unix epoch in UTC and returns local time; for
        /// example, 86400 gives the epoch plus one day, moved into the local zone.
        /// </summary>
        private DateTime ToDateTime(int unix)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(unix).ToLocalTime();
        }

        /// <summary>
        /// Reverses ToDateTime: converts to UTC first, then counts seconds since the epoch and
        /// drops any fraction.
        /// </summary>
        private int ToUnixTime(DateTime time)
        {
            var epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (int) time.ToUniversalTime().Subtract(epoch).TotalSeconds;
        }

        /// <summary>
        /// Makes Startup follow the Run entry. With no entry, Startup is off. With no install
        /// directory, the entry is deleted and Startup is off. Otherwise Startup is on, and the
        /// entry is rewritten to the quoted proxy path when it differs. The comparison is exact, so
        /// a path that differs only in case is rewritten.
        /// </summary>
        private void ReadStartup()
        {
            // CreateSubKey opens the key writable, which the delete and the rewrite below need.
            using (RegistryKey startup = Registry.CurrentUser.CreateSubKey(_RegStartupRoot))
            {
                var start = startup.GetValue(_RegStartupName, string.Empty) as string;
                if (string.IsNullOrEmpty(start))
                {
                    _startup = false;
                    return;
                }
                if (string.IsNullOrEmpty(InstallDirectory))
                {
                    _startup = false;
                    startup.DeleteValue(_RegStartupName, false);
                    return;
                }
                var proxy = '"' + Path.Combine(InstallDirectory, "MilariaNewsProxy.exe") + '"';
                _startup = true;
                if (start == proxy) return;
                startup.SetValue(_RegStartupName, proxy);
            }
        }

        /// <summary>
        /// Applies Startup to the Run entry; with no install directory the entry is left as it is.
        /// When Startup is on, the quoted proxy path is written only if it differs; when off, an
        /// existing entry is removed.
        /// </summary>
        private void WriteStartup()
        {
            if (string.IsNullOrEmpty(InstallDirectory)) return;
            using (RegistryKey startup = Registry.CurrentUser.CreateSubKey(_RegStartupRoot))
            {
                if (Startup)
                {
                    var start = startup.GetValue(_RegStartupName, string.Empty) as string;
                    var proxy = '"' + Path.Combine(InstallDirectory, "MilariaNewsProxy.exe") + '"';
                    if (start == proxy) return;
                    startup.SetValue(_RegStartupName, proxy);
                }
                else
                {
                    var start = startup.GetValue(_RegStartupName, string.Empty) as string;
                    if (string.IsNullOrEmpty(start)) return;
                    startup.DeleteValue(_RegStartupName, false);
                }
            }
        }

        #endregion //PrivateMethod
    }
}
