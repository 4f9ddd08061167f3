/*
 * Defines the values that name what a widget shows. The low 16 bits (the Contents mask) hold one
 * content number, and the bits in the Options mask carry extras, so one value can pair a content
 * with its options. The Contents extension methods split these values and recombine them.
 */
using System;

namespace Milaria.Widgets
{
    /* ----------------------------------------------------------------------
     * ContentType
     *
     * Summary:
     * 表示するコンテンツを表す列挙型です。
     *
     * ---------------------------------------------------------------------- */
    [Flags]
    public enum ContentType
    {
        #region Contents
        
        /// <summary>
        /// These content values are sequential numbers rather than separate bits, so they are
        /// compared as whole values after masking, not combined. For example, Search (3) shares
        /// bits with Weather (1) and Fortune (2).
        /// </summary>
        Weather  = 0x0001,
        Fortune  = 0x0002,
        Search   = 0x0003,
        Clock    = 0x0004,
        Uploader = 0x0005,
        Fx       = 0x0006,
        
        #endregion

        #region News

        News     = 0x1000,
        Top      = 0x1001,
        Society  = 0x1002,
        Politics = 0x1003,
        Economy  = 0x1004,
        World    = 0x1005,
        Sports   = 0x1006,

        #endregion

        #region System

        /* -----------------------------------------------------------------
         * System
         *
         * Summary:
         * システムのコンテンツを表します。
         *
         * ----------------------------------------------------------------- */
        System      = 0x8000,

        /* -----------------------------------------------------------------
         * Logo
         *
         * Summary:
         * ロゴのコンテンツを表します。
         *
         * ----------------------------------------------------------------- */
        Logo        = 0x8001,

        /* -----------------------------------------------------------------
         * Help
         *
         * Summary:
         * ヘルプのコンテンツを表します。
         *
         * ----------------------------------------------------------------- */
        Help        = 0x8002,

        /* -----------------------------------------------------------------
         * Update
         *
         * Summary:
         * アップデートのコンテンツを表します。
         *
         * ----------------------------------------------------------------- */
        Update      = 0x8003,

        /* -----------------------------------------------------------------
         * Information
         *
         * Summary:
         * インフォメーション情報のコンテンツを表します。
         *
         * ----------------------------------------------------------------- */
        Information = 0x8004,

        Settings    = 0x8005,

        #endregion

        /// <summary>
        /// Ranking lies in the Options range, so GetContent drops it. For example, Top | Ranking is
        /// 0x11001, whose content is 0x1001 (Top) and whose options are 0x10000.
        /// </summary>
        Ranking     = 0x10000,

        Contents    = 0xffff,
        Options     = 0x7fff0000,
        None        = 0,
    }
}
