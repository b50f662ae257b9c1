/*
 * Brings portal case-info level-2 and chat-icon level-1 messages from native code into managed
 * events, and defines holders for the related native data. Each handler's CreateProxy returns a
 * MsgProxy delegate over its virtual proxy. proxy copies the received message into m_pMessage,
 * marshals the message data into a managed object and raises MessageArrived, while exceptions go
 * to debug output and OnError. PortalCaseInfoInfoHandle and PortalCaseInfoDataHandle each pair a
 * native pointer with a marshal_context. An explicit Dispose releases both, and the finalizer path
 * releases only native data.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using msclr.interop;
using VelleVan;

namespace VelleVan
{ 
    #region SiCAPIMessageGUIPortalSession2
    #endregion SiCAPIMessageGUIPortalSession2

    #region SiCAPIMessageGUIPortalActivation2
    #endregion SiCAPIMessageGUIPortalActivation2

    #region SiCAPIMessageGUIPortalSystemInfoLevel2
    #endregion SiCAPIMessageGUIPortalSystemInfoLevel2

    #region SiCAPIMessageGUIPortalConfigurationLevel2
    #endregion SiCAPIMessageGUIPortalConfigurationLevel2

    #region SiCAPIMessageGUIPortalCaseinfoLevel2
    /// <summary>
    /// Callback to inform portal that the user desires to get the portal information
    /// </summary>
    public unsafe class SiCAPIMessageGUIPortalCaseInfoLevel2 : SiCAPIMessageHandler<Consts.SiSMessageGUIPortalCaseInfoData>
    {
        #region Common stuff
        protected override unsafe Delegate CreateProxy()
        {
            // The native side calls this delegate, and since it is bound to the virtual proxy, an
            // override in a subclass takes effect.
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalCaseInfoLevel2* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUIPortalCaseInfoLevel2* rMessage)
        {
            try
            {
                // The received message is copied into the handler's own native message before its
                // data is read.
                NativeMethods.AssignPortalCaseInfoLevel2Message((SiCRTMessageGUIPortalCaseInfoLevel2*)m_pMessage, rMessage);
                // The chain goes message to message data, data to native struct pointer, then
                // pointer to managed SiSMessageGUIPortalCaseInfoData.
                VelleVan.Consts.SiSMessageGUIPortalCaseInfoData rMarshaledType = NativeMethods.MarshalPortalCaseInfoLevel2Data(NativeMethods.GetPortalCaseInfoLevel2DataPointer(NativeMethods.GetPortalCaseInfoLevel2MessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so a failed message reaches OnError and never the native
                // caller.
                System.Diagnostics.Debug.WriteLine(ex);
                OnError(ex);
            }
        }
        #endregion Common stuff
    }
    #endregion SiCAPIMessageGUIPortalCaseinfoLevel2
    #region SiCAPIMessageGUIPortalChatLevel2
    #endregion SiCAPIMessageGUIPortalChatLevel2
    #region SiCAPIMessageGUIPortalChatIcon

    /// <summary>
    /// Callback to inform portal that the user desires to get the portal chat icon
    /// </summary>
    public unsafe class SiCAPIMessageGUIPortalChatIconLevel1 : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageGUIPortalChatIconData>
    {
        #region Common stuff
        protected override unsafe Delegate CreateProxy()
        {
            // As with the case-info handler, the delegate dispatches to the most derived proxy.
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIPortalChatIconLevel1* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUIPortalChatIconLevel1* rMessage)
        {
            try
            {
                // The copy into m_pMessage comes first, so the handler's stored message matches
                // the one being delivered.
                NativeMethods.AssignPortalChatIconLevel1Message((SiCRTMessageGUIPortalChatIconLevel1*)m_pMessage, rMessage);
                VelleVan.Consts.SiSMessageGUIPortalChatIconData rMarshaledType = new VelleVan.Consts.SiSMessageGUIPortalChatIconData();
                // The marshalling result replaces the object made on the line above.
                rMarshaledType = NativeMethods.MarshalPortalChatIconLevel1Data(NativeMethods.GetPortalChatIconLevel1DataPointer(NativeMethods.GetPortalChatIconLevel1MessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Managed exceptions are kept from crossing back through the delegate into native
                // code.
                System.Diagnostics.Debug.WriteLine(ex);
                OnError(ex);
            }
        }
        #endregion Common stuff
    }
    #endregion SiCAPIMessageGUIPortalChatIcon
    #region API_SiCAPIMessageGUIPortalCommonContextLevel1
    #endregion Additions for Chairside 2.9
    #region API_SiCAPIMessageGUIPortalUserContextLevel1
    #endregion Additions for Chairside 2.9
}

namespace msclr.interop
{
    #region Native generated types
    internal unsafe partial class PortalCaseInfoInfoHandle : context_node_base, IDisposable
    {
        #region IDispose
        /// <summary>
        /// Frees the native data only, and leaves the marshal_context in place.
        /// </summary>
        private void calldisp()
        {
            dodelete();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // The managed context is touched only when disposing is true, meaning a call from the
            // public Dispose.
            if (disposing)
            {

                try
                {
                    dodelete();
                }
                finally
                {
                    // Placed in finally so the context is released even if dodelete throws.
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
        /// <summary>
        /// Native pointer to the case-info-info struct that this holder owns.
        /// </summary>
        private IxnoRexComCaseInfoInfo* toPtr;
    }
    #endregion

    #region Native generated types

    internal unsafe class PortalCaseInfoDataHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        /// <summary>
        /// Frees the native case-info data once and nulls the pointer, so Dispose and calldisp can
        /// both call this without a second release.
        /// </summary>
        private unsafe void dodelete()
        {
            // The pointer is read once into a local, and that value is both tested and passed to
            // the delete call.
            SiSMessageGUIPortalCaseInfoData* __valptr = toPtr;
            if (__valptr != null)
            {
                // The delete call takes the pointer along with the constant 1u.
                NativeMethods.DeletePortalCaseInfoData(__valptr, 1u);
                toPtr = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    dodelete();
                }
                finally
                {
                    // The finally keeps context disposal from being skipped when freeing the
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
            // Suppressing finalization stops the finalizer path from running after an explicit
            // Dispose.
            System.GC.SuppressFinalize(this);
        }
        #endregion
        private readonly marshal_context context;
        private SiSMessageGUIPortalCaseInfoData* toPtr;
    }
    #endregion
}
