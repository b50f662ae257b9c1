/*
 * Owns one native SiSConfigLanguageInfo through toPtr along with a marshal_context. Dispose() runs
 * Dispose(true), which calls Cleanup and then disposes the context in a finally block so it is
 * released even if Cleanup throws.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal unsafe class NativeLanguageInfoHolder : context_node_base, IDisposable
    {
        private SiSConfigLanguageInfo* toPtr;

        private readonly marshal_context context;

        private void CleanupInternal()
        {
            Cleanup();
        }

        private void Cleanup()
        {
            SiSConfigLanguageInfo* p = toPtr;
            if (p != null)
            {
                // free unmanged memory
                NativeMethods.DestroyConfigLanguageInfo(p);
                // DestroyConfigLanguageInfo runs on the block before Delete frees it, because the
                // reverse would pass freed memory to DestroyConfigLanguageInfo.
                NativeMethods.Delete((void*)p, 72ul);
                // Once toPtr is null, a repeated Cleanup skips both calls.
                toPtr = null;
            }
        }

        /// <summary>
        /// Passing false frees only the native struct and leaves the context alone.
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
