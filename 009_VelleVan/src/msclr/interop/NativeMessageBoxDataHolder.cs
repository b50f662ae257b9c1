/*
 * Owns one native SiSMessageBoxData through toPtr plus a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup frees the struct and a finally block disposes the context even if
 * Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeMessageBoxDataHolder : context_node_base, IDisposable
    {
        private SiSMessageBoxData* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            SiSMessageBoxData* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DestroyMessageBoxData(p);
                // DestroyMessageBoxData has to see the block before Delete releases it; calling
                // Delete first would give DestroyMessageBoxData freed memory.
                NativeMethods.Delete((void*)p, 224ul);
                // Clearing toPtr makes a later Cleanup skip both calls.
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only the native struct is freed and the managed context is not touched.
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
