/*
 * Generic base for objects that own a list of child items and carry a GUI element key. The
 * constructor creates an SiCItemCollection with this object as its owner and routes its
 * CollectionChanged to the virtual OnItemsChanged. It then stores the collection in the read-only
 * Items property. Whenever GuiElementKey changes, the inherited ItemKey is set to the same value,
 * so ItemKey follows GuiElementKey.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using FenraNo.Collection;
using FenraNo.Data;

namespace FenraNo.Base
{
	public abstract class SiCItemsDependencyObject<TGuiElementKey, TItem> : SiCItemDependencyObject, SiIItemsObject where TItem : SiIChildObject
	{
		public static readonly DependencyProperty GuiElementKeyProperty =
			DependencyProperty.Register("GuiElementKey",
			                            typeof (TGuiElementKey),
			                            typeof (SiCItemsDependencyObject<TGuiElementKey, TItem>),
			                            new FrameworkPropertyMetadata(default(TGuiElementKey),
				                            (sender, args) =>
				                            {
					                            // The callback runs only on a real change. For an
					                            // int key, ItemKey stays null until GuiElementKey
					                            // moves away from its default 0.
					                            var pItem = (SiCItemsDependencyObject<TGuiElementKey, TItem>) sender;
					                            // NOTE: sender.SetValue(ItemKeyPropertyKey, args.NewValue) would result in throw new InvalidOperationException(SR.Get(SRID.ReadOnlyChange));
					                            // From SR.Get(SRID.ReadOnlyChange):  Not allowed to call this method because this property is transitioning between read-write and read-only.
					                            pItem.ItemKey = args.NewValue;
				                            }));

		public TGuiElementKey GuiElementKey
		{
			get { return (TGuiElementKey) GetValue(GuiElementKeyProperty); }
			set { SetValue(GuiElementKeyProperty, value); }
		}

		private static readonly DependencyPropertyKey ItemsPropertyKey = DependencyProperty.RegisterReadOnly("Items", typeof(IList<TItem>), typeof(SiCItemsDependencyObject<TGuiElementKey, TItem>), new PropertyMetadata(null));
		public static readonly DependencyProperty ItemsProperty = ItemsPropertyKey.DependencyProperty;

		/// <summary>
		/// Tells the designer to serialize the list's contents rather than replace the list
		/// reference.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public IList<TItem> Items
		{
			get { return (IList<TItem>) GetValue(ItemsPropertyKey.DependencyProperty); }
			private set { SetValue(ItemsPropertyKey, value); }
		}

		protected virtual void OnItemsChanged(NotifyCollectionChangedEventArgs e)
		{
		}

		public SiCItemsDependencyObject()
		{
			// The collection receives this object in its constructor, and Items is set only here,
			// through the private setter.
			var pItems = new SiCItemCollection<TItem>(this);
			pItems.CollectionChanged += (sender, e) => OnItemsChanged(e);
			Items = pItems;
		}

		/// <summary>
		/// Explicit non-generic view for SiIItemsObject consumers; it returns the same list
		/// instance.
		/// </summary>
		IEnumerable SiIItemsObject.Items
		{
			get { return Items; }
		}
	}
}
