/*
 * Owns one native SiSShowBrowserInfo through toPtr plus a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup releases the struct and a finally block disposes the context even
 * if Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeShowBrowserInfoHolder : context_node_base, IDisposable
    {
        private SiSShowBrowserInfo* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            SiSShowBrowserInfo* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DestroyValueHolder((ATL.NativeValueHolder*)p);
                // The block has already been destroyed through its ATL.NativeValueHolder view, so
                // Delete only returns the memory; the reverse order would pass freed memory to
                // DestroyValueHolder.
                NativeMethods.Delete((void*)p, 16ul);
                // With toPtr cleared, a repeated Cleanup skips both calls.
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only the native struct is released and the managed context is not touched.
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
