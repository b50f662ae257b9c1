using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace FenraNo.Data
{
	/// <summary>
	/// Repräsentiert eine gruppierte Sammlung vom Typ <see cref="TItem"/> wobei die gruppierung nach den Werten von <see cref="TGroupProperty"/> geschieht.
	/// </summary>
	/// <typeparam name="TGroupProperty">Typ mit dem die Gruppierung vorgenommen wird.</typeparam>
	/// <typeparam name="TItem">Typ des Elements das gelistet wird. </typeparam>
	/// <typeparam name="TCollection">Wird zum beobachten eingesetzt. Beispiel: Eine Liste der Bill List Lines</typeparam>
	public class SiCGroupingCollectionView<TGroupProperty, TItem, TCollection>
		where TCollection : INotifyCollectionChanged, IList
	{
		/// <summary>
		/// Hält die beobachtete Collection / Liste.
		/// </summary>
		TCollection _observedCollection;

		/// <summary>
		/// Hält die Funktion die den Gruppenwert über die eine Item-Instanz ermittelt.
		/// </summary>
		private Func<TItem, TGroupProperty> _groupPropertyGetter;

		/// <summary>
		/// Hält einen Filter der auf die beobachtete Collection gelegt wird.
		/// </summary>
		private Func<TItem, Boolean> _filter;

		/// <summary>
        /// Hält die vorhandenen Gruppen Key/Value-Dictionary-Optimierung.
		/// </summary>
		private Dictionary<TGroupProperty, SiCGroup<TGroupProperty, TItem>> _groupedItems = new Dictionary<TGroupProperty, SiCGroup<TGroupProperty, TItem>>();

		/// <summary>
        /// Sperrobjekt für den Zugriff auf die Gruppenschlüssel.
		/// </summary>
		private object _groupKeysLock = new object();

		/// <summary>
		/// Hält die GroupWapper für die Gruppen.
		/// </summary>
		private ObservableCollection<SiCGroup<TGroupProperty, TItem>> _groups = new ObservableCollection<SiCGroup<TGroupProperty, TItem>>();

		/// <summary>
		/// Ruft die Funktion ab, die den Gruppenwert über eine Item-Instanz ermittelt. Die kann beispielsweise direkt als statische Funktion oder 
		/// als Lambda-Funktion einer anderen Objektinstanz festgelegt werden.
		/// </summary>
		public Func<TItem, TGroupProperty> GroupPropertyGetter { get { return _groupPropertyGetter; } private set { _groupPropertyGetter = value; } }

        /// <summary>
        /// Ruft die Gruppen dieser <see cref="SiCGroupingCollectionView{TGroupProperty,TItem,TCollection}"/> ab.
        /// </summary>
        public ObservableCollection<SiCGroup<TGroupProperty, TItem>> Groups { get { return _groups; } }

		/// <summary>
		/// Ruft einen Filter ab, welcher auf die beobachtete Collection gelegt wird.
		/// </summary>
		public Func<TItem, Boolean> Filter
		{
			get
			{
				return _filter;
			}
			set
			{
				_filter = value;
				this.HandleReset();
			}
		}

		/// <summary>
		/// Initialisiert eine neue Instanz von <see cref="SiCGroupingCollectionView{TGroupProperty,TItem,TCollection}"/>.
		/// </summary>
		/// <param name="collectionToObserve">Die Collection / Liste die beobachtet werden soll.</param>
		/// <param name="groupPropertyGetter">Die Funktion die den Gruppenwert über eine Item-Instanz ermittelt. Die kann beispielsweise direkt als statische Funktion oder als Lambda-Funktion einer anderen Objektinstanz festgelegt werden.</param>
		public SiCGroupingCollectionView(TCollection collectionToObserve, Func<TItem, TGroupProperty> groupPropertyGetter)
		{
			if (collectionToObserve == null) { throw new ArgumentNullException("collectionToObserve"); }
			if (groupPropertyGetter == null) { throw new ArgumentNullException("groupPropertyGetter"); }

			_observedCollection = collectionToObserve;
			this.GroupPropertyGetter = groupPropertyGetter;
			_observedCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(m_observedCollection_CollectionChanged);
			this.HandleItemsAdded(_observedCollection);
		}


		/// <summary>
		/// Ermittelt oder erstellt und registriert eine noch nicht existierende Gruppe.
		/// </summary>
		/// <param name="groupKey">Gruppenschlüssel, mit dem die Gruppe in den vorhandenen Gruppen gesucht wird.</param>
		/// <param name="createAndAddIfNotFound">Gibt an, ob eine nicht gefundene Gruppe erstellt werden soll.</param>
		/// <returns>Referenz auf die Gruppe oder null, wenn sie nicht existiert und nicht erstellt werden soll.</returns>
		private SiCGroup<TGroupProperty, TItem> GetGroup(TGroupProperty groupKey, Boolean createAndAddIfNotFound)
		{
			if (groupKey == null) { throw new ArgumentNullException("groupKey", "Der Gruppen-Key darf nicht <null> sein, da keine Gruppe mit diesem Key existieren kann!"); }

			SiCGroup<TGroupProperty, TItem> group = null;

			if (_groupedItems.TryGetValue(groupKey, out group) == false)
			{
				if (createAndAddIfNotFound == true)
				{
					// nicht gefunden, also erstellen
					group = CreateAndAddEmptyGroup(groupKey);
				}
			}

			return group;
		}

		/// <summary>
		/// Verarbeitet Add / Remove / Replace / Reset der beobachteten Collection.
		/// </summary>
		void m_observedCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add: { this.HandleItemsAdded(e.NewItems); } break;
				case NotifyCollectionChangedAction.Remove: { this.HandleItemsRemoved(e.OldItems); } break;
				case NotifyCollectionChangedAction.Replace: { this.HandleItemsRemoved(e.OldItems); this.HandleItemsAdded(e.NewItems); } break;
				case NotifyCollectionChangedAction.Reset: { this.HandleReset(); } break;
				default:
					break;
			}
		}

		private void HandleItemsAdded(IList addedItems)
		{
			if (addedItems != null)
			{
				foreach (TItem item in addedItems)
				{
					// Da ja die Collection beobachtet wird wird hier auch der Filter ausgeführt. 
					if (this.Filter == null || this.Filter(item) == true)
					{
						TGroupProperty className = this.GroupPropertyGetter(item);
						var group = GetGroup(className, true);
                        group.Items.Add(item);
					}
				}
			}
		}

		private void HandleItemsRemoved(IList removedItems)
		{
			if (removedItems != null)
			{
				foreach (TItem item in removedItems)
				{
                    TGroupProperty className = this.GroupPropertyGetter(item);
                    var group = GetGroup(className, false);
                    if (group != null)
                    {
                        group.Items.Remove(item);
                        RemoveGroupIfEmpty(group);
                    }
				}
			}
		}

		private void HandleReset()
		{
			this._groupedItems.Clear();
			this.Groups.Clear();
			this.HandleItemsAdded(_observedCollection);
		}

		/// <summary>
		/// Erzeugt eine neue Gruppe und hängt sie an die Liste der Gruppen in dieser Collection an.
		/// </summary>
		private SiCGroup<TGroupProperty, TItem> CreateAndAddEmptyGroup(TGroupProperty groupKey)
		{
			SiCGroup<TGroupProperty, TItem> entry = new SiCGroup<TGroupProperty, TItem>(groupKey, null);

			// Adden zum optimierten dictionary
			_groupedItems.Add(groupKey, entry);

			// sichtbar machen durch anhängen an die ObservableCollection
			_groups.Add(entry);

			return entry;
		}

		/// <summary>
		/// Entfernt die Gruppe, wenn sie keine Elemente enthält.
		/// </summary>
        /// <param name="group">Die zu bearbeitende Gruppe.</param>
		private void RemoveGroupIfEmpty(SiCGroup<TGroupProperty, TItem> group)
		{
			if (group == null) { throw new ArgumentNullException("group"); }

			if (group.Items == null || group.Items.Count == 0)
			{
				_groupedItems.Remove(group.Key);
				_groups.Remove(group);
			}
		}

        /// <summary>
        /// Ruft die Gruppe zum angegebenen Schlüssel ab oder null, wenn keine existiert.
        /// </summary>
        /// <param name="groupKey">Gruppenschlüssel.</param>
        public SiCGroup<TGroupProperty, TItem> GetGroup(TGroupProperty groupKey)
        {
            return GetGroup(groupKey, false);
        }
	}
}
