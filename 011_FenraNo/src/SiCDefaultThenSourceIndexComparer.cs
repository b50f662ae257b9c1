/*
 * Orders items by their default comparison and breaks ties by their position in a given source
 * list, so items that compare equal keep their source order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FenraNo
{
    /// <summary>
    /// Vergleicht die Objekte und, wenn sie nicht voneinander abweichen, ihre Position in einer Quellcollection, 
    /// </summary>
    /// <typeparam name="TItem"></typeparam>
    public class SiCDefaultThenSourceIndexComparer<TItem> : IComparer<TItem>, IComparer
        where TItem : class
    {
        private IList<TItem> _sourceCollection;

        /// <summary>
        /// Initialisiert den Vergleicher
        /// </summary>
        /// <param name="sourceCollection"></param>
        public SiCDefaultThenSourceIndexComparer(IList<TItem> sourceCollection)
        {
            if (sourceCollection == null) throw new ArgumentNullException("sourceCollection");

            this._sourceCollection = sourceCollection;
        }

        public int Compare(TItem x, TItem y)
        {
            int result = 0;
            try
            {
                // If either item is not comparable, result stays 0 and only the source index
                // decides; an ArgumentException from the default comparer is swallowed in the same
                // way.
                if ((x is IComparable && y is IComparable)
                || (x is IComparable<TItem> && y is IComparable<TItem>))
                {
                    result = Comparer<TItem>.Default.Compare(x, y);
                }
            }
            catch (ArgumentException)
            {
                // weitergehen
            }
            if (result == 0)
            {
                // IndexOf gives -1 for an item missing from the source list, so such items sort
                // before every listed one.
                var sourceIndex1 = _sourceCollection.IndexOf(x);
                var sourceIndex2 = _sourceCollection.IndexOf(y);
                result = sourceIndex1.CompareTo(sourceIndex2);
            }

            return result;
        }

        int IComparer.Compare(object x, object y)
        {
            // Arguments that are not TItem become null through the as cast, and the source index
            // alone orders them.
            return Compare(x as TItem, y as TItem);
        }
    }
}
