using System;
using FenraNo.Base;

namespace FenraNo.Collection
{
    /// <summary>
    /// Collection, die beim Einfügen und Entfernen den Parent ihrer Items setzt
    /// </summary>
    internal class SiCItemCollection<T> : SiCObservableCollection<T>
        where T : SiIChildObject
    {
        /// <summary>
        /// Parent des Objekts
        /// </summary>
        private SiIItemsObject _parent;

        /// <summary>
        /// Konstruktor
        /// </summary>
        internal SiCItemCollection(SiIItemsObject parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Inhalt der Liste löschen
        /// </summary>
        protected override void ClearItems()
        {
            int i;

            // ChildObjets auf gültigen Parent prüfen
            for (i = 0; i < Count; i++)
            {
                if (base[i].Parent != _parent)
                    throw new InvalidOperationException(string.Format("Item[{0}] has another Parent", i));
            }

            // alle Parents zurücksetzen
            for (i = 0; i < Count; i++)
            {
                SetParent(base[i], null);
            }

            base.ClearItems();
        }

        /// <summary>
        /// Item in Liste einfügen
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            if (item.Parent != null)
                throw new ArgumentException(string.Format("Item to insert to {0} has a Parent", index));

            base.InsertItem(index, item);

            SetParent(item, _parent);
        }

        /// <summary>
        /// Item an gegebener Position löschen
        /// </summary>
        protected override void RemoveItem(int index)
        {
            T childObject = base[index];

            // parent auf gültigen Wert prüfen
            if (childObject.Parent != _parent)
                throw new InvalidOperationException(string.Format("Item[{0}] has another Parent", index));

            SetParent(childObject, null);

            base.RemoveItem(index);
        }

        /// <summary>
        /// Element am Index setzen
        /// </summary>
        protected override void SetItem(int index, T item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            T childObject = base[index];

            if (ReferenceEquals(item, childObject))
                return;

            if (item.Parent != null)
                throw new ArgumentException(string.Format("Item to set to {0} has a Parent", index));

            SetParent(childObject, null);

            base.SetItem(index, item);

            SetParent(item, _parent);
        }

        private void SetParent(T item, SiIItemsObject parent)
        {
            SiIChildObjectInternal internalItem = item as SiIChildObjectInternal;
            if (internalItem != null)
                internalItem.ParentInternal = parent;
        }
    }
}
