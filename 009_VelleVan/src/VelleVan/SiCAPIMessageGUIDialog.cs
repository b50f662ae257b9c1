/*
 * Delivers native dialog messages to managed subscribers as SiSDialogInfo. CreateProxy wraps the
 * virtual proxy in a MsgProxy delegate. Each call copies the message into m_pMessage, marshals its
 * data, raises MessageArrived and routes any exception to OnError.
 */
using System;
using System.Diagnostics;
using msclr.interop;

namespace VelleVan
{
    public class SiCAPIMessageGUIDialog : SiCAPIMessageHandler<VelleVan.Consts.SiSDialogInfo>
    {
        protected override unsafe System.Delegate CreateProxy()
        {
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIDialog* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUIDialog* rMessage)
        {
            try
            {
                // The handler's own native message is updated before the incoming data is read.
                NativeMethods.AssignDialogMessage((SiCRTMessageGUIDialog*)m_pMessage, rMessage);
                VelleVan.Consts.SiSDialogInfo rMarshaledType = new VelleVan.Consts.SiSDialogInfo();
                rMarshaledType = NativeMethods.MarshalDialogData(NativeMethods.GetDialogDataPointer(NativeMethods.GetDialogMessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Exceptions are kept from unwinding into native code and are reported through
                // OnError.
                Debug.WriteLine(ex);
                OnError(ex);
            }
        }

    }
}
