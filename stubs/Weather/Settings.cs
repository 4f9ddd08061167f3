// Stand-in for the maker's settings library (namespace Milaria.Settings): a settings object kept
// under HKCU\Software\<company>\<product> (Milaria.FileSystem.SettingsFolder of stubs/Milaria), saved a short
// delay after each change when AutoSave is on, and the reader of any registry key.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Milaria.DataContract;

namespace Milaria.Settings
{
    public class SettingsFolder<T> : Milaria.FileSystem.SettingsFolder<T> where T : class, INotifyPropertyChanged, new()
    {
        /// <summary>The program's assembly is the one that defines the settings value.</summary>
        public SettingsFolder(string company, string product) :
            base(typeof(T).Assembly, Format.Registry, $@"{company}\{product}")
        {
            _timer = new Timer(_ => Save());
        }

        public Assembly Assembly => typeof(T).Assembly;

        public string SubKeyName => @"Software\" + Location;

        public new bool AutoSave { get; set; }

        public TimeSpan AutoSaveDelay { get; set; } = TimeSpan.FromSeconds(1);

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (AutoSave) _timer.Change(AutoSaveDelay, Timeout.InfiniteTimeSpan);
        }

        private readonly Timer _timer;
    }

    public static class Operations
    {
        public static T Load<T>(RegistryKey src) => Formatter.Deserialize<T>(src);
    }
}
