/*
 * Runs a nested, modal dispatcher loop on the calling thread. RunModal marks the thread modal
 * through ComponentDispatcher and raises Started. It then blocks in Dispatcher.PushFrame until
 * Stop clears the frame's Continue flag. The finally block undoes the modal state, drops the frame
 * and raises Stopped, even if the loop ends with an exception.
 */
using System;
using System.Windows.Interop;
using System.Windows.Threading;

namespace FenraNo.Interop
{
   public class SiCMessagePump
   {
      public event EventHandler Started;
      public event EventHandler Stopped;

      /// <summary>
      /// Getter: Returns true, if this MessagePump is running
      /// </summary>
      public bool IsRunning
      {
         get
         {
            if (dispatcherFrame == null)
            {
               return false;
            }
            // This becomes false as soon as Stop is called, even before RunModal has returned.
            return dispatcherFrame.Continue;
         }
      }

      /// <summary>
      /// Stopps the MessagePump
      /// </summary>
      public void Stop()
      {
         // Only requests the end. RunModal returns after the current dispatcher work completes.
         if (dispatcherFrame != null)
         {
            dispatcherFrame.Continue = false;
         }
      }

      /// <summary>
      /// Starts the message pump. This is useful for creating modal dialogs on the current threads.
      /// </summary>
      public void RunModal()
      {
         if (IsRunning)
         {
            throw new InvalidOperationException("MessagePump is already running");
         }
         try
         {
            ComponentDispatcher.PushModal();
            dispatcherFrame = new DispatcherFrame();
            // Started handlers run before the frame is pushed, so they can set up state that the
            // loop's messages rely on.
            OnStarted();
            System.Windows.Threading.Dispatcher.PushFrame(dispatcherFrame);
         }
         finally
         {
            ComponentDispatcher.PopModal();
            dispatcherFrame = null;
            OnStopped();
         }
      }

      private void OnStarted()
      {
         EventHandler handler = Started;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      private void OnStopped()
      {
         EventHandler handler = Stopped;
         if (handler != null)
         {
            handler(this, EventArgs.Empty);
         }
      }

      private DispatcherFrame dispatcherFrame;
   }
}
