/*
 * Keeps at most one handler delegate per message type and ties registering and unregistering it to
 * RegisterImpl and UnregisterImpl in derived classes.
 */
using System;

namespace VelleVan
{
   public abstract class SiCAPIMessageHandlerImpl : SiCAPIMessageHandlerBase
   {
      private Delegate _delegate;

      //===========================================================================

      public override bool Register(Delegate theDelegate)
      {
         if (theDelegate == null)
            return false;

         // A second registration throws rather than replacing the current handler, so Unregister
         // must come first.
         if (_delegate != null)
            throw new ArgumentException(String.Format("{0} has allready a handler", GetType()));

         // Stored before RegisterImpl runs and cleared if it returns false, so a failed
         // registration leaves no handler behind.
         _delegate = theDelegate;
         if (RegisterImpl())
            return true;
         _delegate = null;
         return false;
      }

      //===========================================================================

      public override void Unregister(Delegate theDelegate)
      {
         // The argument is not compared; whatever handler is registered gets cleared.
         _delegate = null;
         UnregisterImpl();
      }

      //===========================================================================

      public override void UnregisterAll()
      {
         _delegate = null;

         UnregisterImpl();
      }

      //===========================================================================
      public override Delegate GetDelegate() { return _delegate; }

      //===========================================================================
   }
}
