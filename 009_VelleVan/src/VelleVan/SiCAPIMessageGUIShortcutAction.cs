/*
 * Bridges a native GUI shortcut-action message to managed subscribers. CreateProxy wraps proxy in
 * a MsgProxy delegate. proxy calls the native handler on m_pMessage, converts the data into
 * SiSMessageGUIShortcutActionData and raises MessageArrived.
 */
using VelleVan.Consts;

namespace VelleVan
{
    // Incoming message is received in delegation class.
    public class SiCAPIMessageGUIShortcutAction : SiCAPIMessageHandler<SiSMessageGUIShortcutActionData>
    {
        protected override unsafe System.Delegate CreateProxy()
        {
            return new MsgProxy(proxy);
        }
        protected virtual unsafe void proxy(SiCRTMessageGUIShortcutAction* rMessage)
        {
            try
            {
                ((SiCRTMessageGUIShortcutAction*)m_pMessage)->vSiCRTMessageGUIShortcutAction(rMessage);
                SiSMessageGUIShortcutActionData msgOut = new SiSMessageGUIShortcutActionData();
                // The marshal_as result replaces the instance created on the previous line, so the
                // event always carries the converted data.
                msgOut = marshal_as<SiSMessageGUIShortcutActionData>(rMessage->GetData().toCSiSMessageGUIShortcutActionData());
                raise_MessageArrived(msgOut);
            }
            catch (System.Exception exception)
            {
                System.Diagnostics.Debug.WriteLine(exception);
				// If the native call or the conversion throws, no event is raised; the exception
				// goes to OnError instead.
				OnError(exception);
            }
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIShortcutAction* rMessage);
    }
}
