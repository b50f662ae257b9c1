/*
 * Collection tied to a parent that removes any entry no longer contained in the parent's Items
 * each time the parent's item collection changes. It never adds items itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using FenraNo.Base;

namespace FenraNo.Collection
{
    internal class SiCSelectedItemCollection<T> : ObservableCollection<T> where T : SiIChildObject
    {
        private readonly SiIItemsObject _parent;

        protected virtual void UpdateList(SiIItemsObject parent)
        {
            // If the parent's items are not an ICollection of T, nothing is removed.
            var parentCollection = parent.Items as ICollection<T>;
            if (parentCollection == null)
            {
                return;
            }

            // The loop runs backwards so that removing an entry does not shift indices that have
            // not been checked yet.
            for (int i = Count - 1; i >= 0; i--)
            {
                if (!parentCollection.Contains(this[i]))
                {
                    RemoveItem(i);
                }
            }
        }

        internal SiCSelectedItemCollection(SiIItemsObject parent)
        {
            _parent = parent;

            // The collection only subscribes when the parent's items are an ObservableCollection
            // of T; otherwise it is never pruned.
            var parentObservable = parent.Items as ObservableCollection<T>;

            if (parentObservable != null)
            {
                parentObservable.CollectionChanged += items_CollectionChanged;
            }
        }

        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateList(_parent);
        }
    }
}
