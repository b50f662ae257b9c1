/*
 * Owns one native NativeRange through toPtr together with a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup deletes the range and a finally block disposes the context even if
 * deleting throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeRangeHolder : context_node_base, IDisposable
    {
        private NativeRange* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Nulling toPtr after DeleteNativeRange turns a second Cleanup into a no-op instead of
            // a repeated delete.
            NativeRange* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DeleteNativeRange(p, 1u);
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only native memory is released and the managed context is left alone.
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
