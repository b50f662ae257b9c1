using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace VelleVan.Acquire
{
	unsafe public sealed partial class SiCAPIAcquireDisplayManager
	{
		/// <summary>
		/// Creates the empty display collection and the native display source that the core's
		/// acquisition asks for displays; _vFinalize releases both.
		/// </summary>
		private SiCAPIAcquireDisplayManager()
		{
			m_items = new ObservableCollection<CItem>();
			m_pAcquireDisplaySource = (SiCAcquireDisplaySourceImpl*)Marshal.AllocHGlobal(sizeof(SiCAcquireDisplaySourceImpl)).ToPointer();
			m_pAcquireDisplaySource->_cb_SetImageCallback(null);
		}
	}
}
