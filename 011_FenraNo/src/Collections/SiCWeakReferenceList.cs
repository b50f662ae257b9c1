/*
 * Keeps class instances through weak references, so storing them here does not keep them alive,
 * and drops entries whose targets were collected whenever it scans. Add, Remove, Contains, Count,
 * LivingItems and enumeration all prune, so the stored count can shrink between calls without the
 * caller removing anything. Membership uses reference equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace FenraNo.Collections
{
    /// <summary>
    /// Generic collection of weak references.
    /// </summary>
    public class SiCWeakReferenceList<T> : ICollection<T>
                                           where T : class
    {
        /// <summary>
        /// One WeakReference per distinct item, in insertion order.
        /// </summary>
        private readonly List<WeakReference> _weakList;

        public SiCWeakReferenceList()
        {
            this._weakList = new List<WeakReference>();
        }

        public SiCWeakReferenceList(int capacity)
        {
            this._weakList = new List<WeakReference>(capacity);
        }

        /// <summary>
        /// Rejects null and returns false for an item already present, so each instance is stored
        /// once. The Contains call also prunes dead entries.
        /// </summary>
        public bool Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (Contains(item))
            {
                return false;
            }
            this._weakList.Add(new WeakReference(item));
            return true;
        }

        /// <summary>
        /// ICollection&lt;T&gt;.Add has no result, so a duplicate is dropped silently here.
        /// </summary>
        void ICollection<T>.Add(T item)
        {
            this.Add(item);
        }

        /// <summary>
        /// Scans backward so that RemoveAt does not shift entries still to be visited. It removes
        /// every entry for the item and every dead entry along the way, and returns true if the
        /// item was found.
        /// </summary>
        public bool Remove(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            var result = false;
            for (var i = this._weakList.Count - 1; i >= 0; i--)
            {
                var r = (T)this._weakList[i].Target;
                if (r == null)
                {
                    this._weakList.RemoveAt(i);
                }
                else if (r == item)
                {
                    this._weakList.RemoveAt(i);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps scanning after a match only to finish pruning dead entries.
        /// </summary>
        public bool Contains(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            var result = false;
            for (var i = this._weakList.Count - 1; i >= 0; i--)
            {
                var r = (T)this._weakList[i].Target;
                if (r == null)
                {
                    this._weakList.RemoveAt(i);
                }
                else if (r == item)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Snapshot of the live items in stored order, held strongly. Items are written from the
        /// end backward, and length ends as the number of unused front slots, which are then cut
        /// off. Example: with four entries and the second collected, slots 3, 2 and 1 are filled,
        /// leaving length 1, so slots 1 to 3 are returned.
        /// </summary>
        public T[] LivingItems
        {
            get
            {
                var length = this._weakList.Count;
                var array = new T[length];
                for (var i = length - 1; i >= 0; i--)
                {
                    var r = (T)this._weakList[i].Target;
                    if (r != null)
                    {
                        array[--length] = r;
                    }
                    else
                    {
                        this._weakList.RemoveAt(i);
                    }
                }

                if (length > 0)
                {
                    var idleArray = new T[array.Length - length];
                    Array.Copy(array, length, idleArray, 0, idleArray.Length);
                    return idleArray;
                }
                return array;
            }
        }

        public void Clear()
        {
            this._weakList.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex");
            }
            // Reading Count prunes first, so the first remaining entries match the items counted.
            var remaining = this.Count;
            if (remaining > array.Length - arrayIndex)
            {
                throw new ArgumentOutOfRangeException("array");
            }
            for (var i = 0; i < remaining; i++)
            {
                array[arrayIndex + i] = (T)this._weakList[i].Target;
            }
        }

        /// <summary>
        /// Prunes dead entries before counting, so the result is the number of items alive now.
        /// </summary>
        public int Count
        {
            get
            {
                var remaining = this._weakList.Count;
                for (var i = remaining - 1; i >= 0; i--)
                {
                    var r = (T)this._weakList[i].Target;
                    if (r == null)
                    {
                        this._weakList.RemoveAt(i);
                    }
                }
                return this._weakList.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Walks by index so that dead entries can be removed mid-walk. After a removal, i stays
        /// put because the next entry has moved into slot i. Each yielded item is held strongly
        /// while the caller uses it.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            var i = 0;
            while (i < this._weakList.Count)
            {
                var item = (T)this._weakList[i].Target;
                if (item == null)
                {
                    this._weakList.RemoveAt(i);
                }
                else
                {
                    yield return item;
                    i++;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
