/*
 * Turns native countdown GUI messages into managed SiSMessageGUICountdownData events and keeps a
 * disposable holder for native countdown data. CreateProxy hands out a delegate over proxy. On
 * each native call, proxy copies the incoming message into the handler's own m_pMessage, reads the
 * data out of the incoming message, marshals it into a managed object and raises MessageArrived.
 * CountdownDataHandle pairs a native data pointer with a marshal_context and frees them through
 * the Dispose pattern.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using msclr.interop;

namespace VelleVan
{
    public class SiCAPIMessageGUICountdown : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageGUICountdownData>
    {
        protected override unsafe System.Delegate CreateProxy()
        {
            // The delegate is bound to the virtual proxy, so an override in a subclass is what the
            // native side reaches.
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUICountdown* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUICountdown* rMessage)
        {
            try
            {
                // Copying into m_pMessage first keeps the handler's own native message in step
                // with the one just received.
                NativeMethods.AssignCountdownMessage((SiCRTMessageGUICountdown*)m_pMessage, rMessage);
                SiSMessageGUICountdownData* sPtr_marshaled = NativeMethods.GetCountdownDataPointer(NativeMethods.GetCountdownMessageData(rMessage));
                VelleVan.Consts.SiSMessageGUICountdownData rMarshaledType = new VelleVan.Consts.SiSMessageGUICountdownData();
                rMarshaledType = NativeMethods.MarshalCountdownData(sPtr_marshaled);
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Every exception ends here, where it is logged and handed to OnError, so none
                // unwinds back into the native caller.
                Debug.WriteLine(ex);
                OnError(ex);
            }
        }

    }
}

namespace msclr.interop
{
    #region Native generated types

    internal unsafe partial class CountdownDataHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Only an explicit Dispose also frees the managed marshal_context; the finalizer path
            // frees native data alone.
            if (disposing)
            {

                try
                {
                    dodelete();
                }
                finally
                {
                    // Because this runs in finally, the context is disposed even when dodelete
                    // throws.
                    context.Dispose();
                }
            }
            else
            {
                dodelete();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
        private readonly marshal_context context;
        private SiSMessageGUICountdownData* toPtr;
    }
    #endregion
}
