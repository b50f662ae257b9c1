using System.Collections.ObjectModel;
using System.Diagnostics;

namespace FenraNo.Data
{
    /// <summary>
    /// Repräsentiert eine Gruppe, um diese im <see cref="SiCGroupingCollectionView{TGroupProperty,TItem,TCollection}"/> realisieren zu können.
    /// </summary>
    /// <typeparam name="TGroupProperty">Typ mit der die Gruppe identifiziert wird. Beispiel "Mandant-ID" für Gruppierung nach Mandant</typeparam>
    /// <typeparam name="TItem">Typ des Elements das gelistet wird. Beispiel "TImpKartendaten" für die Gruppierung von Kartendaten.</typeparam>
    [DebuggerDisplay("SiCGroup[Key={Key}, Items.Count={Items.Count}]")]
    public class SiCGroup<TGroupProperty, TItem>
    {
        /// <summary>
        /// Hält den Schlüssel nach dem die Gruppe benannt wird
        /// </summary>
        private TGroupProperty _key;

        /// <summary>
        /// Hält die Liste all der Elemente die dieser Gruppe zugeordnet sind.
        /// </summary>
        private ObservableCollection<TItem> _items;

        /// <summary>
        /// Ruft den Schlüssel nach dem die Gruppe benannt wird ab.
        /// </summary>
        public TGroupProperty Key
        {
            get { return _key; }
            private set { _key = value; }
        }

        /// <summary>
        /// Hält die Liste all der Elemente die dieser Gruppe zugeordnet sind.
        /// </summary>
        public ObservableCollection<TItem> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Ruft ab, ob die Gruppe Elemente enthält.
        /// </summary>
        public bool IsEmpty
        {
            get { return _items == null || _items.Count == 0; }
        }

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="SiCGroup{TGroupProperty,TItem}"/>
        /// </summary>
        /// <param name="key">Schlüssel für diese Gruppe.</param>
        /// <param name="items">Elemente die Teil der Gruppe sind.</param>
        public SiCGroup(TGroupProperty key, ObservableCollection<TItem> items = null)
        {
            Key = key;
            if (items == null) { _items = new ObservableCollection<TItem>(); } else { _items = items; }
        }
    }
}
