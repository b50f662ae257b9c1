/*
 * Defines the dockbar-menu data record and routes dockbar-menu messages between managed and native
 * code. Outgoing, Post(object) accepts only an exact SiSMessageGUIDockbarMenuData and forwards it
 * to the typed Post overload. Incoming, proxy copies each native message into m_pMessage, marshals
 * its data and raises MessageArrived, passing any exception to OnError. DockbarMenuDataHandle owns
 * the native data pointer and a marshal_context. It frees the pointer without a separate
 * destructor call and disposes the context only on an explicit Dispose.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using msclr.interop;

namespace VelleVan.Consts
{
    /// <summary>
    /// Datacontainer class for DockbarMenu contract
    /// </summary>
    [Serializable]
    public class SiSMessageGUIDockbarMenuData : SiSItemInfoBase
    {
        /// <summary>
        /// The flag is nullable, so a message can carry true, false or no value.
        /// </summary>
        public bool? m_tsIsDockbarActive;

        public override string ToString()
        {
            // A null flag formats as an empty string; otherwise the result is True or False.
            return string.Format("{0}", m_tsIsDockbarActive);

        }
    }
}

namespace VelleVan
{
    public partial class SiCAPIMessageGUIDockbarMenu : SiCAPIMessageHandler<VelleVan.Consts.SiSMessageGUIDockbarMenuData>
    {
        #region data dispatch
        /// <summary>
        /// The check uses GetType and not is, so a subclass instance throws ArgumentException; a
        /// null obj fails in GetType with NullReferenceException.
        /// </summary>
        public override void Post(object obj)
        {
            if (obj.GetType() == typeof(VelleVan.Consts.SiSMessageGUIDockbarMenuData))
            {
                // Casting to the exact type makes overload resolution pick the strongly typed
                // Post.
                Post((VelleVan.Consts.SiSMessageGUIDockbarMenuData)obj);
            }
            else
                throw new System.ArgumentException();
        }
        #endregion

        protected override unsafe System.Delegate CreateProxy()
        {
            return new MsgProxy(proxy);
        }

        public unsafe delegate void MsgProxy(SiCRTMessageGUIDockbarMenu* rMessage);
        /// <summary>
        /// We don't promise the thread in which the callbacks run.
        /// </summary>
        protected virtual unsafe void proxy(SiCRTMessageGUIDockbarMenu* rMessage)
        {
            try
            {
                NativeMethods.AssignDockbarMenuMessage((SiCRTMessageGUIDockbarMenu*)m_pMessage, rMessage);
                // The managed object comes straight from the marshalling call, with no separate
                // allocation first.
                VelleVan.Consts.SiSMessageGUIDockbarMenuData rMarshaledType = NativeMethods.MarshalDockbarMenuData(NativeMethods.GetDockbarMenuDataPointer(NativeMethods.GetDockbarMenuMessageData(rMessage)));
                raise_MessageArrived(rMarshaledType);
            }
            catch (Exception ex)
            {
                // Exceptions end here and go to OnError, so none crosses back into native code.
                Debug.WriteLine(ex);
                OnError(ex);
            }
        }

    }
}

namespace msclr.interop
{
    #region Native generated types

    internal unsafe class DockbarMenuDataHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        /// <summary>
        /// Unlike the notification-bubble holder, this releases memory with no destructor call
        /// before delete.
        /// </summary>
        private unsafe void dodelete()
        {
            // The pointer is read once into a local, and the same value is tested and released.
            SiSMessageGUIDockbarMenuData* __valptr = toPtr;
            if (__valptr != null)
            {
                NativeMethods.delete((void*)__valptr, 24ul);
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
                    // The context is disposed in finally so it is released even when freeing
                    // native memory throws.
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
        private SiSMessageGUIDockbarMenuData* toPtr;
    }
    #endregion
}
