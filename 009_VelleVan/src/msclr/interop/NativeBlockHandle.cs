/*
 * Owns a native NativeBlock pointer plus a marshal_context under the standard dispose pattern.
 * Explicit Dispose frees the block and then the context, while the finalizer frees only the block.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{

//**************************************************************
internal class NativeBlockHandle : context_node_base, IDisposable
{
  private unsafe NativeBlock* toPtr;
  private readonly marshal_context context;

  //**************************************************************
  private unsafe void Clean()
  {
    // Frees the block with a single DeleteNativeBlock call instead of separate destroy and delete
    // steps, then sets toPtr to null so a repeated call is a no-op.
    NativeBlock* pBlock = toPtr;
    if ( pBlock != null )
    {
      Module1.DeleteNativeBlock(pBlock, 1u);
      toPtr = null;
    }
  }

  //**************************************************************
  ~NativeBlockHandle()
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
        // Sits in finally so the context is disposed even when deleting the block throws.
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
