/*
 * Mirrors the UIElements of this observable collection into the layer lists supplied by a
 * SiILayerSource, keeping each layer in the same relative order as the collection. Every
 * collection change is first turned into logical-child registration on the layer source and into
 * removals and ordered insertions in the layers. Only then does the base class raise
 * CollectionChanged, so subscribers see the layers already updated. GroupItems and GroupItem
 * rebuild the layer placement after the layer source's assignment of items to layers has changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace FenraNo.Collections
{
   /// <summary>
   /// Exemple:
   /// - Create a ObservableCollection<UIElement> with 3 items (isItemX)
   /// - Create 3 layers a 2 Layers
   /// - Use SiCLayerItemsCollection on the OvservableCollection to group Items ins the correct Layer
   /// </summary>
   public class SiCLayerItemsCollection : ObservableCollection<UIElement>
   {
      public SiCLayerItemsCollection(SiILayerSource layerSource)
      {
         this.layerSource = layerSource;
      }

      private SiILayerSource layerSource;

      /// <summary>
      /// Layers are brought up to date before base.OnCollectionChanged raises the event, so
      /// handlers never observe a layer that still lags behind the collection.
      /// </summary>
      protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
      {
         switch (e.Action)
         {
            case NotifyCollectionChangedAction.Add:
               foreach (Object item in e.NewItems)
               {
                  layerSource.AddLogicalChild(item);
               }
                  AddList(e.NewItems, e.NewStartingIndex);
                  break;
            case NotifyCollectionChangedAction.Replace:
               // For a replace, the old item leaves its layer before the new item is placed by
               // collection index. Logical children are swapped afterwards.
               RemoveList(e.OldItems, e.OldStartingIndex);
               AddList(e.NewItems, e.NewStartingIndex);
               foreach (Object item in e.OldItems)
               {
                  layerSource.RemoveLogicalChild(item);
               }
               foreach (Object item in e.NewItems)
               {
                  layerSource.AddLogicalChild(item);
               }
               break;
            case NotifyCollectionChangedAction.Move:
               // A move arrives with the same item in OldItems and NewItems. It is taken out of
               // whichever layer holds it and reinserted at the position matching its new
               // collection index.
               RemoveList(e.OldItems, e.OldStartingIndex);
               AddList(e.NewItems, e.NewStartingIndex);
               break;
            case NotifyCollectionChangedAction.Remove:
               foreach (Object item in e.OldItems)
               {
                  layerSource.RemoveLogicalChild(item);
               }
               RemoveList(e.OldItems, e.OldStartingIndex);
               break;
            case NotifyCollectionChangedAction.Reset:
               // A reset raised by ObservableCollection carries no old items, so this loop usually
               // does nothing. Logical children are released in ClearItems instead, while the
               // items can still be enumerated.
               if (e.OldItems != null)
               {
                  foreach (Object item in e.OldItems)
                  {
                     layerSource.RemoveLogicalChild(item);
                  }
               }
               ClearLayers();
               break;
         }
         base.OnCollectionChanged(e);
      }

      /// <summary>
      /// Runs before the base clear empties the list and raises the reset, because afterwards the
      /// removed items can no longer be reached to release them as logical children.
      /// </summary>
      protected override void ClearItems()
      {
         foreach (UIElement item in this)
         {
            layerSource.RemoveLogicalChild(item);
         }
         base.ClearItems();
      }

      private void ClearLayers()
      {
         IList<IList> layers = layerSource.Layers;
         if (layers != null)
         {
            foreach (IList layer in layers)
            {
               if (layer != null)
               {
                  layer.Clear();
               }
            }
         }
      }

      /// <summary>
      /// Empties every layer, then re-adds all items in collection order. Each layer is then
      /// rebuilt purely from GetLayerOf and the current order.
      /// </summary>
      public void GroupItems()
      {
         ClearLayers();
         AddList(this, 0);
      }

      /// <summary>
      /// Moves one element to the layer GetLayerOf now reports, at the position matching its
      /// collection index. It throws if the element is null or not in this collection.
      /// </summary>
      public void GroupItem(UIElement uie)
      {
         if (uie == null)
         {
            throw new ArgumentNullException("uie");
         }
         int itemIndex = IndexOf(uie);
         if (itemIndex < 0)
         {
            throw new ArgumentOutOfRangeException("The UIElement is not in this list");
         }
         UIElement[] items = new UIElement[] { uie };
         RemoveList(items, itemIndex);
         AddList(items, itemIndex);
      }

      /// <summary>
      /// The collection index of items[i] is startIndex + i. Entries that are not UIElements, and
      /// elements whose layer is null, are skipped.
      /// </summary>
      private void AddList(IList items, int startIndex)
      {
         for (int i = 0, count = items.Count; i < count; i++)
         {
            UIElement uie = items[i] as UIElement;
            if (uie != null)
            {
               IList layer = layerSource.GetLayerOf(uie);
               if (layer != null)
               {
                  AddToLayer(layer, i + startIndex, uie);
               }
            }
         }
      }

      /// <summary>
      /// The collection is scanned from the end. The insert position becomes the layer index of the
      /// earliest later item, or one past the nearest earlier item. Example: collection [A,B,C,D],
      /// layer [A,D], placing C at 2: D gives 1, then A (index 0 &lt; 2) gives 0+1=1, so the layer
      /// becomes [A,C,D]. If no collection item is in the layer, the item is appended.
      /// </summary>
      protected virtual void AddToLayer(IList layer, 
                                        int itemIndex, 
                                        UIElement item)
      {
         if (layer.Count == 0)
         {
            layer.Add(item);
            return;
         }
         int layerInsertIndex = -1;
         for (int i = Count - 1; i >= 0; i--)
         {
            int layerIndex = layer.IndexOf(this[i]);
            if (layerIndex >= 0)
            {
               layerInsertIndex = layerIndex;
               if (i < itemIndex)
               {
                  layerInsertIndex++;
                  break;
               }
            }
         }
         if (layerInsertIndex >= 0)
         {
            layer.Insert(layerInsertIndex, item);
         }
         else
         {
            layer.Add(item);
         }
      }

      /// <summary>
      /// Walks the items backwards. startIndex only offsets the loop counter. Each item is removed
      /// from the first layer that contains it, and no other layer is searched.
      /// </summary>
      private void RemoveList(IList items, int startIndex)
      {
         for (int i = startIndex + items.Count - 1; i >= startIndex; i--)
         {
            object uie = items[i - startIndex];
            foreach (IList layer in layerSource.Layers)
            {
               int layerIndex = layer.IndexOf(uie);
               if (layerIndex >= 0)
               {
                  layer.RemoveAt(layerIndex);
                  break;
               }
            }
         }
      }
   }
}
