/*
 * Owns one native NativeEntry through toPtr together with a marshal_context. Dispose() runs
 * Dispose(true), where Cleanup deletes the entry and a finally block disposes the context even if
 * deleting throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeEntryHolder : context_node_base, IDisposable
    {
        private NativeEntry* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            // Resetting toPtr to null after DeleteNativeEntry makes a second Cleanup do nothing
            // instead of freeing again.
            NativeEntry* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DeleteNativeEntry(p, 1u);
                toPtr = null;
            }
        }

        /// <summary>
        /// The false path frees only native memory and leaves the managed context alone.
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
