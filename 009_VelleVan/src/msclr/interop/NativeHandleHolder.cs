/*
 * Owns one native NativeHandle through toPtr plus a marshal_context. Dispose() calls
 * Dispose(true), where Cleanup deletes the handle and a finally block disposes the context even
 * when Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeHandleHolder : context_node_base, IDisposable
    {
        private NativeHandle* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // The local copy and the nulling of toPtr after DeleteNativeHandle make a second
            // Cleanup a no-op rather than a repeated delete.
            NativeHandle* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DeleteNativeHandle(p, 1u);
                toPtr = null;
            }
        }

        /// <summary>
        /// The false path releases only native memory and never touches the managed context.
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
