/* ------------------------------------------------------------------------- */
///
/// UriHistory.cs
///
/* ------------------------------------------------------------------------- */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Milaria.Log;

namespace Milaria.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// UriHistory
    /// 
    /// <summary>
    /// 表示した URI の履歴を管理するためのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class UriHistory : IEnumerable<Uri>
    {
        #region Constructors

        /* ----------------------------------------------------------------- */
        ///
        /// UriHistory
        /// 
        /// <summary>
        /// オブジェクトを初期化します。
        /// </summary>
        /// 
        /// <param name="capacity">最大容量</param>
        /// 
        /* ----------------------------------------------------------------- */
        public UriHistory(int capacity)
        {
            // Capacity is fixed at construction. WebPresenter uses 5.
            Capacity = capacity;
        }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Count
        /// 
        /// <summary>
        /// 要素数を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public int Count => _inner.Count;

        /* ----------------------------------------------------------------- */
        ///
        /// Capacity
        ///
        /// <summary>
        /// このコレクションが格納できる容量を取得します。
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public int Capacity { get; }

        #endregion

        #region Methods

        /* ----------------------------------------------------------------- */
        ///
        /// Add
        /// 
        /// <summary>
        /// オブジェクトを追加します。
        /// </summary>
        /// 
        /// <param name="value">オブジェクト</param>
        /// 
        /* ------------------------------------------------------------------ */
        public void Add(Uri value)
        {
            // When the list is full, the oldest entry is removed before the new one is appended.
            // For example, with capacity 5 and 5 entries, the first is dropped and the count stays
            // 5. Because removal needs a non-empty list, a capacity of zero or less still leaves
            // one entry after each Add. Duplicates and null are stored like any other value.
            if (_inner.Count > 0 && _inner.Count >= Capacity) _inner.RemoveFirst();
            _inner.AddLast(value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Clear
        /// 
        /// <summary>
        /// 保持しているオブジェクト群を破棄します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public void Clear() => _inner.Clear();

        /* ----------------------------------------------------------------- */
        ///
        /// First
        /// 
        /// <summary>
        /// 最初の要素を返します。
        /// </summary>
        /// 
        /// <remarks>
        /// 要素が登録されていない場合は、Null を返却します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public Uri First() => Count <= 0 ? null : _inner.First();

        /* ----------------------------------------------------------------- */
        ///
        /// Last
        /// 
        /// <summary>
        /// 最後の要素を返します。
        /// </summary>
        /// 
        /// <remarks>
        /// 要素が登録されていない場合は、Null を返却します。
        /// </remarks>
        /// 
        /* ----------------------------------------------------------------- */
        public Uri Last() => Count <= 0 ? null : _inner.Last();

        #region IEnumerable<T>

        /* ----------------------------------------------------------------- */
        ///
        /// System.Collections.Generic.IEnumerable<T>.GetEnumerator
        /// 
        /// <summary>
        /// 列挙を反復処理するのに使用できる列挙子を返します。
        /// </summary>
        /// 
        /// <returns>列挙子</returns>
        /// 
        /* ----------------------------------------------------------------- */
        IEnumerator<Uri> IEnumerable<Uri>.GetEnumerator() =>
            _inner.GetEnumerator();

        /* ----------------------------------------------------------------- */
        ///
        /// System.Collections.IEnumerable.GetEnumerator
        /// 
        /// <summary>
        /// 列挙を反復処理するのに使用できる列挙子を返します。
        /// </summary>
        /// 
        /// <returns>列挙子</returns>
        /// 
        /* ----------------------------------------------------------------- */
        IEnumerator IEnumerable.GetEnumerator() => _inner.GetEnumerator();

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Entries run from oldest to newest, so First is the oldest and Last the most recent.
        /// WebPresenter compares Last with the next URI to avoid reloading the same page.
        /// </summary>
        private LinkedList<Uri> _inner = new LinkedList<Uri>();

        #endregion
    }
}
