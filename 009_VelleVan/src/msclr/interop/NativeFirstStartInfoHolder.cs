/*
 * Owns one native SiSDialogFirstStartInfo through toPtr and a marshal_context. Dispose() runs
 * Dispose(true): Cleanup releases the struct, and a finally block then disposes the context even
 * if Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeFirstStartInfoHolder : context_node_base, IDisposable
    {
        private SiSDialogFirstStartInfo* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            SiSDialogFirstStartInfo* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DestroyFirstStartInfo(p);
                // DestroyFirstStartInfo must act on the block before Delete frees it; the other
                // order would hand released memory to DestroyFirstStartInfo.
                NativeMethods.Delete((void*)p, 80ul);
                // With toPtr cleared, a repeated Cleanup skips both calls.
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only the native struct is freed and the context stays untouched.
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
