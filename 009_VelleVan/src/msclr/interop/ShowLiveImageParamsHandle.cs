/*
 * Owns a native SiSShowLiveImageParams pointer plus a marshal_context under the standard dispose
 * pattern. Explicit Dispose frees the parameters and then the context, while the finalizer frees
 * only the parameters.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal class ShowLiveImageParamsHandle : context_node_base, IDisposable
{
  private unsafe SiSShowLiveImageParams* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  private unsafe void Clean()
  {
    // Unlike the other handles there is no destroy step here: the memory is freed directly, then
    // toPtr is set to null so a repeated call does nothing.
    SiSShowLiveImageParams* pParams = toPtr;
    if ( pParams != null )
    {
      Module1.delete(pParams, 12);
      toPtr = null;
    }
  }

  //**************************************************************
  ~ShowLiveImageParamsHandle()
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
        // Sits in finally so the context is disposed even when freeing the parameters throws.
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
