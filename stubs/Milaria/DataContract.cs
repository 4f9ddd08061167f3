// Stand-in for the maker's DataContract library (namespace Milaria.DataContract): writes
// [DataContract] objects to a registry key and reads them back. DataMember names are the value
// names, and nested [DataContract] objects go to subkeys.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Microsoft.Win32;

namespace Milaria.DataContract
{
    public enum Format { Registry }

    public static class Formatter
    {
        public static void Serialize<T>(RegistryKey dest, T src) => Write(dest, src);

        public static T Deserialize<T>(RegistryKey src) => src == null ? default : (T)Read(src, typeof(T));

        private static void Write(RegistryKey dest, object src)
        {
            if (src == null) return;
            foreach (var (pi, name) in Members(src.GetType()))
            {
                var value = pi.GetValue(src);
                if (value == null) continue;
                var type = pi.PropertyType;
                if (IsContract(type)) using (var sub = dest.CreateSubKey(name)) Write(sub, value);
                else if (type == typeof(bool)) dest.SetValue(name, (bool)value ? 1 : 0, RegistryValueKind.DWord);
                else if (type == typeof(int) || type.IsEnum) dest.SetValue(name, Convert.ToInt32(value), RegistryValueKind.DWord);
                else if (type == typeof(long)) dest.SetValue(name, (long)value, RegistryValueKind.QWord);
                else if (type == typeof(DateTime)) dest.SetValue(name, ((DateTime)value).ToString("o"));
                else dest.SetValue(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }

        private static object Read(RegistryKey src, Type type)
        {
            var dest = Activator.CreateInstance(type);
            foreach (var (pi, name) in Members(type))
            {
                var t = pi.PropertyType;
                if (IsContract(t))
                {
                    using (var sub = src.OpenSubKey(name, false)) if (sub != null) pi.SetValue(dest, Read(sub, t));
                    continue;
                }
                var raw = src.GetValue(name);
                if (raw == null || !pi.CanWrite) continue;
                if (t == typeof(bool)) pi.SetValue(dest, Convert.ToInt32(raw) != 0);
                else if (t.IsEnum) pi.SetValue(dest, Enum.ToObject(t, Convert.ToInt32(raw)));
                else if (t == typeof(DateTime)) pi.SetValue(dest, DateTime.Parse((string)raw, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind));
                else pi.SetValue(dest, Convert.ChangeType(raw, t, CultureInfo.InvariantCulture));
            }
            return dest;
        }

        private static bool IsContract(Type type) => type.IsClass && type != typeof(string) &&
            type.GetCustomAttributes(typeof(DataContractAttribute), true).Any();

        private static (PropertyInfo, string)[] Members(Type type) => type
            .GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
            .Select(p => (p, p.GetCustomAttribute<DataMemberAttribute>()))
            .Where(x => x.Item2 != null)
            .Select(x => (x.Item1, x.Item2.Name ?? x.Item1.Name))
            .ToArray();
    }
}
