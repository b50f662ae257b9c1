/*
 * Receives a native moving-legend message through a proxy, converts it to
 * SiSMessageGUIMovingLegendData and forwards it to the handler registered in the base class.
 */
using System;
using System.Diagnostics;
using VelleVan.Consts;

namespace VelleVan
{
   unsafe public class SiCAPIMessageGUIMovingLegend : SiCAPIMessageHandlerImpl
   {
      public delegate void MsgDelegate(SiSMessageGUIMovingLegendData rData);
      public unsafe delegate void MsgProxy(SiCRTMessageGUIMovingLegend* rMessage);

      //===========================================================================

      protected override Delegate CreateProxy()
      {
         // Wraps proxy in a MsgProxy so the base class gets a delegate with the pointer signature.
         return new MsgProxy(proxy);
      }

      //===========================================================================

      protected virtual unsafe void proxy(SiCRTMessageGUIMovingLegend* rMessage)
      {

         try
         {
            // If no handler is registered, the message is dropped without being converted.
            if (GetDelegate() != null)
            {
               var sMessageGUIMovingLegendData = rMessage->GetData();
               SiSMessageGUIMovingLegendData movingLegendData = new SiSMessageGUIMovingLegendData();
               movingLegendData = sMessageGUIMovingLegendData.GetData();

               ((MsgDelegate)GetDelegate())(movingLegendData);
            }
         }
         catch (Exception e)
         {
            // Exceptions are logged and passed to OnError instead of propagating out of proxy.
            Debug.WriteLine(e);
            OnError(e);
         }
      }
   }
}
