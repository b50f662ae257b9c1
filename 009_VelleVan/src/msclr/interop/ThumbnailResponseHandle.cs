/*
 * Owns a native SiSThumbnailResponseInfo pointer plus a marshal_context under the standard dispose
 * pattern. Explicit Dispose frees the native data and then the context, while the finalizer frees
 * only the native data.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal class ThumbnailResponseHandle : context_node_base, IDisposable
{
  private unsafe SiSThumbnailResponseInfo* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  private unsafe void Clean()
  {
    // Destroys the data through its ATL.NativeValueHolder view before freeing the memory, then
    // sets toPtr to null so a second call does nothing.
    SiSThumbnailResponseInfo* pInfo = toPtr;
    if ( pInfo != null )
    {
      Module1.DestroyNativeValueHolder((ATL.NativeValueHolder*)pInfo);
      Module1.delete(pInfo, 16);
      toPtr = null;
    }
  }

  //**************************************************************
  ~ThumbnailResponseHandle()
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
