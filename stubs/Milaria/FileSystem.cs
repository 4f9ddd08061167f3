// Stand-in for the maker's settings library (namespace Milaria.FileSystem): a settings object kept
// under HKCU\Software\<location>, and the start-up (Run) entry of a program.
using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using Milaria.DataContract;

namespace Milaria.FileSystem
{
    public class SettingsFolder<T> : INotifyPropertyChanged where T : class, INotifyPropertyChanged, new()
    {
        public SettingsFolder(Assembly asm, Format format, string location)
        {
            _format  = format;
            Location = location;
            Version  = new SoftwareVersion(asm);
            Attach(Value);
        }

        public string Location { get; }

        public SoftwareVersion Version { get; }

        public T Value { get; private set; } = new T();

        public bool AutoSave { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ValueChangedEventArgs<T>> Loaded;

        public void Load()
        {
            T value;
            using (var key = Registry.CurrentUser.OpenSubKey(KeyName, false)) value = Formatter.Deserialize<T>(key);
            OnLoaded(ValueChangedEventArgs.Create(Value, value ?? new T()));
        }

        public void Save()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyName)) Formatter.Serialize(key, Value);
            OnSaved(KeyValueEventArgs.Create(_format, Location));
        }

        protected virtual void OnLoaded(ValueChangedEventArgs<T> e)
        {
            if (e.OldValue != null) e.OldValue.PropertyChanged -= WhenValueChanged;
            Value = e.NewValue;
            Attach(Value);
            Loaded?.Invoke(this, e);
        }

        protected virtual void OnSaved(KeyValueEventArgs<Format, string> e) { }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
            if (AutoSave) Save();
        }

        private readonly Format _format;

        private string KeyName => @"Software\" + Location;

        private void Attach(T value) { if (value != null) value.PropertyChanged += WhenValueChanged; }

        private void WhenValueChanged(object sender, PropertyChangedEventArgs e) => OnPropertyChanged(e);
    }

    /// <summary>The HKCU Run entry that starts a program when the user signs in.</summary>
    public class Startup
    {
        public Startup(string name) { Name = name; }

        public string Name { get; }

        public string Command { get; set; }

        public bool Enabled { get; set; }

        public void Save()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
            {
                if (Enabled && !string.IsNullOrEmpty(Command)) key.SetValue(Name, Command);
                else key.DeleteValue(Name, false);
            }
        }
    }
}
