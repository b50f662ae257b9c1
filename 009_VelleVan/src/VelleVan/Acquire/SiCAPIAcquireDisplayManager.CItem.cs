/*
 * Frees the item's native displays: each pointer is checked, destroyed through its own _vDestroy,
 * has its memory returned with FreeHGlobal and is then set to null.
 */
using System;
using System.Runtime.InteropServices;

namespace VelleVan.Acquire
{
	unsafe public sealed partial class SiCAPIAcquireDisplayManager
	{
		unsafe public partial class CItem
		{
			/// <summary>
			/// Releases the native display implementations the constructor created.
			/// </summary>
			void _vFinalize()
			{
				if (null != m_pAcquireDisplay)
				{
					SiCAcquireDisplayImpl* pAcquireDisplayImpl = (SiCAcquireDisplayImpl*)m_pAcquireDisplay;
					pAcquireDisplayImpl->_vDestroy();
					Marshal.FreeHGlobal(new IntPtr(pAcquireDisplayImpl));
					// Setting the pointer to null makes a repeated call skip this block instead of
					// freeing again.
					m_pAcquireDisplay = null;
				}
				if (null != m_pImageDisplay)
				{
					m_pImageDisplay->_vDestroy();
					Marshal.FreeHGlobal(new IntPtr(m_pImageDisplay));
					m_pImageDisplay = null;
				}
			}
		}
	}
}
