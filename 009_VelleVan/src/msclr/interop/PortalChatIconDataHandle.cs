/*
 * Holds a native SiSMessageGUIPortalChatIconData pointer together with a marshal_context, and
 * releases them through the Dispose pattern. An explicit Dispose frees the native data and then
 * the context, while the finalizer path frees the native data only.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    #region Native generated types
    internal unsafe partial class PortalChatIconDataHandle : context_node_base, IDisposable
    {
        #region IDispose
        private void calldisp()
        {
            dodelete();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Only the explicit path touches the managed context.
            if (disposing)
            {
                try
                {
                    dodelete();
                }
                finally
                {
                    // In finally, so the context is released even if dodelete throws.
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
        private SiSMessageGUIPortalChatIconData* toPtr;
    }
    #endregion
}
