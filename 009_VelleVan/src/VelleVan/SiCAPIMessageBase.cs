/*
 * Wraps a pointer to a native message object. The pointer starts null and is set and read through
 * virtual accessors, while Post and Send throw until a derived class overrides them. Dispose runs
 * the virtual Dispose(bool) chain, which ends in DeleteNativeMessage.
 */
using System;

namespace VelleVan
{
  public abstract unsafe partial class SiCAPIMessageBase : IDisposable
  {
    //---------------------------------------------------------------------------
    // public variables
    public SiCRTMessageBase* m_pMessage;

    /// ----------------------------------------------------------------------------
    public SiCAPIMessageBase()
    {
      m_pMessage = null;
    }
    //-----------------------------------------------------------------------------
    public virtual void Post(object obj)
    {
      // Throws ArgumentException for any argument, null included, as long as no override exists;
      // Send behaves the same.
      throw new System.ArgumentException("Post not implemented !");
    }
    //-----------------------------------------------------------------------------
    public virtual void Send(object obj)
    {
      throw new System.ArgumentException("Send not implemented !");
    }
    //-----------------------------------------------------------------------------
    public virtual void SetMessage(SiCRTMessageBase* pMessage)
    {
      // Stores the pointer without copying the message it points to.
      m_pMessage = pMessage;
      return;
    }
    //-----------------------------------------------------------------------------
    public virtual SiCRTMessageBase* GetMessage()
    {
      return m_pMessage;
    }
    //-----------------------------------------------------------------------------
    protected virtual void Dispose(bool disposing)
    {
      this.DeleteNativeMessage();
    }
    //-----------------------------------------------------------------------------
    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
      return;
    }
  }
}
