/*
 * Keeps an observable collection's items present in a separately assigned IList. After every
 * change, the current items and the removed items are taken out of the wrapped list, and the
 * current items are added back in order. Between BeginInit and EndInit, which may be nested, this
 * synchronisation is deferred. It runs once at the outermost EndInit, using a snapshot of the
 * items taken at the outermost BeginInit. Assigning WrappedCollection moves the items from the old
 * list to the new one and raises WrappedCollectionChanged.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace FenraNo.Collections
{
   public class SiCSubCollection<TItem> : ObservableCollection<TItem>,
                                          ISupportInitialize
   {
      public SiCSubCollection()
      {
      }

      public SiCSubCollection(IList wrappedCollection)
      {
         this.wrappedCollection = wrappedCollection;
      }

      /// <summary>
      /// Raised after WrappedCollection has been assigned a different list and the items have been
      /// transferred.
      /// </summary>
      public event EventHandler WrappedCollectionChanged;

      /// <summary>
      /// Outside an init block, the current items are removed from the wrapped list here. The reset
      /// raised by the base clear carries no old items, and afterwards Count is zero, so the later
      /// synchronisation would remove nothing. Inside a block, only the pending flag is set, and
      /// the BeginInit snapshot covers these items.
      /// </summary>
      protected override void ClearItems()
      {
         if (initCount == 0)
         {
            if (wrappedCollection != null)
            {
               for (int i = Count - 1; i >= 0; i--)
               {
                  wrappedCollection.Remove(this[i]);
               }
            }
         }
         else
         {
            UpdateWrappedList(null);
         }
         base.ClearItems();
      }

      /// <summary>
      /// Removed items come from e.OldItems. For a reset this is null, which is why ClearItems
      /// handles clearing separately.
      /// </summary>
      protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
      {
         UpdateWrappedList(e.OldItems);
         base.OnCollectionChanged(e);
      }

      public IList WrappedCollection
      {
         get
         {
            return wrappedCollection;
         }
         set
         {
            // Reassigning the same list is ignored, so the items are not removed and re-added.
            if (ReferenceEquals(wrappedCollection, value))
            {
               return;
            }
            if (wrappedCollection != null)
            {
               for (int i = Count - 1; i >= 0; i--)
               {
                  wrappedCollection.Remove(this[i]);
               }
            }
            wrappedCollection = value;
            if (wrappedCollection != null)
            {
               for (int i = 0, count = Count; i < count; i++)
               {
                  wrappedCollection.Add(this[i]);
               }
            }
            // The new list has just received every current item, so a deferred update is no longer
            // needed.
            mustUpdate = false;
            OnWrappedCollectionChanged();
         }
      }

      private void OnWrappedCollectionChanged()
      {
         EventHandler handler = WrappedCollectionChanged;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      /// <summary>
      /// The snapshot is taken only at the outermost call. It is what EndInit removes from the
      /// wrapped list, so items removed inside the block still disappear from it.
      /// </summary>
      public void BeginInit()
      {
         if (initCount == 0)
         {
            oldItems = this.ToArray();
         }
         initCount++;
      }

      /// <summary>
      /// Only the outermost EndInit applies a pending update, and it releases the snapshot either
      /// way. An unmatched call throws.
      /// </summary>
      public void EndInit()
      {
         initCount--;
         if (initCount < 0)
         {
            throw new InvalidOperationException("EndInt() befor BeginInit().");
         }
         if (initCount == 0)
         {
            if (mustUpdate)
            {
               UpdateWrappedListInternal(oldItems);
            }
            oldItems = null;
         }
      }

      private void UpdateWrappedList(IList oldItems)
      {
         if (initCount == 0)
         {
            UpdateWrappedListInternal(oldItems);
         }
         else
         {
            mustUpdate = true;
         }
      }

      /// <summary>
      /// Removal and re-adding both go through IList.Remove and Add, so the current items end up at
      /// the wrapped list's tail in this collection's order. Example: wrapped [X,a,b] with this
      /// collection now [b,c] and old item a gives [X,b,c].
      /// </summary>
      private void UpdateWrappedListInternal(IList oldItems)
      {
         if (wrappedCollection == null)
         {
            return;
         }
         // A wrapped list that supports ISupportInitialize is bracketed with BeginInit and
         // EndInit, and the finally block closes it even if Remove or Add throws.
         ISupportInitialize wci = wrappedCollection as ISupportInitialize;
         if (wci != null)
         {
            wci.BeginInit();
         }
         try
         {
            if (oldItems != null)
            {
               for (int i = oldItems.Count - 1; i >= 0; i--)
               {
                  wrappedCollection.Remove(oldItems[i]);
               }
            }
            for (int i = Count - 1; i >= 0; i--)
            {
               wrappedCollection.Remove(this[i]);
            }
            for (int i = 0, count = Count; i < count; i++)
            {
               wrappedCollection.Add(this[i]);
            }
            mustUpdate = false;
         }
         finally
         {
            if (wci != null)
            {
               wci.EndInit();
            }
         }
      }

      private IList wrappedCollection;

      private int initCount;
      private bool mustUpdate;
      private TItem[] oldItems;
   }
}
