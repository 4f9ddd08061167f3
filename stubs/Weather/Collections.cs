// Stand-in for the maker's collection helpers (namespace Milaria.Collections), and the namespaces
// Milaria.Xui and Milaria.Mixin.Logging that the settings window imports without using a member.
using System;
using System.Collections.Generic;

namespace Milaria.Collections
{
    public static class CollectionExtension
    {
        /// <summary>Brings the index into the range of the list (0 for an empty list).</summary>
        public static int Clamp<T>(this IList<T> src, int index) => Math.Max(0, Math.Min(index, src.Count - 1));
    }
}

namespace Milaria.Xui { internal static class Namespace { } }

namespace Milaria.Mixin.Logging { internal static class Namespace { } }
