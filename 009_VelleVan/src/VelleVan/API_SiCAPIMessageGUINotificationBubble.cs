/*
 * Forwards native notification-bubble messages to managed subscribers as
 * SiSMessageGUINotificationBubbleData, and defines three holders for native memory. CreateProxy
 * exposes proxy as a MsgProxy delegate. proxy copies each incoming message into m_pMessage,
 * marshals its data and raises MessageArrived. ControlDefinitionHandle, UnmanagedControlHandle and
 * NotificationBubbleDataHandle each own one native pointer and one marshal_context. Their dodelete
 * frees the pointer and nulls it, so a later call finds nothing to free. Dispose(true) frees both
 * the pointer and the context, while Dispose(false) frees only the pointer.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using msclr.interop;

namespace VelleVan
{
    /// <summary>
    /// This class encapsulates the APIMessage for a GUINotificationBubble. It allows the
    /// user to close the GUINotificationBubble.
    /// </summary>
    public class SiCAPIMessageGUINotificationBubble : SiCAPIMessageHandler<Consts.SiSMessageGUINotificationBubbleData>
    {
        #region Common stuff
        protected override unsafe Delegate CreateProxy()
        {
            // Binding to the virtual proxy lets a subclass override what the native side ends up
            // calling.
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUINotificationBubble* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUINotificationBubble* rMessage)
        {
            try
            {
                // The received message is copied into the handler's own native message before its
                // data is read.
                NativeMethods.AssignNotificationBubbleMessage((SiCRTMessageGUINotificationBubble*)m_pMessage, rMessage);
                VelleVan.Consts.SiSMessageGUINotificationBubbleData rMarshaledType = new VelleVan.Consts.SiSMessageGUINotificationBubbleData();
                // The innermost call gets the message data, the middle one the native struct
                // pointer, and the outer one builds the managed copy.
                rMarshaledType = NativeMethods.MarshalNotificationBubbleData(NativeMethods.GetNotificationBubbleDataPointer(NativeMethods.GetNotificationBubbleMessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Errors go to debug output and OnError instead of unwinding into the native
                // caller.
                Debug.WriteLine(ex);
                OnError(ex);
            }
        }

        #endregion Common stuff
    }
}

namespace msclr.interop
{
    #region Native generated types
    /// <summary>
    /// Owns one native SiSControlDefinition pointer and a marshal_context for its conversions.
    /// </summary>
    internal unsafe class ControlDefinitionHandle : context_node_base, IDisposable
    {
        #region IDispose
        /// <summary>
        /// Frees the native data only; the marshal_context stays alive.
        /// </summary>
        private void calldisp()
        {
            dodelete();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed and unmanaged objects
                //
                try
                {
                    dodelete();
                }
                finally // call finally, to ensure that parent is disposed too
                {
                    context.Dispose();

                }
            }
            else
            {
                // free only unmanaged objects
                dodelete();
            }
        }


        /// <summary>
        /// The null check and the reset after freeing make repeated calls do nothing, which matters
        /// because several paths call dodelete.
        /// </summary>
        private void dodelete()
        {
            if (toPtr != null)
            {
                // The native delete call takes the pointer together with the constant 1u.
                NativeMethods.DeleteControlDefinition(toPtr, 1u);
                toPtr = null;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        private readonly marshal_context context;
        private SiSControlDefinition* toPtr;
    }

    /// <summary>
    /// Same ownership scheme as ControlDefinitionHandle, but for a native UnmanagedControl pointer.
    /// </summary>
    internal unsafe class UnmanagedControlHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed and unmanaged objects
                //
                try
                {
                    dodelete();
                }
                finally // call finally, to ensure that parent is disposed too
                {
                    context.Dispose();

                }
            }
            else
            {
                // free only unmanaged objects
                dodelete();
            }
        }


        private void dodelete()
        {
            if (toPtr != null)
            {
                // The pointer is reset right after this call, so Dispose and calldisp both become
                // no-ops once the memory is gone.
                NativeMethods.DeleteUnmanagedControl(toPtr, 1u);
                toPtr = null;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        private readonly marshal_context context;
        private UnmanagedControl* toPtr;
    }

    /// <summary>
    /// Owns a native SiSMessageGUINotificationBubbleData pointer, which needs an explicit
    /// destructor call before its memory is released.
    /// </summary>
    internal unsafe class NotificationBubbleDataHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // free managed and unmanaged objects
                //
                try
                {
                    dodelete();
                }
                finally // call finally, to ensure that parent is disposed too
                {
                    context.Dispose();

                }
            }
            else
            {
                // free only unmanaged objects
                dodelete();
            }
        }


        private void dodelete()
        {
            if (toPtr != null)
            {
                // The destructor must run before delete; releasing first would leave it working on
                // freed memory.
                NativeMethods.DestructNotificationBubbleData(toPtr);
                NativeMethods.delete((void*)toPtr, 120ul);
                toPtr = null;
            }
        }


        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization keeps a later finalizer from running dodelete again.
            GC.SuppressFinalize(this);
        }
        #endregion

        private readonly marshal_context context;
        private SiSMessageGUINotificationBubbleData* toPtr;
    }

    #endregion
}
