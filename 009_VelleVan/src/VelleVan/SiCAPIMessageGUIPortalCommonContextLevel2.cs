/*
 * Bridges a native GUI portal common-context message to managed subscribers. CreateProxy wraps
 * proxy in a MsgProxy delegate. When proxy runs, it first passes the message to the native handler
 * on m_pMessage, then converts the data with marshal_as into SiSMessageGUIPortalCommonContextData
 * and raises MessageArrived.
 */
using VelleVan.Consts;

namespace VelleVan
{
    // Incoming message is received in delegation class.
    public class SiCAPIMessageGUIPortalCommonContextLevel2 : SiCAPIMessageHandler<SiSMessageGUIPortalCommonContextData>
    {
        protected override unsafe System.Delegate CreateProxy()
        {
            return new MsgProxy(proxy);
        }
        protected virtual unsafe void proxy(SiCRTMessageGUIPortalCommonContextLevel2* rMessage)
        {
            try
            {
                ((SiCRTMessageGUIPortalCommonContextLevel2*)m_pMessage)->vSiCRTMessageGUIPortalCommonContextLevel2(rMessage);
                SiSMessageGUIPortalCommonContextData msgOut = marshal_as<SiSMessageGUIPortalCommonContextData>(rMessage->GetData().toCIxnoRexComCommonContext());
                raise_MessageArrived(msgOut);
            }
            catch (System.Exception exception)
            {
                // Every exception is written to debug output and handed to OnError, so none leaves
                // proxy toward the code that invoked the delegate.
                System.Diagnostics.Debug.WriteLine(exception);
				OnError(exception);
            }
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalCommonContextLevel2* rMessage);
    }
}
