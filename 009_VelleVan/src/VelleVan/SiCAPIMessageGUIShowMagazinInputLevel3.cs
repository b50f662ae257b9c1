/*
 * Bridges the native show-magazine-input message for SiSDMUMagazineType in both directions.
 * Post(object) checks the type and forwards outgoing data to the typed Post. CreateProxy wraps
 * proxy in a MsgProxy delegate for incoming messages. proxy calls the native handler on
 * m_pMessage, converts the data with marshal_as and raises MessageArrived.
 */
using System;
using VelleVan.Consts;

namespace VelleVan
{
    // Incoming message is received in delegation class.
    public partial class SiCAPIMessageGUIShowMagazinInputLevel3 : SiCAPIMessageHandler<SiSDMUMagazineType>
    {
        public override void Post(object obj)
        {
            // This is an exact type match, so a subclass of SiSDMUMagazineType is rejected with
            // ArgumentException, and a null obj throws NullReferenceException from GetType.
            if(obj.GetType() == typeof(SiSDMUMagazineType))
            {
                Post((SiSDMUMagazineType)obj);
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
        protected virtual unsafe void proxy(SiCRTMessageGUIShowMagazinInputLevel3* rMessage)
        {
            try
            {
                ((SiCRTMessageGUIShowMagazinInputLevel3*)m_pMessage)->vSiCRTMessageGUIShowMagazinInputLevel3(rMessage);
                SiSDMUMagazineType msgOut = marshal_as<SiSDMUMagazineType>(rMessage->GetData().toCSiSDMUMagazineType());
                raise_MessageArrived(msgOut);
            }
            catch (System.Exception exception)
            {
                // The exception is logged and passed to OnError rather than rethrown.
                System.Diagnostics.Debug.WriteLine(exception);
				OnError(exception);
            }
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIShowMagazinInputLevel3* rMessage);
    }
}
