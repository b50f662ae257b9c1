/*
 * Enables group selection for a tree of items. It subscribes to every item's SelectionRequested
 * event, including sub items, and follows collections that report changes. When a request arrives
 * while Ctrl or Shift is held, it sets the selection flags itself and marks the request as
 * handled. A depth-first flattened list of all items sets the order used for Shift ranges. This
 * list is cached and dropped whenever an item is added or removed. The last requested item is kept
 * as the anchor, and Stop detaches from the root items given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace FenraNo.Collections
{
    /// <summary>
    ///  Activates multi-selection for items which implement the SiIMultiSelectableItem interface
    ///  by handling the SelectionRequested event.
    /// </summary>
    public class SiCMultiSelectionCoordinator
    {
        /// <summary>
        /// The typed sequence serves both as the source for flattening and as the root that Stop
        /// detaches from.
        /// </summary>
        public SiCMultiSelectionCoordinator(IEnumerable<SiIMultiSelectableItem> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            _items = items;
            _originalItems = items;
            // Passing null as the old items means only subscribing happens.
            HandleItemsChanged(null, items);
        }

        public SiCMultiSelectionCoordinator(IEnumerable items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            // OfType is lazy, so each rebuild of the flat list sees the current contents of a
            // changing collection.
            _items = items.OfType<SiIMultiSelectableItem>();
            _originalItems = items;
            HandleItemsChanged(null, items);
        }

        /// <summary>
        /// Unsubscribes the root collection and every item and sub item that is reachable at this
        /// moment.
        /// </summary>
        public void Stop()
        {
            HandleItemsChanged(_originalItems, null);
        }

        private void HandleReset()
        {
            var activeItem = _activeItem;
            foreach (var item in _subscribedItems.ToList())
            {
                HandleItemRemoved(item);
            }
            HandleItemsChanged(_originalItems, _originalItems);
            _cachedFlatItems = null;
            if (activeItem != null && _subscribedItems.Contains(activeItem))
            {
                _activeItem = activeItem;
            }
        }

        private void HandleItemsChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            HandleItemsRemoved(oldItems);
            HandleItemsAdded(newItems);
        }

        /// <summary>
        /// Both lists are processed for a Replace. A Reset carries no item lists, so every known
        /// item is detached and the current tree is attached again.
        /// </summary>
        private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                HandleReset();
                return;
            }
            HandleItemsAdded(e.NewItems);
            HandleItemsRemoved(e.OldItems);
        }

        /// <summary>
        /// If the collection itself reports changes, later additions and removals are followed.
        /// Each item is then subscribed, and through HandleItemAdded so are its sub items.
        /// </summary>
        private void HandleItemsAdded(IEnumerable newItems)
        {
            if (newItems != null)
            {
                var cc = newItems as INotifyCollectionChanged;
                if (cc != null)
                {
                    cc.CollectionChanged += items_CollectionChanged;
                }
                foreach (var itemsAddedItem in newItems.OfType<SiIMultiSelectableItem>())
                {
                    HandleItemAdded(itemsAddedItem);
                }
            }
        }

        private void HandleItemsRemoved(IEnumerable oldItems)
        {
            if (oldItems != null)
            {
                var cc = oldItems as INotifyCollectionChanged;
                if (cc != null)
                {
                    cc.CollectionChanged -= items_CollectionChanged;
                }

                foreach (var itemsRemovedItem in oldItems.OfType<SiIMultiSelectableItem>())
                {
                    HandleItemRemoved(itemsRemovedItem);
                }
            }
        }

        private void HandleItemAdded(SiIMultiSelectableItem addedItem)
        {
            // The cache is dropped for every call, even a null item, so the next flat list
            // includes the change.
            _cachedFlatItems = null;

            if (addedItem != null)
            {
                addedItem.SelectionRequested += item_SelectionRequested;
                _subscribedItems.Add(addedItem);

                // Sub items may be null; HandleItemsAdded skips null.
                var subItems = addedItem.GetSubItems();
                HandleItemsAdded(subItems);
            }
        }

        private void HandleItemRemoved(SiIMultiSelectableItem removedItem)
        {
            _cachedFlatItems = null;

            if (removedItem != null)
            {
                removedItem.SelectionRequested -= item_SelectionRequested;
                _subscribedItems.Remove(removedItem);

                var subItems = removedItem.GetSubItems();
                HandleItemsRemoved(subItems);

                // Clearing the anchor makes the next Shift range start from the first selected
                // item in the flat list.
                if (Equals(removedItem, _activeItem))
                {
                    _activeItem = null;
                }
            }
        }

        private void item_SelectionRequested(object sender, SiCHandledEventArgs e)
        {
            // The anchor is the last requested item or, if there is none yet, the first selected
            // item in flat order.
            var previousActiveItem = _activeItem ?? GetFlatItems().FirstOrDefault(item => item.IsSelected);

            // A sender without the interface gives null, which yields an empty Shift range and
            // skips the Ctrl toggle.
            _activeItem = sender as SiIMultiSelectableItem;

            var multiSelectionPerformed = UpdateMultiSelection(previousActiveItem, _activeItem);

            // Handled is set only when Ctrl or Shift was held. Without a modifier, the request is
            // left to the item.
            if (multiSelectionPerformed)
            {
                e.Handled = true;
            }
        }

        private bool UpdateMultiSelection(SiIMultiSelectableItem previousActiveItem,
                                          SiIMultiSelectableItem newActiveItem)
        {
            // The keyboard state is read at the moment the event is handled.
            var isCtrlPressed = IsControlKeyDown();
            var isShiftPressed = IsShiftKeyDown();

            var multiSelectionPerformed = isCtrlPressed || isShiftPressed;
            if (!multiSelectionPerformed)
            {
                return false;
            }

            // Every flattened item is told before and after the changes, so all flag changes
            // happen between these two calls.
            StartMultiSelection();

            if (isShiftPressed)
            {
                // Example with the flat list A, B, C, D, E, anchor B and Shift-click on D: the
                // range is B, C, D. Without Ctrl, E is deselected if it was selected, and C and D
                // are selected. With Ctrl as well, the existing selection is kept and the range is
                // added to it.
                var itemsInSelectionRange = GetItemsBetween(previousActiveItem, newActiveItem);
                if (!isCtrlPressed)
                {
                    var allSelectedItems = GetFlatItems().Where(item => item.IsSelected);
                    foreach (var item in allSelectedItems.Except(itemsInSelectionRange))
                    {
                        item.SetMultiSelected(false);
                    }
                }

                foreach (var selectionChangeCandidate in itemsInSelectionRange)
                {
                    // Only unselected items are set, so items already in the selection get no
                    // extra call.
                    if (selectionChangeCandidate != null
                        && !selectionChangeCandidate.IsSelected)
                    {
                        selectionChangeCandidate.SetMultiSelected(true);
                    }
                }
            }
            else if (isCtrlPressed && newActiveItem != null)
            {
                // Ctrl alone toggles the clicked item. It still becomes the anchor for the next
                // Shift click.
                newActiveItem.SetMultiSelected(!newActiveItem.IsSelected);
            }

            FinishMultiSelection();

            return multiSelectionPerformed;
        }

        private void StartMultiSelection()
        {
            foreach (var item in GetFlatItems())
            {
                item.HandleMultiSelectionStarted();
            }
        }

        private void FinishMultiSelection()
        {
            foreach (var item in GetFlatItems())
            {
                item.HandleMultiSelectionFinished();
            }
        }

        /// <summary>
        /// Gets the items that lie between the two specified items.
        /// </summary>
        /// <param name="item1">An item.</param>
        /// <param name="item2">Another item.</param>
        /// <returns>The items that lie between item 1 and item 2 in the linear list of items (including the start and end item).</returns>
        private IEnumerable<SiIMultiSelectableItem> GetItemsBetween(SiIMultiSelectableItem item1, SiIMultiSelectableItem item2)
        {
            // If either end is null, no items are returned.
            if (item1 == null || item2 == null)
            {
                yield break;
            }
            if (object.Equals(item1, item2))
            {
                yield return item1;
                yield break;
            }
            var flatItems = GetFlatItems();
            var isInTargetRange = false;
            var stop = false;
            // Whichever of the two items comes first in flat order opens the range and the other
            // closes it, so anchor D with a click on B also gives B, C, D. If only one is found,
            // the range runs to the end of the list; if neither is found, nothing is returned.
            foreach (var item in flatItems)
            {
                if (object.Equals(item, item1) || object.Equals(item, item2))
                {
                    if (!isInTargetRange)
                    {
                        isInTargetRange = true;
                    }
                    else
                    {
                        stop = true;
                    }
                }
                if (isInTargetRange)
                {
                    yield return item;
                }
                if (stop)
                {
                    break;
                }
            }
        }

        private IEnumerable<SiIMultiSelectableItem> GetFlatItems()
        {
            // Built on demand. HandleItemAdded and HandleItemRemoved reset it to null.
            if (_cachedFlatItems == null)
            {
                _cachedFlatItems = CreateFlatItems(_items);
            }
            return _cachedFlatItems;
        }

        private static IEnumerable<SiIMultiSelectableItem> CreateFlatItems(
            IEnumerable<SiIMultiSelectableItem> hierarchicalItems)
        {
            if (hierarchicalItems == null || !hierarchicalItems.Any())
            {
                return Enumerable.Empty<SiIMultiSelectableItem>();
            }

            var flatItems = new List<SiIMultiSelectableItem>();
            // Pre-order depth-first walk: the parent comes first, then its whole subtree. A with
            // children A1 and A2, followed by B, gives A, A1, A2, B.
            foreach (var item in hierarchicalItems)
            {
                flatItems.Add(item);

                var subItems = item.GetSubItems();
                if (subItems != null)
                {
                    // Sub items without the interface are skipped, together with their own
                    // children.
                    var subFlatItems = CreateFlatItems(subItems.OfType<SiIMultiSelectableItem>());
                    if (subFlatItems != null && subFlatItems.Any())
                    {
                        flatItems.AddRange(subFlatItems);
                    }
                }
            }
            return flatItems;
        }

        private static bool IsControlKeyDown()
        {
            // Either Ctrl key counts.
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        private static bool IsShiftKeyDown()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        /// <summary>
        /// Items with the interface, used to build the flat list.
        /// </summary>
        private IEnumerable<SiIMultiSelectableItem> _items;
        /// <summary>
        /// The sequence given at construction, used by Stop to unsubscribe.
        /// </summary>
        private IEnumerable _originalItems;
        /// <summary>
        /// Anchor for Shift ranges. It is cleared when that item is removed.
        /// </summary>
        private SiIMultiSelectableItem _activeItem;
        /// <summary>
        /// Flat list in depth-first order, or null when it must be rebuilt.
        /// </summary>
        private IEnumerable<SiIMultiSelectableItem> _cachedFlatItems;
        /// <summary>
        /// Items whose SelectionRequested event is currently handled.
        /// </summary>
        private readonly HashSet<SiIMultiSelectableItem> _subscribedItems = new HashSet<SiIMultiSelectableItem>();
    }
}
