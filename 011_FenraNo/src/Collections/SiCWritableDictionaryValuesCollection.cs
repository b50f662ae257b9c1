/*
 * Exposes the values of a wrapped dictionary as a collection, reading and counting through
 * Dictionary.Values. Add and Remove are left to subclasses, which must decide the key that goes
 * with a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FenraNo.Collections
{
    public abstract class SiCWritableDictionaryValuesCollection<TKey, TValue> :
                   ICollection<TValue>, ICollection
    {
		/// <summary>
		/// Assigned by the constructor. The collection stores no values itself, so dictionary
		/// changes show up here at once.
		/// </summary>
		public IDictionary<TKey, TValue> Dictionary { get; private set; }

		// Constructors
		protected SiCWritableDictionaryValuesCollection( IDictionary<TKey, TValue> dictionary )
		{
			Dictionary = dictionary;
		}

        public IEnumerator<TValue> GetEnumerator()
        {
            return Dictionary.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public abstract void Add(TValue item);

        /// <summary>
        /// Clears the whole dictionary, keys included.
        /// </summary>
        public virtual void Clear()
        {
            Dictionary.Clear();
        }

        public bool Contains(TValue item)
        {
            return Dictionary.Values.Contains(item);
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            Dictionary.Values.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Writes the values one by one from index with SetValue, so the array's element type must
        /// accept TValue.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            foreach (var value in Dictionary.Values)
            {
                array.SetValue(value, index++);
            }
        }

        public int Count
        {
            get { return Dictionary.Values.Count; }
        }

        /// <summary>
        /// Falls back from the values collection to the dictionary, and then to the dictionary
        /// object itself.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                var collection = Dictionary.Values as ICollection;
                if (collection == null)
                {
                    collection = Dictionary as ICollection;
                }

                return collection != null
                     ? collection.SyncRoot
                     : Dictionary;
            }
        }

        /// <summary>
        /// Reports false when neither the values collection nor the dictionary is an ICollection.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                var collection = Dictionary.Values as ICollection;
                if (collection == null)
                {
                    collection = Dictionary as ICollection;
                }
                return collection != null
                     ? collection.IsSynchronized
                     : false;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public abstract bool Remove(TValue item);
    }
}
