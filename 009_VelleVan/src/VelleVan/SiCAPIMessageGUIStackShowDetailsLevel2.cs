/*
 * Bridges the native stack-show-details message for SiSStackOrderInfo in both directions.
 * Post(object) accepts only that exact type and forwards it to the typed Post. For incoming
 * messages, CreateProxy wraps proxy in a MsgProxy delegate, and proxy calls the native handler on
 * m_pMessage, converts the data and raises MessageArrived.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
    // Incoming message is received in delegation class.
    public partial class SiCAPIMessageGUIStackShowDetailsLevel2 : SiCAPIMessageHandler<SiSStackOrderInfo>
    {
        public override void Post(object obj)
        {
            // A derived type fails this check and ends in ArgumentException; a null argument fails
            // earlier, with NullReferenceException from GetType.
            if (obj.GetType() == typeof(SiSStackOrderInfo))
            {
                Post((SiSStackOrderInfo)obj);
            }
            else
            {
                throw new ArgumentException();
            }
        }

        protected override unsafe System.Delegate CreateProxy()
        {
			return new MsgProxy(proxy);
        }
        protected virtual unsafe void proxy(SiCRTMessageGUIStackShowDetailsLevel2* rMessage)
        {
            try
            {
				((SiCRTMessageGUIStackShowDetailsLevel2*)m_pMessage)->vSiCRTMessageGUIStackShowDetailsLevel2(rMessage);
                // This runs only after the native handler returns without throwing; otherwise
                // control goes straight to the catch block and no event is raised.
                SiSStackOrderInfo msgOut = marshal_as<SiSStackOrderInfo>(rMessage->GetData().toCSiSStackOrderInfo());
                raise_MessageArrived(msgOut);
            }
            catch (System.Exception exception)
            {
                System.Diagnostics.Debug.WriteLine(exception);
				OnError(exception);
            }
        }

		public unsafe delegate void MsgProxy(SiCRTMessageGUIStackShowDetailsLevel2* rMessage);
    }
}
