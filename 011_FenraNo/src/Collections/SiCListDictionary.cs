/*
 * Stores key/value pairs in an ordered list and finds keys by a linear scan with object.Equals,
 * exposing both generic and non-generic dictionary interfaces over that one list. Flags limit
 * changes: the NoAdd and NoSet bits are tested separately, while IsReadOnly is true for any
 * non-None value, so Remove and Clear are refused even when only one bit is set. Keys and Values
 * are views that read the backing list by index on each access, so they follow later changes. The
 * enum subclass fills a fixed-size array with one entry per enum member and sets NoAdd, which
 * leaves the indexer setter as the only way to change it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FenraNo.Collections
{
    public class SiCListDictionary<TKey, TValue> :
        IDictionary<TKey, TValue>, IDictionary
    {
        /// <summary>
        /// ReadOnly equals NoAdd | NoSet, and every check tests single bits with &amp;, so ReadOnly
        /// blocks both adding and setting.
        /// </summary>
        public enum EListDictionaryFlags
        {
            None = 0,
            /// <summary>Можно изменять элементы, но не добавлять</summary>
            NoAdd = 1,
            /// <summary>Можно добавлять, но не изменять</summary>
            NoSet = 2,
            /// <summary>Нельзя менять список</summary>
            ReadOnly = 3
        }

        /// <summary>
        /// Keeps insertion order, and replacing a value keeps its slot; Add and the indexer setter
        /// call IndexOf first, so they never add a second entry for an existing key.
        /// </summary>
        private IList<KeyValuePair<TKey, TValue>> list;

        /// <summary>
        /// Any non-None value makes IsReadOnly true.
        /// </summary>
        protected EListDictionaryFlags Flags { get; set; }

        public SiCListDictionary()
        {
            // CreateList is virtual and runs from this base constructor, so an override executes
            // before any derived constructor body has run.
            list = CreateList(null);
        }

        public SiCListDictionary(IDictionary dictionary)
        {
            list = CreateList(dictionary);
        }

        /// <summary>
        /// Copies a non-generic dictionary by casting each key and value, so a wrong type throws
        /// InvalidCastException; a null source gives an empty list.
        /// </summary>
        protected virtual IList<KeyValuePair<TKey, TValue>> CreateList(IDictionary dictionary)
        {
            if (dictionary != null)
            {
                var tList = new List<KeyValuePair<TKey, TValue>>(dictionary.Count);

                IEnumerator enumerator = dictionary.GetEnumerator();
                var de = enumerator as IDictionaryEnumerator;
                if (de != null)
                {
                    while (de.MoveNext())
                    {
                        var entry = (DictionaryEntry)de.Current;
                        tList.Add(new KeyValuePair<TKey, TValue>((TKey)entry.Key, (TValue)entry.Value));
                    }
                }
                else
                {
                    // Without a dictionary enumerator, each item goes through List's IList.Add,
                    // which throws ArgumentException unless the item is already a
                    // KeyValuePair<TKey, TValue>.
                    while (enumerator.MoveNext())
                        ((IList)tList).Add(enumerator.Current);
                }
                return tList;
            }
            return new List<KeyValuePair<TKey, TValue>>();
        }

        /// <summary>
        /// Static Equals also matches null keys; returns -1 on a miss, and the cost grows with
        /// Count.
        /// </summary>
        protected int IndexOf(TKey key)
        {
            for (int i = 0, len = list.Count; i < len; i++)
                if (Equals(key, list[i].Key))
                    return i;
            return -1;
        }

        public void Add(TKey key, TValue value)
        {
            // Because the bit is tested, ReadOnly also blocks Add, while NoSet alone still allows
            // it.
            if ((Flags & EListDictionaryFlags.NoAdd) != EListDictionaryFlags.None)
                throw new NotSupportedException();
            if (ContainsKey(key))
                throw new ArgumentException("Cannot add duplicate");
            list.Add(new KeyValuePair<TKey, TValue>(key, value));
        }

        public bool ContainsKey(TKey key)
        {
            return IndexOf(key) >= 0;
        }

        /// <summary>
        /// Each call returns a new view over this dictionary, not a copy.
        /// </summary>
        public ICollection<TKey> Keys { get { return new KeyCollection(this); } }

        public bool Remove(TKey key)
        {
            // Any flag refuses removal, including NoSet alone.
            if (IsReadOnly) throw new NotSupportedException();
            int idx = IndexOf(key);
            if (idx < 0) return false;
            list.RemoveAt(idx);
            return true;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            int i = IndexOf(key);
            if (i < 0)
            {
                value = default(TValue);
                return false;
            }
            value = list[i].Value;
            return true;
        }

        public ICollection<TValue> Values { get { return new ValueCollection(this); } }

        public TValue this[TKey key]
        {
            get
            {
                // A miss throws KeyNotFoundException, whereas TryGetValue returns false.
                for (int i = 0, len = list.Count; i < len; i++)
                {
                    KeyValuePair<TKey, TValue> item = list[i];
                    if (Equals(key, item.Key)) return item.Value;
                }
                throw new KeyNotFoundException();
            }
            set
            {
                // NoSet refuses every assignment, even one that would add a key; with only NoAdd,
                // existing keys can be replaced but an unknown key throws.
                if ((Flags & EListDictionaryFlags.NoSet) != EListDictionaryFlags.None)
                    throw new NotSupportedException();
                int i = IndexOf(key);
                if (i >= 0)
                    list[i] = new KeyValuePair<TKey, TValue>(key, value);
                else
                {
                    if ((Flags & EListDictionaryFlags.NoAdd) != 0)
                        throw new NotSupportedException();
                    list.Add(new KeyValuePair<TKey, TValue>(key, value));
                }
            }
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public void Clear()
        {
            if (IsReadOnly) throw new NotSupportedException();
            list.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Matches both key and value with KeyValuePair's default equality, not by key alone.
            return list.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            list.CopyTo(array, arrayIndex);
        }

        public int Count { get { return list.Count; } }

        public bool IsReadOnly { get { return Flags != EListDictionaryFlags.None; } }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            if (IsReadOnly) throw new NotSupportedException();
            return list.Remove(item);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)list).GetEnumerator();
        }

        void IDictionary.Add(object key, object value)
        {
            Add((TKey)key, (TValue)value);
        }

        bool IDictionary.Contains(object key)
        {
            return ContainsKey((TKey)key);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return new DictionaryEnumerator(list.GetEnumerator());
        }

        /// <summary>
        /// True whenever the NoAdd bit is set, so ReadOnly counts as fixed size as well.
        /// </summary>
        bool IDictionary.IsFixedSize { get { return (Flags & EListDictionaryFlags.NoAdd) != EListDictionaryFlags.None; } }

        bool IDictionary.IsReadOnly { get { return IsReadOnly; } }

        ICollection IDictionary.Keys { get { return (ICollection)Keys; } }

        void IDictionary.Remove(object key)
        {
            Remove((TKey)key);
        }

        ICollection IDictionary.Values { get { return (ICollection)Values; } }

        object IDictionary.this[object key]
        {
            get
            {
                TValue val;
                // Returns null on a miss, as IDictionary callers expect, instead of throwing; a
                // key of the wrong type still throws InvalidCastException.
                return TryGetValue((TKey)key, out val) ? val : null;
            }
            set { this[(TKey)key] = (TValue)value; }
        }

        /// <summary>
        /// Writes boxed KeyValuePair values, not DictionaryEntry, starting at index.
        /// </summary>
        void ICollection.CopyTo(Array array, int index)
        {
            if (array == null)
                throw new ArgumentNullException("array");
            for (int i = 0, count = Count; i < count; i++)
                array.SetValue(list[i], index++);
        }

        bool ICollection.IsSynchronized { get { return false; } }

        object ICollection.SyncRoot { get { return list; } }

        /// <summary>
        /// Wraps the list's generic enumerator; Current is a boxed DictionaryEntry, which is the
        /// form CreateList's first branch unboxes.
        /// </summary>
        class DictionaryEnumerator : IDictionaryEnumerator
        {
            private readonly IEnumerator<KeyValuePair<TKey, TValue>> inner;

            internal DictionaryEnumerator(IEnumerator<KeyValuePair<TKey, TValue>> inner)
            {
                this.inner = inner;
            }

            public DictionaryEntry Entry { get { return new DictionaryEntry(inner.Current.Key, inner.Current.Value); } }

            public object Key { get { return inner.Current.Key; } }

            public object Value { get { return inner.Current.Value; } }

            public object Current { get { return Entry; } }

            public bool MoveNext()
            {
                return inner.MoveNext();
            }

            public void Reset()
            {
                inner.Reset();
            }
        }

        /// <summary>
        /// A read-only view that reads the owning dictionary's list through the abstract indexer;
        /// Add, Clear and Remove throw NotSupportedException.
        /// </summary>
        abstract class KeyValueCollection<T> : ICollection<T>, ICollection
        {
            internal SiCListDictionary<TKey, TValue> dict;

            internal KeyValueCollection(SiCListDictionary<TKey, TValue> dict)
            {
                this.dict = dict;
            }

            void ICollection<T>.Add(T item)
            {
                throw new NotSupportedException();
            }

            void ICollection<T>.Clear()
            {
                throw new NotSupportedException();
            }

            public bool Contains(T item)
            {
                foreach (T i in this)
                    if (Equals(i, item))
                        return true;
                return false;
            }

            public void CopyTo(T[] array, int arrayIndex)
            {
                if (array == null)
                    throw new ArgumentNullException("array");
                for (int i = 0, count = Count; i < count; i++)
                    array[arrayIndex++] = this[i];
            }

            /// <summary>
            /// Enumerable.Count uses the dictionary's ICollection&lt;T&gt;.Count here, so it does
            /// not enumerate.
            /// </summary>
            public int Count { get { return dict.Count(); } }

            public bool IsReadOnly { get { return true; } }

            bool ICollection<T>.Remove(T item)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Yields items by index up to the count read when enumeration starts.
            /// </summary>
            public IEnumerator<T> GetEnumerator()
            {
                for (int i = 0, n = Count; i < n; i++)
                    yield return this[i];
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            void ICollection.CopyTo(Array array, int index)
            {
                if (array == null)
                    throw new ArgumentNullException("array");
                for (int i = 0, count = Count; i < count; i++)
                    array.SetValue(this[i], index++);
            }

            bool ICollection.IsSynchronized { get { return ((ICollection)dict).IsSynchronized; } }

            object ICollection.SyncRoot { get { return ((ICollection)dict).SyncRoot; } }

            protected abstract T this[int i] { get; }
        }

        class KeyCollection : KeyValueCollection<TKey>
        {
            internal KeyCollection(SiCListDictionary<TKey, TValue> dict) : base(dict) { }

            protected override TKey this[int i] { get { return dict.list[i].Key; } }
        }

        class ValueCollection : KeyValueCollection<TValue>
        {
            internal ValueCollection(SiCListDictionary<TKey, TValue> dict) : base(dict) { }

            protected override TValue this[int i] { get { return dict.list[i].Value; } }
        }
    }

    public class SiCEnumDictionary<TEnum, TValue> : SiCListDictionary<TEnum, TValue> where TEnum : struct
    {
        public SiCEnumDictionary()
        {
        }

        public SiCEnumDictionary(IDictionary dictionary)
            : base(dictionary)
        {
        }

        /// <summary>
        /// Sets NoAdd and builds one entry per Enum.GetValues member, in that order, into an array,
        /// so the list cannot grow. For example, an enum with three members and no source
        /// dictionary gives three entries, each holding default(TValue).
        /// </summary>
        protected override IList<KeyValuePair<TEnum, TValue>> CreateList(IDictionary dictionary)
        {
            // Flags is set here because this runs from the base constructor, before any
            // constructor body of this class.
            Flags = EListDictionaryFlags.NoAdd;
            // Enum.GetValues throws ArgumentException when TEnum is a struct that is not an enum.
            TEnum[] values = (TEnum[])Enum.GetValues(typeof(TEnum));
            int count = values.Length;
            var result = new KeyValuePair<TEnum, TValue>[count];
            for (int i = 0; i < count; i++)
                result[i] = new KeyValuePair<TEnum, TValue>(values[i], CreateValueOf(dictionary, values[i]));
            return result;
        }

        protected virtual TValue CreateValueOf(IDictionary dictionary, TEnum enumKey)
        {
            // Looks each member up in the source with a boxed enum key; when the source returns
            // null for a missing member, the cast gives null for a reference TValue and throws for
            // a value type.
            return dictionary != null ? (TValue)dictionary[enumKey] : default(TValue);
        }
    }
}
