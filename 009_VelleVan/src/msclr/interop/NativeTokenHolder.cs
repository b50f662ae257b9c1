/*
 * Owns one native NativeToken through toPtr along with a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup deletes the token and a finally block disposes the context even if
 * Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeTokenHolder : context_node_base, IDisposable
    {
        private NativeToken* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Nulling toPtr after DeleteNativeToken means a second Cleanup finds nothing to delete
            // rather than freeing again.
            NativeToken* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DeleteNativeToken(p, 1u);
                toPtr = null;
            }
        }

        /// <summary>
        /// With false, only native memory is freed and the managed context stays untouched.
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
