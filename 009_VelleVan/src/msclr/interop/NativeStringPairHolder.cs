/*
 * Holds a pointer to a native SiSStringKeyValuePair and a marshal_context. Dispose() runs
 * Dispose(true) and then suppresses finalization, and since Cleanup is empty, only the context is
 * ever released.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeStringPairHolder : context_node_base, IDisposable
    {
        private SiSStringKeyValuePair* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
        }

        /// <summary>
        /// With true, the finally block disposes the context. With false, nothing is freed, because
        /// the managed context is not touched on that path.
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
