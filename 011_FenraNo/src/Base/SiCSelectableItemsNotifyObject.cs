/*
 * Adds a selected state to the object and keeps a list of its children whose IsSelected is true. A
 * child's membership in that list is brought up to date whenever the child reports any property
 * change. When the child collection is reset, the list is emptied.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using FenraNo.Data;

namespace FenraNo.Base
{
    /// <summary>
    ///     Basisklasse für alle Business-Objekte, die selektierbar sind.
    /// </summary>
    /// <typeparam name="TItem">Der enthaltene Objekt-Typ.</typeparam>
    public abstract class SiCSelectableItemsNotifyObject<TItem> : SiCItemsNotifyObject<TItem>, SiISelection<TItem>, SiISelectable
        where TItem : SiIChildObject, SiISelectable
    {
        /// <summary>
        /// Backing field of the object's own selected state. It is independent of whether any child
        /// is selected.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Readonly, so bindings to SelectedItems always see the same list instance.
        /// </summary>
        private readonly ObservableCollection<TItem> _selectedItems = new ObservableCollection<TItem>();

        /// <summary>
        ///     Gibt zurück bzw. setzt einen Wert, ob das Objekt selektiert ist.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                // Notices are raised only on a real change, so setting the same value twice raises
                // nothing.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnIsSelectedChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        ///     Gibt die selektierten Items zurück.
        /// </summary>
        public ObservableCollection<TItem> SelectedItems
        {
            get { return _selectedItems; }
        }

        #region Overrides

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // A Reset means the child list was rebuilt, so the selected list is rebuilt from the
            // children. The other actions drop removed children and take in added children that
            // are selected.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _selectedItems.Clear();
                foreach (var item in Items)
                {
                    if (item.IsSelected)
                    {
                        _selectedItems.Add(item);
                    }
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (var oldItem in e.OldItems)
                    {
                        if (oldItem is TItem)
                        {
                            _selectedItems.Remove((TItem) oldItem);
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var newItem in e.NewItems)
                    {
                        if (newItem is TItem && ((TItem) newItem).IsSelected && !_selectedItems.Contains((TItem) newItem))
                        {
                            _selectedItems.Add((TItem) newItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs for any property name, not only IsSelected, so any notice from a child makes its
        /// membership match its current IsSelected value.
        /// </summary>
        protected override void OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
            base.OnItemPropertyChanged(item, propertyName);

            // Children that are not of type TItem are ignored.
            if (item is TItem)
            {
                var child = (TItem) item;

                if (child.IsSelected)
                {
                    // Nur hinzufügen wenn das Item nicht bereits in der Liste enthalten ist
                    if (!_selectedItems.Contains(child))
                    {
                        _selectedItems.Add(child);
                    }
                }
                else
                {
                    // Removing a child that is not in the list has no effect.
                    _selectedItems.Remove(child);
                }
            }
        }

        #region Verarbeitung von Selection-Changed

        /// <summary>
        ///     Wird aufgerufen, sobald sich die IsSelected-Property ändert.
        /// </summary>
        /// <param name="e">Die Event-Argumente</param>
        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            OnPropertyChanged("IsSelected");
        }

        /// <summary>
        ///     Wird aufgerufen, sobald sich die Liste an selektierten Items im Data geändert hat.
        /// </summary>
        /// <param name="e">Die Change-Tracking-Argumente.</param>
        protected virtual void OnSelectedItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("IsSelected");
        }

        #endregion

        #endregion
    }
}
