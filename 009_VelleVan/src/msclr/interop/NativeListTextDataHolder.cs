/*
 * Holds a pointer to a native SiSListTextData and a marshal_context. Dispose() runs Dispose(true)
 * and suppresses finalization, and because Cleanup has no body only the context is released.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeListTextDataHolder : context_node_base, IDisposable
    {
        private SiSListTextData* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
        }

        /// <summary>
        /// With true, the context is disposed in the finally block. With false, nothing is
        /// released, since the managed context is skipped on that path.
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
