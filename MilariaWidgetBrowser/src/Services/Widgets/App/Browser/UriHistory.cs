using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Milaria.Services.Widgets.App.Browser
{
    /* --------------------------------------------------------------------- */
    ///
    /// UriHistory
    ///
    /// <summary>
    /// Provides a history of the Uri object.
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
        /// Initializes a new instance of the UriHistory class with the
        /// specified capacity.
        /// </summary>
        ///
        /// <param name="capacity">Capacity value.</param>
        ///
        /* ----------------------------------------------------------------- */
        public UriHistory(int capacity) { Capacity = capacity; }

        #endregion

        #region Properties

        /* ----------------------------------------------------------------- */
        ///
        /// Count
        ///
        /// <summary>
        /// Gets the number of items.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public int Count => _inner.Count;

        /* ----------------------------------------------------------------- */
        ///
        /// Capacity
        ///
        /// <summary>
        /// Gets the capacity.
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
        /// Adds the specified value.
        /// </summary>
        /// 
        /// <param name="value">Add value.</param>
        ///
        /* ----------------------------------------------------------------- */
        public void Add(Uri value)
        {
            // The oldest entry is dropped once the count reaches Capacity, so the list holds at
            // most Capacity items; with a capacity of 5 the sixth add drops the first.
            if (_inner.Count >= Capacity) _inner.RemoveFirst();
            _inner.AddLast(value);
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Clear
        ///
        /// <summary>
        /// Clears all items.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public void Clear() => _inner.Clear();

        /* ----------------------------------------------------------------- */
        ///
        /// First
        ///
        /// <summary>
        /// Gets the first value.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Uri First() => Count > 0 ? _inner.First() : null;

        /* ----------------------------------------------------------------- */
        ///
        /// Last
        ///
        /// <summary>
        /// Gets the last value.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        public Uri Last() => Count > 0 ? _inner.Last() : null;

        #endregion

        #region Implementations

        /* ----------------------------------------------------------------- */
        ///
        /// GetEnumerator
        ///
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        IEnumerator<Uri> IEnumerable<Uri>.GetEnumerator() => _inner.GetEnumerator();

        /* ----------------------------------------------------------------- */
        ///
        /// GetEnumerator
        ///
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        ///
        /* ----------------------------------------------------------------- */
        IEnumerator IEnumerable.GetEnumerator() => _inner.GetEnumerator();

        #endregion

        #region Fields

        /// <summary>
        /// Oldest entries are at the front and newest at the back, which First and Last rely on.
        /// </summary>
        private LinkedList<Uri> _inner = new LinkedList<Uri>();

        #endregion
    }
}
