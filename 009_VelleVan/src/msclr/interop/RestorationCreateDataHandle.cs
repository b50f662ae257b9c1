/*
 * Owns a native SRestorationCreateData pointer plus a marshal_context under the standard dispose
 * pattern. Explicit Dispose frees the native data and then the context, while the finalizer frees
 * only the native data.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal class RestorationCreateDataHandle : context_node_base, IDisposable
{
  private unsafe SRestorationCreateData* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  private unsafe void Clean()
  {
    // Destroys the native contents with DestroyRestorationCreateData before freeing the memory,
    // then sets toPtr to null so a second call does nothing.
    SRestorationCreateData* pData = toPtr;
    if ( pData != null )
    {
      Module1.DestroyRestorationCreateData(pData);
      Module1.delete(pData, 64);
      toPtr = null;
    }
  }

  //**************************************************************
  ~RestorationCreateDataHandle()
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
        // Sits in finally so the context is disposed even when native cleanup throws.
        context.Dispose();
      }
    }
    else
    {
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
