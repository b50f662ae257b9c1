/*
 * Wraps a private Dictionary and raises CollectionChanged after each change to it. Writes funnel
 * into Add(key, value), Remove(pair) and Clear: the indexer setter falls to Add for a new key,
 * while Add(pair) and Remove(key) forward to those methods. Reads and enumeration go straight to
 * the inner dictionary and raise nothing. Each event is raised synchronously after the inner state
 * has changed, so handlers already see the new contents.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FenraNo.Collections
{
    /// <summary>
    /// Dictionary that tells of each change: adding and removing raise Add and Remove with the key/value pair,
    /// setting an existing key raises Replace, and Clear raises Reset.
    /// </summary>
    public class SiCObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, INotifyCollectionChanged
    {
        private readonly Dictionary<TKey, TValue> _dictionary = new Dictionary<TKey, TValue>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public TValue this[TKey key]
        {
            get { return _dictionary[key]; }
            set
            {
                TValue oldValue;
                // TryGetValue fetches the old value in the same lookup so Replace can carry both
                // pairs, e.g. setting "a" from 1 to 2 reports new ("a",2) and old ("a",1).
                if (_dictionary.TryGetValue(key, out oldValue))
                {
                    _dictionary[key] = value;
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                        new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, oldValue)));
                }
                else
                {
                    // A key not yet present goes through Add, so listeners get an Add event, not
                    // Replace.
                    Add(key, value);
                }
            }
        }

        public ICollection<TKey> Keys
        {
            get { return _dictionary.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return _dictionary.Values; }
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            // The inner Add throws on a duplicate or null key before the event line, so a failed
            // add raises nothing.
            _dictionary.Add(key, value);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value)));
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            Add(item.Key, item.Value);
        }

        public bool Remove(TKey key)
        {
            TValue value;
            if (!_dictionary.TryGetValue(key, out value))
                return false;
            // The looked-up value completes the pair, so the event carries it and the pair
            // overload is sure to match.
            return Remove(new KeyValuePair<TKey, TValue>(key, value));
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Through ICollection the pair is removed only when key and value both match, the
            // value compared with the default comparer; a mismatch returns false and raises
            // nothing.
            if (!((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Remove(item))
                return false;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
            return true;
        }

        public void Clear()
        {
            // An empty dictionary returns early, so no Reset is raised when nothing would change.
            if (_dictionary.Count == 0)
                return;
            _dictionary.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).Contains(item);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            ((ICollection<KeyValuePair<TKey, TValue>>)_dictionary).CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The local copy keeps a handler that unsubscribes between the null check and the call
            // from making it null.
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, e);
        }
    }
}
