/*
 * Owns one native SiSDialogPreExportInfo through toPtr and a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup frees the struct and a finally block then disposes the context even
 * if Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativePreExportInfoHolder : context_node_base, IDisposable
    {
        private SiSDialogPreExportInfo* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            SiSDialogPreExportInfo* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DestroyPreExportInfo(p);
                // DestroyPreExportInfo is called on the block before Delete frees it; reversing
                // the two would pass released memory to DestroyPreExportInfo.
                NativeMethods.Delete((void*)p, 160ul);
                // A cleared toPtr makes any repeated Cleanup skip both calls.
                toPtr = null;
            }
        }

        /// <summary>
        /// The false path frees only the native struct and leaves the context untouched.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    context.Dispose();
                }
            }
            else
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
