// Stand-in for the maker's core library (namespace Milaria): observable objects, versions,
// assembly attributes, event arguments and the event aggregator, with the members the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Milaria
{
    /// <summary>Base of the settings objects: raises PropertyChanged when a value changes.</summary>
    [DataContract]
    public abstract class ObservableProperty : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string name = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            RaisePropertyChanged(name);
            return true;
        }
    }

    /// <summary>The version of a program, written with Digit parts and its platform.</summary>
    public class SoftwareVersion
    {
        public SoftwareVersion(Assembly asm) : this(asm.GetName().Version) { }

        public SoftwareVersion(Version number) { Number = number; }

        public Version Number { get; set; }

        public int Digit { get; set; } = 4;

        public string Platform { get; set; } = Environment.Is64BitProcess ? "x64" : "x86";

        public override string ToString() => ToString(true);

        public string ToString(bool platform)
        {
            var n = Number.Revision >= 0 ? 4 : Number.Build >= 0 ? 3 : 2;
            var s = Number.ToString(Math.Max(1, Math.Min(Digit, n)));
            return platform ? $"{s} ({Platform})" : s;
        }
    }

    /// <summary>Reads the attributes of an assembly.</summary>
    public class AssemblyReader
    {
        public AssemblyReader(Assembly asm) { Assembly = asm; }

        public Assembly Assembly { get; }

        public string Location => Assembly.Location;

        public string Title => Get<AssemblyTitleAttribute>()?.Title ?? Assembly.GetName().Name;

        public string Product => Get<AssemblyProductAttribute>()?.Product ?? string.Empty;

        public string Company => Get<AssemblyCompanyAttribute>()?.Company ?? string.Empty;

        public string Copyright => Get<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;

        private T Get<T>() where T : Attribute => Assembly.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
    }

    public static class AssemblyReaderExtension
    {
        public static AssemblyReader GetReader(this Assembly asm) => new AssemblyReader(asm);
    }

    #region Event arguments

    public class ValueEventArgs<T> : EventArgs
    {
        public ValueEventArgs(T value) { Value = value; }
        public T Value { get; }
    }

    public class ValueCancelEventArgs<T> : ValueEventArgs<T>
    {
        public ValueCancelEventArgs(T value, bool cancel) : base(value) { Cancel = cancel; }
        public bool Cancel { get; set; }
    }

    public class EnumerableEventArgs<T> : ValueEventArgs<IEnumerable<T>>
    {
        public EnumerableEventArgs(IEnumerable<T> value) : base(value) { }
    }

    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
        public T OldValue { get; }
        public T NewValue { get; }
    }

    public class KeyValueEventArgs<TKey, TValue> : EventArgs
    {
        public KeyValueEventArgs(TKey key, TValue value) { Key = key; Value = value; }
        public TKey Key { get; }
        public TValue Value { get; }
    }

    public static class ValueEventArgs
    {
        public static ValueEventArgs<T> Create<T>(T value) => new ValueEventArgs<T>(value);
        public static ValueCancelEventArgs<T> Create<T>(T value, bool cancel) => new ValueCancelEventArgs<T>(value, cancel);
    }

    public static class EnumerableEventArgs
    {
        public static EnumerableEventArgs<T> Create<T>(IEnumerable<T> value) => new EnumerableEventArgs<T>(value);
    }

    public static class ValueChangedEventArgs
    {
        public static ValueChangedEventArgs<T> Create<T>(T oldValue, T newValue) => new ValueChangedEventArgs<T>(oldValue, newValue);
    }

    public static class KeyValueEventArgs
    {
        public static KeyValueEventArgs<TKey, TValue> Create<TKey, TValue>(TKey key, TValue value) => new KeyValueEventArgs<TKey, TValue>(key, value);
    }

    public delegate void ValueEventHandler<T>(object sender, ValueEventArgs<T> e);
    public delegate void ValueCancelEventHandler<T>(object sender, ValueCancelEventArgs<T> e);
    public delegate void EnumerableEventHandler<T>(object sender, EnumerableEventArgs<T> e);
    public delegate void ValueChangedEventHandler<T>(object sender, ValueChangedEventArgs<T> e);

    #endregion
}
