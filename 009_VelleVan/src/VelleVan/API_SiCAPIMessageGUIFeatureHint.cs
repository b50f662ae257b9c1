/*
 * Delivers native feature-hint messages to managed code as SiSFeatureHintInfo events. CreateProxy
 * wraps proxy in a MsgProxy delegate for the native side to call. Each call copies the incoming
 * message into m_pMessage, marshals its data in one nested call chain and raises MessageArrived,
 * sending any exception to OnError. FeatureHintHandle owns a native SiSFeatureHintInfo pointer
 * together with a marshal_context, and disposes both on an explicit Dispose.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using msclr.interop;

namespace VelleVan
{
    public class SiCAPIMessageGUIFeatureHint : SiCAPIMessageHandler<VelleVan.Consts.SiSFeatureHintInfo>
    {
        protected override unsafe System.Delegate CreateProxy()
        {
            // The delegate points at the virtual proxy, so subclasses change behaviour by
            // overriding proxy.
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIFeatureHint* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUIFeatureHint* rMessage)
        {
            try
            {
                NativeMethods.AssignFeatureHintMessage((SiCRTMessageGUIFeatureHint*)m_pMessage, rMessage);
                VelleVan.Consts.SiSFeatureHintInfo rMarshaledType = new VelleVan.Consts.SiSFeatureHintInfo();
                // The calls read from the inside out: message to message data, data to a native
                // struct pointer, and pointer to a managed object.
                rMarshaledType = NativeMethods.MarshalFeatureHintData(NativeMethods.GetFeatureHintDataPointer(NativeMethods.GetFeatureHintMessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Exceptions stop here and are reported through OnError, so the native caller
                // never sees them.
                Debug.WriteLine(ex);
                OnError(ex);
            }
        }

    }
}

namespace msclr.interop
{
    #region Native generated types
    internal unsafe partial class FeatureHintHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // On the finalizer path, the managed marshal_context is left alone and only native
            // data is freed.
            if (disposing)
            {
                try
                {
                    dodelete();
                }
                finally
                {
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
            // This stops a finalizer from running after an explicit Dispose.
            System.GC.SuppressFinalize(this);
        }
        #endregion
        private readonly marshal_context context;
        private SiSFeatureHintInfo* toPtr;
    }
    #endregion
}
