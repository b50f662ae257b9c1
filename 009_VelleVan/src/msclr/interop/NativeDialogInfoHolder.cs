/*
 * Owns one native SiSDialogInfo through toPtr plus a marshal_context. Dispose() runs
 * Dispose(true), which calls Cleanup and then disposes the context in a finally block so that it
 * is released even if Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeDialogInfoHolder : context_node_base, IDisposable
    {
        private SiSDialogInfo* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            SiSDialogInfo* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DestroyDialogInfo(p);
                // DestroyDialogInfo has already run on the block, so Delete only returns the
                // memory; swapping the two calls would pass freed memory to DestroyDialogInfo.
                NativeMethods.Delete((void*)p, 576ul);
                // A null toPtr makes any repeated Cleanup skip both calls.
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only the native struct is released and the context is not touched.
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
