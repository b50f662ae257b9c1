/*
 * Lazily creates the child item collection for an object that already reports changes to its own
 * properties, and passes every change of that collection to the overridable OnItemsChanged hook.
 * The collection is built on the first read of Items, bound to this object, and is reused after
 * that. The generic Items property and the non-generic interface property return the same
 * instance.
 */
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using FenraNo.Collection;

namespace FenraNo.Base
{
    /// <summary>
    ///     Basis-Klasse für Objekte, die nach außen informieren sobald sich ihre Eigenschaften ändern.
    /// </summary>
    /// <typeparam name="TItem">Der enthaltene Objekt-Typ.</typeparam>
    public abstract class SiCItemsNotifyObject<TItem> : SiCItemNotifyObject, SiIItemsObject where TItem : SiIChildObject
    {
        private SiCObservableCollection<TItem> _items;

        /// <summary>
        ///     Gibt die Items zurück.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SiCObservableCollection<TItem> Items
        {
            get
            {
                // The collection is created once. Because the event handler is attached before the
                // field is set, later reads never subscribe a second time.
                if (_items == null)
                {
                    var col = new SiCItemCollection<TItem>(this);
                    // Every Add, Remove, Replace, Move or Reset on the children reaches
                    // OnItemsChanged, which derived classes override to react to them.
                    col.CollectionChanged += (sender, e) => OnItemsChanged(e);
                    _items = col;
                    // The first read raises a change notice for Items from inside the getter.
                    OnPropertyChanged("Items");
                }

                return _items;
            }
        }

        #region SiIItemsObject Member

        /// <summary>
        /// Reading through the interface also triggers the lazy creation and returns the same
        /// collection as the public property.
        /// </summary>
        IEnumerable SiIItemsObject.Items
        {
            get { return Items; }
        }

        #endregion

        /// <summary>
        ///     Wird aufgerufen, sobald sich die Zusammensetzung der Kind-Objekte (Hinzufügen, Entfernen) ändert.
        /// </summary>
        /// <param name="e">Die Change-Tracking-Argumente.</param>
        protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
        }

        protected override void OnItemPropertyChanged(SiIChildObject item, string propertyName)
        {
            base.OnItemPropertyChanged(item, propertyName);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
