/*
 * Releases a marshaled system-information block: explicit disposal runs _vFinalize and then
 * disposes the marshal context even if that throws, while finalization runs only _vFinalize.
 */
using System;

using VelleVan.Consts;

namespace msclr.interop
{
  unsafe internal partial class SystemInformationMarshaler : context_node_base, IDisposable
  {
    private SiSSystemInformationManagerData* toPtr;
    private readonly marshal_context context;

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool bDispose)
    {
      if (bDispose)
      {
        try
        {
          _vFinalize();
        }
        finally
        {
          context.Dispose();
        }
      }
      else
      {
        _vFinalize();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
