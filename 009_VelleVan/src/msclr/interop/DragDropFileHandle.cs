/*
 * Owns a native SiSDragDropFileInfo pointer plus a marshal_context under the standard dispose
 * pattern. Explicit Dispose frees the native data and then the context, while the finalizer frees
 * only the native data.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal class DragDropFileHandle : context_node_base, IDisposable
{
  private unsafe SiSDragDropFileInfo* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  private unsafe void Clean()
  {
    // Destroys the native contents before freeing their memory, then sets toPtr to null so a
    // second call finds null and does nothing.
    SiSDragDropFileInfo* pInfo = toPtr;
    if ( pInfo != null )
    {
      Module1.DestroyDragDropFile(pInfo);
      Module1.delete(pInfo, 104);
      toPtr = null;
    }
  }

  //**************************************************************
  ~DragDropFileHandle()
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
