/*
 * Owns a native NativeObject pointer plus a marshal_context under the standard dispose pattern.
 * Explicit Dispose frees the object and then the context, while the finalizer frees only the
 * object.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal class NativeObjectHandle : context_node_base, IDisposable
{
  private unsafe NativeObject* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  private unsafe void Clean()
  {
    // Frees the object with a single DeleteNativeObject call, then sets toPtr to null so a
    // repeated call is a no-op.
    NativeObject* pObject = toPtr;
    if ( pObject != null )
    {
      Module1.DeleteNativeObject(pObject, 1u);
      toPtr = null;
    }
  }

  //**************************************************************
  ~NativeObjectHandle()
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
        // Sits in finally so the context is disposed even when deleting the object throws.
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
