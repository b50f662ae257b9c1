/*
 * Presents an ordered list of child sources as one flat, read-only list of T, turning each child
 * into an IList through the abstract GetList and reading items in child order. It listens to the
 * outer list and to every child list that implements INotifyCollectionChanged. It re-raises their
 * changes with child-local indexes shifted by the item counts of the children in front (CountTo,
 * ExpandIndex). Count, the indexer and enumeration recompute from the children on every call; only
 * the set of subscribed child lists is kept. Collection events reach each handler on its target's
 * dispatcher or ISynchronizeInvoke thread when it has one.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel.Design.Serialization;
using System;
using System.Collections;
using System.Linq;

namespace FenraNo.Collections
{
    /// <summary>
    /// T is the flat item type and TChildList is the child type that a subclass converts with
    /// GetList. Every mutating member throws NotSupportedException.
    /// </summary>
    public abstract class SiCObservableListsReadOnlyWrapperBase<T, TChildList>
       : IList<T>, IList, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Zero-length list that subclasses return for a child with nothing to show. Being an
        /// array, it raises no change events, so ConnectItemsList never subscribes to it.
        /// </summary>
        public static readonly IList EmptyList = new object[0];

        /// <summary>
        /// Child lists this instance is subscribed to. Each is subscribed at most once and can be
        /// unsubscribed when its child leaves the outer list or on Reset.
        /// </summary>
        private readonly List<INotifyCollectionChanged> _notifyLists = new List<INotifyCollectionChanged>();
        /// <summary>
        /// The outer list is held by reference, and its current order defines the flat order.
        /// </summary>
        private IList<TChildList> _lists;

        #region Constructor
        /// <summary>
        /// Throws on a null outer list. It then subscribes to the outer list if it notifies and
        /// connects each child already present so that later child changes are forwarded. These
        /// subscriptions make this wrapper reachable from those lists.
        /// </summary>
        protected SiCObservableListsReadOnlyWrapperBase(IList<TChildList> lists)
        {
            if (lists == null)
            {
                throw new ArgumentNullException("lists");
            }
            this._lists = lists;

            var notifyCollectionChanged = lists as INotifyCollectionChanged;
            if (notifyCollectionChanged != null)
            {
                notifyCollectionChanged.CollectionChanged += OnListsCollectionChanged;
            }
            for (var i = 0; i < lists.Count; i++)
            {
                ConnectItemsList(GetList(lists[i]));
            }
 
        }
        #endregion
        #region INotifyCollectionChanged

        /// <summary>
        /// Turns a change of the outer list into a change of the flat list. It runs after the outer
        /// list has changed, so CountTo on a reported index sums only the children still in front
        /// of it. A single flat item is reported exactly, several items become Reset, and no items
        /// means no event.
        /// </summary>
        private void OnListsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IList oldList = null;
            IList newList = null;

            switch (e.Action)
            {
                // Connects the added children and flattens their items. Example: with child counts
                // [2,3], inserting a one-item child at index 1 gives an Add at flat index
                // CountTo(1) = 2.
                case NotifyCollectionChangedAction.Add:
                    this.ChangeCollection(e.OldItems,
                                          e.NewItems,
                                          out oldList,
                                          out newList);
                    if (newList.Count == 0)
                    {
                        return;
                    }
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    if (newList.Count > 1)
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                            NotifyCollectionChangedAction.Add,
                                                            newList,
                                                            CountTo(e.NewStartingIndex)));
                    }
                    break;
                // Disconnects the removed children and reads their items from the removed child
                // objects. Example: with counts [2,1,3], removing the middle child gives, after
                // removal, CountTo(1) = 2, where its item used to be.
                case NotifyCollectionChangedAction.Remove:
                    this.ChangeCollection(e.OldItems,
                                         e.NewItems,
                                          out oldList,
                                          out newList);
                    if (oldList.Count == 0)
                    {
                        return;
                    }
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    if (oldList.Count > 1)
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                            NotifyCollectionChangedAction.Remove,
                                                            oldList,
                                                            CountTo(e.OldStartingIndex)));
                    }
                    break;
                // Count is reported only if the old and new children hold different numbers of
                // items. A one-for-one single-item swap becomes Replace; anything else becomes
                // Reset.
                case NotifyCollectionChangedAction.Replace:
                    this.ChangeCollection(e.OldItems,
                                         e.NewItems,
                                         out oldList,
                                         out newList);
                    if (newList.Count == 0 && oldList.Count == 0)
                    {
                        return;
                    }
                    if (newList.Count != oldList.Count)
                    {
                        OnPropertyChanged("Count");
                    }
                    OnPropertyChanged("Item[]");
                    if (newList.Count != 1 || oldList.Count != 1)
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else
                    {
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                           NotifyCollectionChangedAction.Replace,
                                                           oldList,
                                                           newList,
                                                           CountTo(e.NewStartingIndex)));
                    }
                    break;
                // The outer list may now hold anything, so every child subscription is dropped and
                // rebuilt from the current children before Reset is raised.
                case NotifyCollectionChangedAction.Reset:
                    foreach (var l in _notifyLists)
                    {
                        l.CollectionChanged -= this.OnItemsCollectionChanged;
                    }
                    _notifyLists.Clear();
                    foreach (var o in _lists)
                    {
                        var nl = GetList(o) as INotifyCollectionChanged;
                        if (nl != null && !_notifyLists.Contains(nl))
                        {
                            nl.CollectionChanged += this.OnItemsCollectionChanged;
                            _notifyLists.Add(nl);
                        }
                    }
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                // The moved child keeps its items, so Count is not reported. newIndex is the flat
                // start of the child at its new position.
                case NotifyCollectionChangedAction.Move:
                    var newIndex = -1;
                    var oldIndex = -1;
                    if (e.NewStartingIndex >= 0)
                    {
                        newIndex = this.CountTo(e.NewStartingIndex);
                    }
                    // After a move to an earlier position, the children in front of
                    // OldStartingIndex now include the moved child and lack the one shifted onto
                    // that index, so CountTo is corrected. Example: with counts [A=2,B=3,C=1],
                    // moving C from 2 to 0 gives the order [C,A,B]. CountTo(2) = 3, plus B's 3,
                    // minus C's 1, gives 5, which is C's old flat start. A move to a later
                    // position needs no correction.
                    if (e.OldStartingIndex >= 0)
                    {
                        oldIndex = this.CountTo(e.OldStartingIndex);
                        if (e.NewStartingIndex >= 0 && e.NewStartingIndex < e.OldStartingIndex)
                        {
                            oldIndex += this.GetList(this._lists[e.OldStartingIndex]).Count - this.GetList(this._lists[e.NewStartingIndex]).Count;
                        }
                    }
                    // Items of the moved child, read at its new position. An empty child gives no
                    // event, one item becomes Move, and more become Reset.
                    var count = this.GetList(this._lists[e.NewStartingIndex]).Count;
                    if (count == 0)
                    {
                        return;
                    }

                    var movedItems = new object[count];
                    this.GetList(this._lists[e.NewStartingIndex]).CopyTo(movedItems, 0);
                    this.OnPropertyChanged("Item[]");
                    if (count == 1)
                    {
                        this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                                NotifyCollectionChangedAction.Move,
                                                                movedItems,
                                                                newIndex,
                                                                oldIndex));
                    }
                    else
                    {
                        this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                                NotifyCollectionChangedAction.Reset));
                    }
                    break;
            }
        }


        /// <summary>
        /// Flattens the items of the old and new child objects from an outer-list event into
        /// arrays, disconnecting old children and connecting new ones along the way. An out array
        /// is null when the matching event list is null. CountOf sizes each array before copying.
        /// </summary>
        private void ChangeCollection(IList oldLists,
                                      IList newLists,
                                      out IList oldItems,
                                      out IList newItems)
        {
            object[] oldCollection = null;
            if (oldLists != null)
            {
                var oldItemsCount = CountOf(oldLists);
                oldCollection = new object[oldItemsCount];
                var copyOldStartingIndex = 0;
                foreach (object ot in oldLists)
                {
                    var list = GetList(ot);
                    DisconnectItemsList(list);
                    foreach (var v in list)
                    {
                        oldCollection[copyOldStartingIndex++] = v;
                    }
                }
            }

            object[] newCollection = null;
            if (newLists != null)
            {
                var newItemsCount = CountOf(newLists);
                newCollection = new object[newItemsCount];

                var copyNewStartingIndex = 0;
                foreach (var nt in newLists)
                {
                    var list = GetList(nt);
                    ConnectItemsList(list);
                    foreach (var v in list)
                    {
                        newCollection[copyNewStartingIndex++] = v;
                    }
                }
            }

            oldItems = oldCollection;
            newItems = newCollection;
        }

        /// <summary>
        /// Total item count of a set of child objects, used to size the arrays in ChangeCollection.
        /// </summary>
        private int CountOf(IList lists)
        {
            var count = 0;
            for (var index = 0; index < lists.Count; index++)
            {
                count += GetList(lists[index]).Count;
            }
            return count;
        }

        /// <summary>
        /// Bridges untyped child objects from event args to the typed GetList. Anything that is not
        /// a TChildList gives null.
        /// </summary>
        private IList GetList(object src)
        {
            if (src is TChildList)
            {
                return GetList((TChildList)src);
            }
            return null;
        }

        /// <summary>
        /// Maps a child to the list of items it contributes. It is called again on every count,
        /// lookup and enumeration. Disconnecting finds a subscription only if this returns the same
        /// list instance it returned when connecting.
        /// </summary>
        protected abstract IList GetList(TChildList src);

        /// <summary>
        /// Finds the position in the outer list of the child whose list is the event sender, by
        /// reference, or -1. The first match wins, so a list shared by two children has its changes
        /// reported at its first position.
        /// </summary>
        private int IndexOfChildList(object childList)
        {
            for (var index = 0; index < _lists.Count; index++)
            {
                if (GetList(_lists[index]) == childList)
                {
                    return index;
                }
            }
            return -1;
        }
        #endregion


        /// <summary>
        /// Subscribes only to a notifying list that is not yet subscribed, so a shared list never
        /// raises doubled events.
        /// </summary>
        private void ConnectItemsList(IList list)
        {
            var notifyCollectionChanged = list as INotifyCollectionChanged;
            if (notifyCollectionChanged != null && !_notifyLists.Contains(notifyCollectionChanged))
            {
                notifyCollectionChanged.CollectionChanged += OnItemsCollectionChanged;
                _notifyLists.Add(notifyCollectionChanged);
            }
        }

        /// <summary>
        /// Unsubscribes and forgets a child list; a list that was never subscribed is left alone.
        /// </summary>
        private void DisconnectItemsList(IList list)
        {
            var notifyCollectionChanged = list as INotifyCollectionChanged;
            if (notifyCollectionChanged != null && _notifyLists.Contains(notifyCollectionChanged))
            {
                notifyCollectionChanged.CollectionChanged -= OnItemsCollectionChanged;
                _notifyLists.Remove(notifyCollectionChanged);
            }
        }

        /// <summary>
        /// Flat index of the first item of child listIndex: the sum of the counts of children 0 to
        /// listIndex-1, so CountTo(0) is 0. Example: with counts [2,3,4], CountTo(2) = 5.
        /// </summary>
        private int CountTo(int listIndex)
        {
            var index = 0;
            for (var i = 0; i < listIndex; i++)
            {
                index += GetList(_lists[i]).Count;
            }
            return index;
        }

        /// <summary>
        /// Re-raises a change inside one child list on the flat list with the same action and
        /// items, shifting its indexes through ExpandIndex. Replace and Move keep Count, so only
        /// Item[] is reported for them.
        /// </summary>
        private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                        NotifyCollectionChangedAction.Add,
                                                        e.NewItems,
                                                        this.ExpandIndex(sender, e.NewStartingIndex)));
                    break;
                case NotifyCollectionChangedAction.Remove:
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                        NotifyCollectionChangedAction.Remove,
                                                        e.OldItems,
                                                        this.ExpandIndex(sender, e.OldStartingIndex)));
                    break;
                case NotifyCollectionChangedAction.Replace:
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(
                                                        NotifyCollectionChangedAction.Replace,
                                                        e.OldItems,
                                                        e.NewItems,
                                                        this.ExpandIndex(sender, e.NewStartingIndex)));
                    break;

                case NotifyCollectionChangedAction.Reset:
                    OnPropertyChanged("Count");
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                case NotifyCollectionChangedAction.Move:
                    OnPropertyChanged("Item[]");
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move,
                                                                             e.NewItems,
                                                                             this.ExpandIndex(sender, e.NewStartingIndex),
                                                                             this.ExpandIndex(sender, e.OldStartingIndex)));
                    break;
            }
        }

        /// <summary>
        /// Turns an index local to the sender into a flat index. Negative indexes and unknown
        /// senders give -1. Example: with counts [2,3], an item added at index 1 of the second
        /// child becomes 2 + 1 = 3.
        /// </summary>
        private int ExpandIndex(object sender, int index)
        {
            if (index < 0)
            {
                return -1;
            }
            var listIndex = IndexOfChildList(sender);
            if (listIndex < 0)
            {
                return -1;
            }
            return CountTo(listIndex) + index;
        }
        /// <summary>
        /// Finds the child that holds a flat index and the offset inside it by accumulating counts.
        /// Example: with counts [2,3], index 3 is not below 2, so total becomes 2; it is below 5,
        /// so the offset is 1 in the second child. Returns false when the index is at or past the
        /// combined count.
        /// </summary>
        private bool GetList(int index,out IList list, out int listIndex)
        {
            var total = 0;

            for (var i = 0; i < _lists.Count; i++)
            {
                var total2 = GetList(_lists[i]).Count;
                if (index < total + total2)
                {
                    listIndex = index - total;
                    list = GetList(_lists[i]);
                    return true;
                }
                else
                {
                    total += total2;
                }
            }
            listIndex = -1;
            list = null;
            return false;
        }

        #region IList<T> Member

        /// <summary>
        /// Scans linearly in flat order with object.Equals and returns the first match.
        /// </summary>
        public int IndexOf(T item)
        {
            var index = 0;
            foreach (var list in _lists)
            {
                foreach (var childItem in GetList(list))
                {
                    if (object.Equals(childItem, item))
                    {
                        return index;
                    }
                    index++;
                }
            }

            return -1;
        }
        public void Insert(int index, T item)
        {
            throw new NotSupportedException("List is read only");
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException("List is read only");
        }

        /// <summary>
        /// Gets the child and offset through GetList, then casts the item to T. An index past the
        /// end throws IndexOutOfRangeException.
        /// </summary>
        public T this[int index]
        {
            get
            {
                IList list;
                int listIndex;
                if (GetList(index, out list,out listIndex))
                {
                    return (T)list[listIndex];
                }
                else
                {
                    throw new IndexOutOfRangeException("Index out of range");
                }
                
            }
            set
            {
                throw new NotSupportedException("List is read only");
            }
        }

        #endregion

        #region ICollection<T> Member

        public void Add(T item)
        {
            throw new NotSupportedException("List is read only");
        }

        public void Clear()
        {
            throw new NotSupportedException("List is read only");
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        /// <summary>
        /// After the bounds checks, each child copies itself at the running offset, so items land
        /// back to back in flat order.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (arrayIndex < 0)
            {
                throw new ArgumentOutOfRangeException("arrayIndex", "arrayIndex < 0");
            }
            var count = Count;
            if (count > array.Length - arrayIndex)
            {
                throw new ArgumentOutOfRangeException("array to small");
            }

            foreach (var list in _lists)
            {
                var l = GetList(list);
                l.CopyTo(array, arrayIndex);
                arrayIndex += l.Count;
            }

        }

        /// <summary>
        /// Summed over all children on each read, so it follows their current state.
        /// </summary>
        public int Count
        {
            get
            {
                var total = 0;
                foreach (var list in _lists)
                {
                    total += GetList(list).Count;

                }
                return total;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException("List is read only");
        }

        #endregion

        #region IEnumerable<T> Member
        // ReSharper disable once LoopCanBeConvertedToQuery
        public IEnumerator<T> GetEnumerator()
        {
            // Yields lazily, child by child. Each item is cast to T, so a non-T item throws when
            // the enumeration reaches it.
            foreach (var list in _lists)
            {
                foreach (var item in GetList(list))
                {
                    yield return (T)item;
                }
            }
        }
        #endregion

        #region IEnumerable Member

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region IList Member

        public int Add(object value)
        {
            throw new NotSupportedException("List is read only");
        }

        /// <summary>
        /// Values that are not T, null included, are never found; IndexOf(object) below follows the
        /// same rule.
        /// </summary>
        public bool Contains(object value)
        {
            return value is T && Contains((T)value);
        }

        public int IndexOf(object value)
        {
            if (value is T)
            {
                return IndexOf((T)value);
            }
            return -1;
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException("List is read only");
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }

        public void Remove(object value)
        {
            throw new NotSupportedException("List is read only");
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                throw new NotSupportedException("List is read only");
            }
        }

        #endregion

        #region ICollection Member

        /// <summary>
        /// Copies item by item with SetValue, so the target array's element type decides whether
        /// each item fits.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", "arrayIndex < 0");
            }
            var count = Count;
            if (count > array.Length - index)
            {
                throw new ArgumentOutOfRangeException("array to small");
            }

            foreach (var list in _lists)
            {
                foreach (var item in GetList(list))
                {
                    array.SetValue(item, index);
                    index++;
                }
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the outer list's SyncRoot when the outer list is an ICollection, otherwise the
        /// outer list itself.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                var col = _lists as ICollection;
                if (col != null)
                {
                    return col.SyncRoot;
                }
                return this._lists;
            }
        }

        #endregion

        #region INotifyCollectionChanged Member

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Calls each subscriber separately so that it runs where its target lives. A
        /// DispatcherObject target is invoked synchronously through its Dispatcher at Send
        /// priority. A target whose ISynchronizeInvoke needs it goes through Invoke. Any other
        /// target, including a static handler with no target, is called on the current thread.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handlers = CollectionChanged;
            if (handlers != null)
            {
                foreach (var item in handlers.GetInvocationList())
                {
                    var deTarget = item.Target;

                    var element = deTarget as DispatcherObject;
                    
                    if (element != null && element.Dispatcher != null)
                    {
                        element.Dispatcher.Invoke(
                                item,
                                System.Windows.Threading.DispatcherPriority.Send,
                                this, e);
                    }
                    else if ((deTarget is ISynchronizeInvoke) && ((ISynchronizeInvoke)deTarget).InvokeRequired)
                    {
                        // Invoke on its SynchronizeInvoke
                        ((ISynchronizeInvoke)deTarget).Invoke(item, new object[] { this, e });
                    }
                    else
                    {
                        // Invoke directly
                        ((NotifyCollectionChangedEventHandler)item)(this, e);
                    }

                }
            }

        }
        #endregion

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property changes are raised directly on the calling thread. "Item[]" is the name WPF
        /// bindings use for the indexer.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            var handlers = PropertyChanged;
            if (handlers != null)
            {
                handlers(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
