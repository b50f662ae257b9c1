/*
 * Observable collection with a ListCollectionView over itself that can sort by the item values.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;

namespace FenraNo.Base
{
    public class SiCSortedObservableCollection<TItem> : FenraNo.Collection.SiCObservableCollection<TItem>
    {
        public SiCSortedObservableCollection()
        {
            _collectionView = new ListCollectionView(this);
        }

        private readonly ListCollectionView _collectionView;

        public ListCollectionView CollectionView
        {
            get { return _collectionView; }
        }

        public void SortOrder(ListSortDirection order)
        {
            // Clearing first means each call replaces the earlier sort instead of adding to it.
            _collectionView.SortDescriptions.Clear();
            // An empty property name sorts by the items themselves, so the items must be
            // comparable. Only the view is sorted; the collection keeps its own order.
            _collectionView.SortDescriptions.Add(new SortDescription("", order));
        }
    }
}
