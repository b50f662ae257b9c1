/*
 * Wraps a native acquire display pointer so managed code can trigger its get-image callback
 * through Invoke.
 */
using VelleVan.Consts;

namespace VelleVan.Acquire
{
	unsafe public class SiCGetImageCallback
	{
		internal SiCGetImageCallback(SiCAcquireDisplayImpl* pAcquireDisplayImpl)
		{
			m_pAcquireDisplayImpl = pAcquireDisplayImpl;
		}

		unsafe public bool Invoke()
		{
			return m_pAcquireDisplayImpl->_cb_GetImageCallback();
		}


		private SiCAcquireDisplayImpl* m_pAcquireDisplayImpl;
	}
}
