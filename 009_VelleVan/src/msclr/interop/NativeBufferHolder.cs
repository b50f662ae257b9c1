/*
 * Owns one native Block40Record61 through toPtr together with a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup frees the record and a finally block disposes the context even if
 * Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeBufferHolder : context_node_base, IDisposable
    {
        private Block40Record61* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Clearing toPtr after DeleteBlock40Record61 turns any later Cleanup call into a no-op
            // instead of a second free.
            Block40Record61* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DeleteBlock40Record61(p, 1u);
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only native memory is released and the managed context is left untouched.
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
