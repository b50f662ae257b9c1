/*
 * Keeps a process-wide registry of display pairs keyed by display target, each pair being a
 * managed acquire display and a managed image display with native bridge objects built around
 * them. SetDisplays adds a pair once per target and subscribes to the image display's
 * VisibleChanged event, and RemoveDisplays drops the pair and unsubscribes. Each add, remove or
 * visibility change recomputes two flags, whether any view is visible and whether any live view is
 * visible. PropertyChanged is raised only for a flag whose value actually changed. After disposal
 * the item list is null, so lookups return null or false and SetDisplays throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;

using VelleVan.Consts;

namespace VelleVan.Acquire
{
	/// <summary>
	/// Manager for Displays
	/// </summary>
	unsafe public sealed partial class SiCAPIAcquireDisplayManager : INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Item for Collection in Manager
		/// </summary>
		unsafe public partial class CItem : IDisposable
		{
			private SiEDisplayTarget m_target;
			private SiIAPIAcquireDisplay m_clrAcquireDisplay;
			private SiIAPIImageDisplay m_clrImageDisplay;
			private Boolean m_isLiveView;

			/// <summary>
			/// Native counterparts created in the constructor; the acquire display is built with
			/// the image display pointer, so the two stay paired.
			/// </summary>
			internal IAcquireDisplay* m_pAcquireDisplay;
			internal SiCImageDisplayImpl* m_pImageDisplay;

			public CItem(SiEDisplayTarget target, bool isLiveView, SiIAPIAcquireDisplay clrAcquireDisplay, SiIAPIImageDisplay clrImageDisplay)
			{
				m_target = target;
				m_clrAcquireDisplay = clrAcquireDisplay;
				m_clrImageDisplay = clrImageDisplay;
				m_isLiveView = isLiveView;
				SiCAcquireDisplayImpl* pMyAcquireDisplayImpl = null;
				SiCImageDisplayImpl* pMyImageDisplayImpl = null;
				bool bCreated = false;
				// The image display is allocated and bridged first because the acquire display
				// below receives its native pointer; m_pImageDisplay takes the bridge's return
				// value, not the raw allocation.
				pMyImageDisplayImpl = (SiCImageDisplayImpl*)Marshal.AllocHGlobal(64).ToPointer();
				try
				{
					if (pMyImageDisplayImpl != null)
						m_pImageDisplay = pMyImageDisplayImpl->_SiCImageDisplayImpl_CBridge(clrImageDisplay);
					else
						m_pImageDisplay = null;
					// bCreated turns true only after the bridge call returns, so if the call
					// throws, the finally block frees the 64-byte block before the exception
					// leaves the constructor.
					bCreated = true;
				}
				finally
				{
					if (!bCreated)
						Marshal.FreeHGlobal(new IntPtr(pMyImageDisplayImpl));
				}
				// The flag is reset so the 160-byte acquire display block gets its own cleanup
				// guard, freed in the same way if its bridge call throws.
				bCreated = false;
				pMyAcquireDisplayImpl = (SiCAcquireDisplayImpl*)Marshal.AllocHGlobal(160).ToPointer();
				try
				{
					if (pMyAcquireDisplayImpl != null)
						m_pAcquireDisplay = (IAcquireDisplay*)pMyAcquireDisplayImpl->_SiCAcquireDisplayImpl_CBridge(isLiveView, clrAcquireDisplay, (SiIImageDisplay*)m_pImageDisplay);
					else
						m_pAcquireDisplay = null;
					bCreated = true;
				}
				finally
				{
					if (!bCreated)
						Marshal.FreeHGlobal(new IntPtr(pMyAcquireDisplayImpl));
				}
			}

			public SiEDisplayTarget Target
			{
				get
				{
					return m_target;
				}
			}

			public SiIAPIAcquireDisplay AcquireDisplay
			{
				get
				{
					return m_clrAcquireDisplay;
				}
			}

			public SiIAPIImageDisplay ImageDisplay
			{
				get
				{
					return m_clrImageDisplay;
				}
			}

			public Boolean IsLiveView
			{
				get
				{
					return m_isLiveView;
				}
			}

			#region IDisposable

			/// <summary>
			/// Both branches call _vFinalize, so explicit disposal and a finalizer-driven call
			/// release the item the same way.
			/// </summary>
			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose(bool bDispose)
			{
				if (bDispose)
				{
					_vFinalize();
				}
				else
				{
					_vFinalize();
				}
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
			#endregion IDisposable
		}

		private static SiCAPIAcquireDisplayManager m_instance;
		private SiCAcquireDisplaySourceImpl* m_pAcquireDisplaySource;
		private ObservableCollection<CItem> m_items;
		/// <summary>
		/// Cached so UpdateIsAnyLiveViewVisible can compare against the old values and notify only
		/// on a real change.
		/// </summary>
		private Boolean m_isAnyLiveViewVisible;
		private Boolean m_isAnyViewVisible;

		/// <summary>
		/// A visibility change on any one image display triggers a recomputation across all items,
		/// not just the sender.
		/// </summary>
		private void OnVisibleChanged(object sender, EventArgs e)
		{
			UpdateIsAnyLiveViewVisible();
		}

		public SiIAPIAcquireDisplay GetAcquireDisplay(SiEDisplayTarget target)
		{
			if (null == m_items)
			{
				return null;
			}
			CItem found = GetCItem(target);
			if (null != found)
			{
				return found.AcquireDisplay;
			}
			return null;
		}

		internal void UpdateIsAnyLiveViewVisible()
		{
			Boolean newValue = false;
			Boolean isAnyVisible = false;
			// Example: items [visible, not live] and [hidden, live] give isAnyVisible true and
			// newValue false; a visible live item sets both and ends the loop early, since neither
			// flag can change after that.
			foreach (CItem iterItem in m_items)
			{
				if (iterItem.ImageDisplay.Visible)
				{
					isAnyVisible = true;
					if (iterItem.IsLiveView)
					{
						newValue = true;
						break;
					}
				}
			}

			// Each flag is compared separately, so a change in one raises only its own
			// notification, named after the matching property.
			if (m_isAnyLiveViewVisible != newValue)
			{
				m_isAnyLiveViewVisible = newValue;
				raise_PropertyChanged(this, new PropertyChangedEventArgs("IsAnyLiveViewVisible"));
			}

			if (m_isAnyViewVisible != isAnyVisible)
			{
				m_isAnyViewVisible = isAnyVisible;
				raise_PropertyChanged(this, new PropertyChangedEventArgs("IsAnyViewVisible"));
			}
		}

		/// <summary>
		/// Linear search returning the first match; SetDisplays never adds a second item for a
		/// target that already has one.
		/// </summary>
		private CItem GetCItem(SiEDisplayTarget target)
		{
			foreach (CItem iterItem in m_items)
			{
				if (iterItem.Target == target)
				{
					return iterItem;
				}
			}
			return null;
		}

		#region Static Methodes

		public static SiCAPIAcquireDisplayManager Instance
		{
			get
			{
				if (null == m_instance)
				{
					m_instance = new SiCAPIAcquireDisplayManager();
				}

				return m_instance;
			}
		}
		#endregion Static Methodes

		/// <summary>
		/// Exposes the observable collection itself as a non-generic IList, so binders see its
		/// CollectionChanged notifications from Add and Remove.
		/// </summary>
		public System.Collections.IList Items
		{
			get
			{
				return m_items;
			}
		}

		public SiIAPIImageDisplay GetImageDisplay(SiEDisplayTarget target)
		{
			if (null == m_items)
			{
				return null;
			}
			CItem found = GetCItem(target);
			if (null != found)
			{
				return found.ImageDisplay;
			}
			return null;
		}

		public Boolean GetDisplays(SiEDisplayTarget target, [Out] out SiIAPIAcquireDisplay clrAcquireDisplay, [Out] out SiIAPIImageDisplay clrImageDisplay)
		{
			// Both out values are set to null first so they are defined on every false return.
			clrAcquireDisplay = null;
			clrImageDisplay = null;
			if (null == m_items)
			{
				return false;
			}
			CItem found = GetCItem(target);
			if (null != found)
			{
				clrAcquireDisplay = found.AcquireDisplay;
				clrImageDisplay = found.ImageDisplay;
				return true;
			}
			return false;
		}

		public void SetDisplays(SiEDisplayTarget target, SiIAPIAcquireDisplay clrAcquireDisplay, SiIAPIImageDisplay clrImageDisplay, Boolean isLiveView)
		{
			if (null == clrAcquireDisplay)
			{
				throw new System.ArgumentNullException("clrAcquireDisplay");
			}
			if (null == clrImageDisplay)
			{
				throw new System.ArgumentNullException("clrImageDisplay");
			}
			if (null == m_items)
			{
				throw new System.NullReferenceException("SiCAPIAcquireDisplayManager is not init");
			}
			CItem found = GetCItem(target);
			if (null != found)
			{
				// Registering the same pair again for a target is a no-op, compared by reference;
				// a different pair for an existing target throws InvalidOperationException.
				if (clrAcquireDisplay == found.AcquireDisplay && clrImageDisplay == found.ImageDisplay)
				{
					return;
				}
				throw new System.InvalidOperationException(String.Format("SiCAPIAcquireDisplayManager has an Item with {0} and another Content", target));
			}

			// The item is added before subscribing and recomputing, so the new display counts in
			// both flags immediately.
			m_items.Add(new CItem(target, isLiveView, clrAcquireDisplay, clrImageDisplay));
			clrImageDisplay.VisibleChanged += OnVisibleChanged;
			UpdateIsAnyLiveViewVisible();
		}

		public Boolean RemoveDisplays(SiEDisplayTarget target)
		{
			CItem found = GetCItem(target);
			if (null != found)
			{
				m_items.Remove(found);
				// Unsubscribing stops the removed display's visibility changes from reaching this
				// manager, and the recomputation that follows excludes it.
				found.ImageDisplay.VisibleChanged -= OnVisibleChanged;
				UpdateIsAnyLiveViewVisible();
				return true;
			}
			return false;
		}

		#region Maintenance

		void _vFinalize()
		{
			// Setting m_items to null first makes later calls no-ops, and the native source's
			// image callback is cleared before its memory is freed.
			if (null != m_items)
			{
				m_items = null;
				if (null != (void*)m_pAcquireDisplaySource)
				{
					m_pAcquireDisplaySource->_cb_SetImageCallback(null);
					Marshal.FreeHGlobal(new IntPtr(m_pAcquireDisplaySource));
					m_pAcquireDisplaySource = null;
				}
			}
		}

		#endregion Maintenance

		public Boolean IsAnyLiveViewVisible
		{
			get
			{
				return m_isAnyLiveViewVisible;
			}
		}

		public Boolean IsAnyViewVisible
		{
			get
			{
				return m_isAnyViewVisible;
			}
		}

		#region INotifyPropertyChanged

		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				m_propertyChanged = (PropertyChangedEventHandler)
					Delegate.Combine(m_propertyChanged, value);
			}
			remove
			{
				m_propertyChanged = (PropertyChangedEventHandler)
					Delegate.Remove(m_propertyChanged, value);
			}
		}
		private PropertyChangedEventHandler m_propertyChanged;

		protected void raise_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The delegate is copied to a local so a handler removed between the null check and
			// the call cannot lead to a null invocation.
			PropertyChangedEventHandler eventDelegate = m_propertyChanged;
			if (eventDelegate != null)
			{
				eventDelegate(sender, e);
			}
		}
		#endregion INotifyPropertyChanged

		#region IDisposable

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected void Dispose(bool bDispose)
		{
			if (bDispose)
			{
				_vFinalize();
			}
			else
			{
				_vFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion IDisposable
	}
}
