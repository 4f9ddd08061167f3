using System;
using System.Linq;

namespace Milaria.Services.Widgets
{
    /* ------------------------------------------------------------------------- */
    ///
    /// <summary>
    /// Provides extended methods for ContentType.
    /// </summary>
    ///
    /* ------------------------------------------------------------------------- */
    public static class ContentExtension
    {
        /* --------------------------------------------------------------------- */
        ///
        /// GetContent
        /// 
        /// <summary>
        /// Gets only the content part from the original content type.
        /// </summary>
        /// 
        /// <param name="src">source object.</param>
        /// 
        /* --------------------------------------------------------------------- */
        public static ContentType GetContent(this ContentType src) => src & ContentType.Contents;

        /* --------------------------------------------------------------------- */
        ///
        /// ToUri
        /// 
        /// <summary>
        /// Converts to URI object.
        /// </summary>
        /// 
        /// <param name="src">source object.</param>
        /// 
        /* --------------------------------------------------------------------- */
        public static Uri ToUri(this ContentType src) => ContentUri.Get(src);
    }
}
