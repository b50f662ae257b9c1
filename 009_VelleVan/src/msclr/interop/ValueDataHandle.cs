/*
 * Ties a native SiSValueData pointer and a marshal_context to the standard dispose pattern.
 * Explicit Dispose runs Clean, then disposes the context in a finally, then suppresses
 * finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal partial class ValueDataHandle : context_node_base, IDisposable
{
  private unsafe SiSValueData* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  ~ValueDataHandle()
  {
    Dispose(false);
  }

  //**************************************************************
  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
    if (bDisposing)
    {
      try
      {
        Clean();
      }
      finally
      {
        context.Dispose();
      }
    }
    else
    {
      // Finalizer path: only native cleanup runs, because the managed context may already have
      // been finalized.
      Clean();
    }
  }

  //**************************************************************
  public void Dispose()
  {
    Dispose(true);
    GC.SuppressFinalize(this);
  }
}

} // namespace msclr.interop
