/*
 * Bridges native crystal-layer level-2 messages to managed
 * SiSMessageGUICrystalLayerProgressBarData events. The delegate from CreateProxy calls proxy,
 * which copies the incoming message into m_pMessage, fetches the data pointer from the incoming
 * message, marshals it and raises MessageArrived. Any failure goes to debug output and OnError
 * instead of propagating. CrystalLayerProgressBarHandle holds a native progress-bar data pointer
 * and a marshal_context, and releases them through Dispose.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using msclr.interop;

namespace VelleVan
{
    public class SiCAPIMessageGUICrystalLayerLevel2 : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageGUICrystalLayerProgressBarData>
    {
        protected override unsafe System.Delegate CreateProxy()
        {
            // Since proxy is virtual, the delegate dispatches to whichever override the runtime
            // type provides.
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUICrystalLayerLevel2* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUICrystalLayerLevel2* rMessage)
        {
            try
            {
                // The incoming message is copied into the handler's own native message before
                // anything is read.
                NativeMethods.AssignCrystalLayerLevel2Message((SiCRTMessageGUICrystalLayerLevel2*)m_pMessage, rMessage);
                // The data is read from rMessage, the message just received, and not from the copy
                // in m_pMessage.
                SiSMessageGUICrystalLayerProgressBarData* sPtr_marshaled = NativeMethods.GetCrystalLayerLevel2DataPointer(NativeMethods.GetCrystalLayerLevel2MessageData(rMessage));
                VelleVan.Consts.SiSMessageGUICrystalLayerProgressBarData rMarshaledType = new VelleVan.Consts.SiSMessageGUICrystalLayerProgressBarData();
                rMarshaledType = NativeMethods.MarshalCrystalLayerLevel2Data(sPtr_marshaled);
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Catching here keeps managed exceptions from crossing into the native code that
                // invoked the delegate.
                Debug.WriteLine(ex);
                OnError(ex);
            }
        }

    }
}

namespace msclr.interop
{
    #region Native generated types

    internal unsafe partial class CrystalLayerProgressBarHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // disposing is true only from the public Dispose, and only that path touches the
            // managed context.
            if (disposing)
            {
                try
                {
                    dodelete();
                }
                finally
                {
                    // Putting this in finally lets the context be released even if freeing the
                    // native data fails.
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
            // After an explicit Dispose, no finalizer run follows.
            System.GC.SuppressFinalize(this);
        }
        #endregion
        private readonly marshal_context context;
        private SiSMessageGUICrystalLayerProgressBarData* toPtr;
    }
    #endregion
}
