/*
 * Base model for a selection list view. It keeps item models in its item collection and creates,
 * finds, updates and removes them from item data. Derived classes supply CreateItemModel and
 * GetItemModel and may hook the On methods, which run after each change; every single-item and
 * range operation ends with its notification hook. Any change of the items, of the list's
 * visibility or of an item's property recomputes IsAnyItemVisible, which raises a property change
 * only when the answer flips.
 */
namespace FenraNo.SelectionList
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using FenraNo.Base;
    using FenraNo.Diagnostics;

    /// <summary>
    /// Base class of the Models for the <see cref="SiCSelectionListView"/>
    /// </summary>
    /// <typeparam name="TKey">The type of the key.</typeparam>
    /// <typeparam name="TItem">The type of the model for an item.</typeparam>
    /// <typeparam name="TItemData">The type of the information for an item, which is updates its model.</typeparam>
    /// <typeparam name="TSelectionListType">The type of the selection list.</typeparam>
    public abstract class SiCSelectionListModel<TKey, TItem, TItemData, TSelectionListType> 
        : SiCSelectableItemsNotifyObject<TKey, TItem>,
        SiISelectionList<TItemData, TSelectionListType>

        where TItem : SiISelectionListItem
        where TSelectionListType : struct
    {
        private TSelectionListType _selectionListType;
        private bool _isAnyItemVisible;

        #region model methods
        
        /// <summary>
        /// Creates a new item model.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <returns>The new item model</returns>
        protected abstract TItem CreateItemModel(TItemData info);

        /// <summary>
        /// Looks up the existing model for the given data; UpdateItem and RemoveItem rely on it and
        /// treat null as not found.
        /// </summary>
        protected abstract TItem GetItemModel(TItemData info);

        public virtual void AddItem(TItemData info)
        {
            TItem newModel = this.CreateItemModel(info);

            // The model joins the collection before it receives its data, so item change handling
            // sees it before its data is applied.
            this.Items.Add(newModel);
            newModel.Update(info);

            this.OnItemAdded(info);
        }

        public void AddRange(IList list)
        {
            // Unlike AddItem, each model is updated before the whole batch is added in one call.
            // Every element of the list must be a TItemData, or the foreach cast throws.
            List<TItem> models = new List<TItem>();
            foreach (TItemData info in list)
            {
                var newModel = this.CreateItemModel(info);
                newModel.Update(info);
                models.Add(newModel);
            }

            this.Items.AddRange(models);
            // The per-item hooks run for the whole list first, then the range hook runs once.
            foreach (TItemData info in list)
            {
                this.OnItemAdded(info);
            }

            this.OnItemRangeAdded(list);
        }

        protected virtual void OnItemRangeAdded(IList list)
        {
        }

        protected virtual void OnItemAdded(TItemData info)
        {
        }

        public virtual bool UpdateItem(TItemData info)
        {
            TItem item = this.GetItemModel(info);
            // Data with no matching model is not added; the method only logs a warning when
            // development logging is on, and it returns false.
            if (item != null)
            {
                item.Update(info);

                this.OnItemUpdated(info);
            }
            else
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCLogger.LogWithObjectMembers(
                      SiELogLevel.Warning,
                      "UpdateItem: Cannot find item in SelectionList",
                      info,
                      "UpdateItem");
                }
            }

            return item != null;
        }

        public void UpdateRange(IList list)
        {
            foreach (TItemData info in list)
            {
                // Individual misses are ignored here, and the range hook runs regardless.
                UpdateItem(info);
            }

            this.OnItemRangeUpdated(list);
        }

        protected virtual void OnItemRangeUpdated(IList list)
        {
        }

        protected virtual void OnItemUpdated(TItemData info)
        {
        }

        public virtual bool RemoveItem(TItemData info)
        {
            TItem item = this.GetItemModel(info);

            // OnItemRemoved is called whether or not an item was actually removed; the return
            // value tells which.
            bool result = this.Items.Remove(item);

            this.OnItemRemoved(info);

            return result;
        }

        public void RemoveRange(IList list)
        {
            foreach (TItemData info in list)
            {
                this.RemoveItem(info);
            }

            this.OnItemRangeRemoved(list);
        }

        protected virtual void OnItemRangeRemoved(IList list)
        {
        }

        protected virtual void OnItemRemoved(TItemData info)
        {
        }

        public virtual void ClearItems()
        {
            this.Items.Clear();

            this.OnItemsCleared();
        }

        protected virtual void OnItemsCleared()
        {
        }

        public TSelectionListType SelectionListType
        {
            get
            {
                return this._selectionListType;
            }
            set
            {
                // Equals on the struct value avoids raising a change when the same value is set
                // again.
                if (!this._selectionListType.Equals(value))
                {
                    this._selectionListType = value;
                    this.OnPropertyChanged("SelectionListType");
                }
            }
        }

        /// <summary>
        /// Determines whether [is showing that crystal layer].
        /// </summary>
        /// <returns><c>true</c> if [is showing crystal layer]; otherwise, <c>false</c>.</returns>
        public virtual bool ShowOnCrystalLayer()
        {
            // Base default; derived models override this, ContainerType and GetSelectedItem when
            // they have real answers.
            return false;
        }

        /// <summary>
        /// Gets the type of the container that is currently showing this model.
        /// </summary>
        /// <value>The type of the container.</value>
        public virtual Type ContainerType
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <returns>The currently selected item or <c>null</c> if none is selected.</returns>
        public virtual object GetSelectedItem()
        {
            return null;
        }

        #endregion

        #region update methods

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Recomputing after the base handler lets IsAnyItemVisible reflect the collection
            // after the change.
            this.IsAnyItemVisible = this.CheckItemsVisible();
        }

        protected override void OnIsVisibleChanged(EventArgs eventArgs)
        {
            base.OnIsVisibleChanged(eventArgs);
            this.IsAnyItemVisible = this.CheckItemsVisible();
        }

        protected override void OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
            base.OnItemPropertyChanged(item, propertyName);
            this.IsAnyItemVisible = this.CheckItemsVisible();
        }

        private bool CheckItemsVisible()
        {
            IList<TItem> items = this.Items;
            // An invisible list or an empty one reports false without looking at its items.
            if (this.IsVisible && items.Count > 0)
            {
                // Scans from the end and stops at the first visible item; for example, with items
                // [hidden, visible] the loop returns true at index 1 without checking index 0.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    if (items[i].IsVisible)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets a value indicating whether this instance contains visible items.
        /// </summary>
        /// <value>If an item is visible and the selection list is visible.</value>
        public bool IsAnyItemVisible
        {
            get { return this._isAnyItemVisible; }
            // Only the change handlers in this class set it.
            private set
            {
                if (this._isAnyItemVisible != value)
                {
                    this._isAnyItemVisible = value;

                    // Raised only on a real change; overrides of OnIsAnyItemVisible must call the
                    // base to keep the PropertyChanged notification.
                    this.OnIsAnyItemVisible(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnIsAnyItemVisible(EventArgs eventArgs)
        {
            this.OnPropertyChanged("IsAnyItemVisible");
        }

        #endregion
    }

    /// <summary>
    /// Variant whose item models are typed only by the SiISelectionListItem interface.
    /// </summary>
    public abstract class SiCSelectionListModel<TKey, TItemData, TSelectionListType> 
        : SiCSelectionListModel<TKey, SiISelectionListItem, TItemData, TSelectionListType>
        where TSelectionListType : struct
    {
    }
}
