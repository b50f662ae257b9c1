/*
 * Owns one native SiSDialogDeleteFileInfo through toPtr along with a marshal_context. Dispose()
 * calls Dispose(true), where Cleanup frees the struct and a finally block then disposes the
 * context even when Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeDeleteFileInfoHolder : context_node_base, IDisposable
    {
        private SiSDialogDeleteFileInfo* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // The pointer is copied to a local and toPtr is set to null after Delete, so a
            // repeated Cleanup skips the free.
            SiSDialogDeleteFileInfo* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.Delete((void*)p, 24ul);
                toPtr = null;
            }
        }

        /// <summary>
        /// Passing false frees only the native struct and leaves the managed context alone.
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
