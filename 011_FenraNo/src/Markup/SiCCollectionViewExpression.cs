/*
 * Builds a ListCollectionView from ItemsSource, filters it by one value, and returns a slice of
 * the filtered view chosen by the owning extension's ReturnValue, ValuePath and SearchPath.
 * Setting ItemsSource rebuilds CollectionView; every new view gets FilterItem installed and the
 * previous one has its filter removed. GetResult stores the filter value, refreshes the view if
 * that value changed, then reads the result. Callers therefore just pass the current filter value
 * each time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace FenraNo.Markup {

   /// <summary>
   /// The SiCCollectionViewExpression implements the main functionality for SiCCollectionViewConverterExtension
   /// </summary>
   internal class SiCCollectionViewExpression : DependencyObject {

      /// <summary>
      /// Its change callback moves the FilterItem predicate from the old view to the new one.
      /// </summary>
      public static readonly DependencyProperty CollectionViewProperty = DependencyProperty.Register(
         "CollectionView", typeof(ListCollectionView), typeof(SiCCollectionViewExpression),
         new FrameworkPropertyMetadata(null, CollectionViewPropertyChanged));

      public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
         "ItemsSource", typeof(object), typeof(SiCCollectionViewExpression),
         new FrameworkPropertyMetadata(null, ItemsSourcePropertyChanged));

      /// <summary>
      /// Starts as null, not UnsetValue, so before any selection only items (or their SearchPath
      /// values) equal to null pass the filter.
      /// </summary>
      private object _filterValue;

      protected SiCCollectionViewExtensionBase CollectionViewExtension { get; private set; }

      public SiCCollectionViewExpression(SiCCollectionViewExtensionBase collectionViewConverterExtension) {
         CollectionViewExtension = collectionViewConverterExtension;
      }

      public ListCollectionView CollectionView {
         get { return (ListCollectionView)GetValue(CollectionViewProperty); }
         set { SetValue(CollectionViewProperty, value); }
      }

      private static void CollectionViewPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
         var expression = (SiCCollectionViewExpression)sender;
         expression.OnCollectionViewChanged((ListCollectionView)args.OldValue, (ListCollectionView)args.NewValue);
      }

      protected virtual void OnCollectionViewChanged(ListCollectionView oldValue, ListCollectionView newValue) {
         if (oldValue != null) {
            // Removes the predicate so the discarded view no longer filters through this
            // expression.
            oldValue.Filter = null;
         }
         if (newValue != null) {
            newValue.Filter = FilterItem;
         }
      }

      public object ItemsSource {
         get { return (object)GetValue(ItemsSourceProperty); }
         set { SetValue(ItemsSourceProperty, value); }
      }

      private static void ItemsSourcePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args) {
         var expression = (SiCCollectionViewExpression)sender;
         expression.OnItemsSourceChanged(args.OldValue, args.NewValue);
      }

      private void OnItemsSourceChanged(object oldValue, object newValue) {
         // A null source clears the view, after which GetResult returns null.
         CollectionView = newValue == null ? null : CreateListCollectionView(newValue);
      }

      private bool FilterItem(object item) {
         // UnsetValue means no filter: every item passes.
         if (_filterValue == DependencyProperty.UnsetValue) {
            return true;
         }
         string searchPath = CollectionViewExtension.SearchPath;
         // Example: SearchPath "Id" and filter value 5 keep items whose Id equals 5 under
         // object.Equals, so a boxed int 5 matches but a long 5 does not.
         return object.Equals(string.IsNullOrEmpty(searchPath) ? item : SiCWpfTools.GetValue(item, searchPath), _filterValue);
      }

      private ListCollectionView CreateListCollectionView(object items) {
         // An IList is used as is, an IListSource is unwrapped, and any other enumerable is copied
         // once, so later changes to such a source do not reach the view.
         IList list = items as IList;
         if (list == null && items is IListSource) {
            list = ((IListSource)items).GetList();
         }
         if (list == null && items is IEnumerable) {
            list = new ArrayList();   //加入一个拷贝
            foreach (object itm in (IEnumerable)items)
               list.Add(itm);
         }
         // Input that is neither a list nor enumerable, for example a single object, is rejected.
         if (list == null)
            throw new InvalidOperationException(
               string.Format("{0}: {1} is not Supported for Items", this.GetType().FullName, items.GetType().FullName));
         return new ListCollectionView(list);
      }

      protected internal void UpdateSelection(object filterValue) {
         // Reference comparison: two boxed values with equal content are separate instances, so
         // they count as a change and trigger a Refresh.
         if (_filterValue == filterValue) {
            return;
         }
         _filterValue = filterValue;
         var collectionView = CollectionView;
         if (collectionView != null) {
            // Refresh reruns FilterItem over every item with the new value.
            collectionView.Refresh();
         }
      }

      internal object GetResult(object filterValue) {
         UpdateSelection(filterValue);
         var collectionView = CollectionView;
         if (collectionView == null) {
            return null;
         }
         object value;
         string valuePath = CollectionViewExtension.ValuePath;
         bool needValuePath = !string.IsNullOrEmpty(valuePath);
         switch (CollectionViewExtension.ReturnValue) {
            case SiECollectionViewReturnValue.Enumeration:
               // Enumeration without a ValuePath returns the live view itself; with a ValuePath it
               // falls through to List so each item gets projected.
               if (!needValuePath) {
                  value = collectionView;
                  break;
               }
               goto case SiECollectionViewReturnValue.List;

            case SiECollectionViewReturnValue.List:
               var result = new ArrayList(collectionView.Count);
               if (needValuePath) {
                  // PropertyGroupDescription.GroupNameFromItem reads the ValuePath value from each
                  // item; null items stay null in the list.
                  var pgd = new PropertyGroupDescription(valuePath);
                  foreach (object itm in collectionView) {
                     result.Add(itm == null ? null : pgd.GroupNameFromItem(itm, 0, null));
                  }
               } else {
                  foreach (object itm in collectionView) {
                     result.Add(itm);
                  }
               }
               // Lists return here, skipping the ValuePath step at the end because each item was
               // already projected.
               return result;

            case SiECollectionViewReturnValue.Count:
               // The count is taken after filtering.
               return collectionView.Count;

            case SiECollectionViewReturnValue.CurrentItem:
               value = collectionView.CurrentItem;
               break;

            case SiECollectionViewReturnValue.FirstItem:
               // Takes the first item in view order, or null when the filter leaves nothing.
               var enm = ((IEnumerable)collectionView).GetEnumerator();
               value = enm.MoveNext() ? enm.Current : null;
               break;

            default:
               throw new IndexOutOfRangeException(string.Format("{0}: ReturnValue out of range ({1})", CollectionViewExtension.GetType().FullName, CollectionViewExtension.ReturnValue));
         }
         // For CurrentItem and FirstItem, ValuePath is applied to the single chosen item; a null
         // item stays null.
         if (value == null)
            return null;
         if (!needValuePath)
            return value;
         return SiCWpfTools.GetValue(value, valuePath);
      }

   }

}
