/*
 * Extension helpers for collections: one keeps per-item callbacks in step with a collection's
 * contents, the other returns a sorted copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace FenraNo.Collections
{
    public static class SiCCollectionHelper
    {
        /// <summary>
        /// Calls added for every current item at once. If the list raises CollectionChanged, it
        /// returns a handle that keeps calling the callbacks until disposed; for any other list it
        /// returns null after the initial pass, so callers must allow for null.
        /// </summary>
        public static IDisposable RegisterItemHelper<T>(this IEnumerable<T> list, Action<T> added, Action<T> removed, Action resetted = null, bool doAddedOnReset = true)
        {
            if(list == null)
                throw new ArgumentNullException("list");
            
            if (added != null)
            {
                foreach (var item in list)
                {
                    added(item);
                }
            }

            if (list is INotifyCollectionChanged)
            {
                // return helper
                return new ItemHelper<T>(list, added, removed, resetted, doAddedOnReset);
            }

            return null;
        }

        public static IList<T> ToSortedList<T>(this IEnumerable<T> list, IComparer<T> comparer)
        {
            var result = new List<T>(list);
            // Sorts the copy and leaves the source untouched; a null comparer means the default
            // comparer for T.
            result.Sort(comparer);

            return result;
        }

        private class ItemHelper<T> : IDisposable
        {
            private IEnumerable<T> _list;
            private Action<T> _added;
            private Action<T> _removed;
            private Action _resetted;
            private readonly bool _doAddedOnReset;

            public ItemHelper(IEnumerable<T> list, Action<T> added, Action<T> removed, Action resetted, bool doAddedOnReset)
            {
                _list = list;
                _added = added;
                _removed = removed;
                _resetted = resetted;
                _doAddedOnReset = doAddedOnReset;

                ((INotifyCollectionChanged)list).CollectionChanged += OnCollectionChanged;
            }

            private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Reset carries no item lists, so resetted is called and then, unless disabled,
                // added runs again for every item now in the collection; removed is not called for
                // the cleared items.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    if (_resetted != null)
                    {
                        _resetted();
                    }

                    if (_doAddedOnReset && _added != null)
                    {
                        foreach (var item in _list)
                        {
                            _added(item);
                        }
                    }
                }
                else
                {
                    // For Remove, Replace and Move, the old items get removed before the new ones
                    // get added, so a Move reports the same item as removed and then added.
                    if (_removed != null && e.OldItems != null && e.OldItems.Count > 0)
                    {
                        foreach (var item in e.OldItems)
                        {
                            _removed((T)item);
                        }
                    }

                    if (_added != null && e.NewItems != null && e.NewItems.Count > 0)
                    {
                        foreach (var item in e.NewItems)
                        {
                            _added((T)item);
                        }
                    }
                }
            }

            /// <summary>
            /// Unsubscribes, then calls removed for every item still in the list, mirroring the
            /// initial added pass; nulling the fields makes a second Dispose do nothing.
            /// </summary>
            public void Dispose()
            {
                var collection = _list;
                if (collection != null)
                {
                    ((INotifyCollectionChanged)collection).CollectionChanged -= OnCollectionChanged;

                    if (_removed != null)
                    {
                        foreach (var item in _list)
                        {
                            _removed(item);
                        }
                    }

                    _list = null;
                    _added = null;
                    _removed = null;
                    _resetted = null;
                }
            }
        }
    }
}
