// Stand-in for the maker's string helpers (namespace Milaria.Generics).
namespace Milaria.Generics
{
    public static class StringExtension
    {
        public static bool HasValue(this string src) => !string.IsNullOrEmpty(src);

        public static string Quote(this string src) => $"\"{src}\"";
    }
}
