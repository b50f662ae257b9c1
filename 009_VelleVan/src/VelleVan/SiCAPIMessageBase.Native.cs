/*
 * The native side of SiCAPIMessageBase: DeleteNativeMessage releases the native message the object owns, and
 * marshal_as turns a native data block into its managed form (the handlers of the
 * "GetData().toC...()" kind call it).
 */
namespace VelleVan
{
  public abstract unsafe partial class SiCAPIMessageBase
  {
    //-----------------------------------------------------------------------------
    private void DeleteNativeMessage()
    {
      if (m_pMessage != null)
      {
        SiCRTCore.DeleteMessage(m_pMessage);
        m_pMessage = null;
      }
    }
    //-----------------------------------------------------------------------------
    internal static T marshal_as<T>(msclr.interop.INativeManaged from)
    {
      return (T)from.ToManaged();
    }
  }
}
