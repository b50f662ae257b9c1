/*
 * Base class for item objects built on DependencyObject: it holds a key, visibility and enabled
 * flags, plus read-only Parent and Container values that only holders of SiIChildObjectInternal
 * can set. OnPropertyChanged(string) raises PropertyChanged and then hands the change to the
 * parent's OnItemPropertyChanged. That method runs the virtual hook and forwards to its own
 * parent, so one change climbs every ancestor until Parent is null. Dependency property changes
 * are exposed separately through the DependencyPropertyChanged event.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using FenraNo.Data;

namespace FenraNo.Base
{
	public abstract class SiCItemDependencyObject : DependencyObject, INotifyPropertyChanged, SiIItemObject, SiIChildObjectInternal
	{
		/// <summary>
		/// Shared boxed booleans; TrueBox serves as the default for IsVisible and IsEnabled, so the
		/// metadata holds a single boxed value instead of boxing again.
		/// </summary>
		public static readonly object TrueBox = true;
		public static readonly object FalseBox = false;

		/// <summary>
		/// Read-only registration: only code holding this key can write ItemKey, which here means
		/// the protected setter used by subclasses.
		/// </summary>
		private static readonly DependencyPropertyKey ItemKeyPropertyKey = DependencyProperty.RegisterReadOnly("ItemKey", typeof (object), typeof (SiCItemDependencyObject), new PropertyMetadata(null));

		public static readonly DependencyProperty ItemKeyProperty = ItemKeyPropertyKey.DependencyProperty;

		public object ItemKey
		{
			get { return GetValue(ItemKeyPropertyKey.DependencyProperty); }
			protected set { SetValue(ItemKeyPropertyKey, value); }
		}

		public static readonly DependencyProperty IsVisibleProperty =
			DependencyProperty.Register("IsVisible",
				typeof (bool),
				typeof (SiCItemDependencyObject),
				new FrameworkPropertyMetadata(TrueBox, OnIsVisibleChanged));

		public bool IsVisible
		{
			get { return (bool) GetValue(IsVisibleProperty); }
			set { SetValue(IsVisibleProperty, value); }
		}

		/// <summary>
		/// WPF change callbacks must be static, so this casts the sender and forwards to the
		/// instance virtual. Overrides receive EventArgs.Empty, not the old and new values.
		/// </summary>
		private static void OnIsVisibleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var pItem = (SiCItemDependencyObject) sender;
			pItem.OnIsVisibleChanged(System.EventArgs.Empty);
		}

		protected virtual void OnIsVisibleChanged(System.EventArgs eventArgs)
		{
		}

		public static readonly DependencyProperty IsEnabledProperty =
			DependencyProperty.Register("IsEnabled", typeof (bool), typeof (SiCItemDependencyObject), new FrameworkPropertyMetadata(TrueBox));

		public bool IsEnabled
		{
			get { return (bool) GetValue(IsEnabledProperty); }
			set { SetValue(IsEnabledProperty, value); }
		}

		private static readonly DependencyPropertyKey ParentPropertyKey = DependencyProperty.RegisterReadOnly("Parent", typeof (SiIItemsObject), typeof (SiCItemDependencyObject), new PropertyMetadata(null));
		public static readonly DependencyProperty ParentProperty = ParentPropertyKey.DependencyProperty;

		public SiIItemsObject Parent
		{
			get { return (SiIItemsObject) GetValue(ParentPropertyKey.DependencyProperty); }
		}

		/// <summary>
		/// Explicit interface member that gives the owning side write access to the otherwise
		/// read-only Parent through the private key.
		/// </summary>
		SiIItemsObject SiIChildObjectInternal.ParentInternal
		{
			get { return (SiIItemsObject) GetValue(ParentPropertyKey.DependencyProperty); }
			set { SetValue(ParentPropertyKey, value); }
		}

		/// <summary>
		/// Entered when a descendant reports a change; this object's hook runs first, then the same
		/// item and name go to the parent, so each ancestor sees the original item.
		/// </summary>
		void SiIChildObjectInternal.OnItemPropertyChanged(SiIChildObject item, string propertyName)
		{
			OnItemPropertyChanged(item, propertyName);

			var pParent = (SiIChildObjectInternal) Parent;
			if (pParent != null)
				pParent.OnItemPropertyChanged(item, propertyName);
		}

		private static readonly DependencyPropertyKey ContainerPropertyKey = DependencyProperty.RegisterReadOnly("Container", typeof (object), typeof (SiCItemDependencyObject), new PropertyMetadata(null));
		public static readonly DependencyProperty ContainerProperty = ContainerPropertyKey.DependencyProperty;

		public object Container
		{
			get { return GetValue(ContainerPropertyKey.DependencyProperty); }
		}

		/// <summary>
		/// Same pattern as ParentInternal: a writer for Container that is reachable only through
		/// the interface.
		/// </summary>
		object SiIChildObjectInternal.ContainerInternal
		{
			get { return GetValue(ContainerPropertyKey.DependencyProperty); }
			set { SetValue(ContainerPropertyKey, value); }
		}

		#region OnPropertyChanged
		protected virtual void OnItemPropertyChanged(SiIChildObject item, string propertyName)
		{
		}

		public event PropertyChangedCallback DependencyPropertyChanged;

		/// <summary>
		/// Must be a DependencyProperty - OnPropertyChanged will not be triggered with a "normal" Property
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// WPF's own handling runs before subscribers see the change.
			base.OnPropertyChanged(e);
			// WPF calls this override only for dependency properties, so plain CLR properties
			// never reach this event.
			if (DependencyPropertyChanged != null)
			{
				DependencyPropertyChanged(this, e);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The OnPropertyChanged function.
		/// </summary>
		protected void OnPropertyChanged(string propertyName)
		{
			// Copied to a local so a handler removed between the null check and the call cannot
			// cause a null invocation.
			PropertyChangedEventHandler pPropertyChanged = PropertyChanged;
			if (pPropertyChanged != null)
			{
				pPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}

			// After local subscribers, the parent is told, with this object as the item; that
			// starts the upward chain through OnItemPropertyChanged.
			var pParent = (SiIChildObjectInternal)Parent;
			if (pParent != null)
				pParent.OnItemPropertyChanged(this, propertyName);
		}
		#endregion
	}
}
