/*
 * Receives a native GUI portal receive-order message through a delegate callback, converts it into
 * a managed IxnoRexComReceiveOrder and raises it as the handler's message.
 */
using System;
using static VelleVan.SiCAPIManagedProxyConversion;

namespace VelleVan
{
	// SiCRTMessageGUIPortalReceiveOrderLevel2 class
	public unsafe class SiCAPIMessageGUIPortalReceiveOrderLevel2 : SiCAPIMessageHandler<Consts.IxnoRexComReceiveOrder>
	{
		// Message Callback-Proxy 
		public delegate void MsgProxy(SiCRTMessageGUIPortalReceiveOrderLevel2* rMessage);

		/// <summary>
		/// Wraps proxy in a MsgProxy delegate, whose signature fixes the native message pointer
		/// type the callback receives.
		/// </summary>
		protected override Delegate CreateProxy()
		{
			return new MsgProxy(proxy);
		}

		/// <summary>
		/// First hands the stored m_pMessage and the incoming message to convert, then converts the
		/// embedded m_cOrder and raises the result. Exceptions are written to debug output and
		/// passed to OnError rather than thrown out of the callback.
		/// </summary>
		protected virtual void proxy( SiCRTMessageGUIPortalReceiveOrderLevel2* rMessage )
		{
			try
			{
				convert((SiCRTMessageGUIPortalReceiveOrderLevel2*)m_pMessage, rMessage);

				Consts.IxnoRexComReceiveOrder result = convert(to_cli(&rMessage->m_cOrder));
				raise_MessageArrived(result);
			}catch ( Exception eException )
			{
				System.Diagnostics.Debug.WriteLine(eException);
				OnError( eException );
			}
		}
	}
}
