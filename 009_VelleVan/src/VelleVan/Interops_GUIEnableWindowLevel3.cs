/*
 * Managed handlers for two native enable-window messages, one for margin elements and one for
 * restoration elements, each built on SiCAPIMessageHandler. Post(object) accepts only a boxed
 * value of the matching element enum and hands it to the typed Post overload. CreateProxy wraps
 * the virtual proxy method in a MsgProxy delegate whose bool parameter is marshalled as one byte.
 * When proxy runs, it packs the element and enable flag into a level-3 data object and raises
 * MessageArrived. GetElement reads the element back from the native message held in m_pMessage.
 */
using System;
using System.Runtime.InteropServices;
using VelleVan.Consts;
using System.Diagnostics;

namespace VelleVan
{
///<summary>
///EnableWindowMarginLevel3 message interface
///</summary> 
public partial class SiCAPIMessageGUIEnableWindowMarginLevel3 
   : SiCAPIMessageHandler<Consts.SiSWorkflowMessageLevel3MarginData>
{ 
  //**************************************************************
  public override void Post(object obj)
  {
    // GetType() must equal the enum type exactly: a boxed int with the same value, or any other
    // enum, goes to the ArgumentException, and a null obj throws NullReferenceException here.
    if(obj.GetType() == typeof(Consts.EWorkflowMessageMapLevel3Margin))
    {
      // Unboxes to the margin enum and calls the typed Post overload, so this object-based entry
      // point forwards only values of that enum.
      Post((Consts.EWorkflowMessageMapLevel3Margin)obj);
    }
    else
    {
      throw new ArgumentException(); 
    }
  }
  
  //**************************************************************
  public unsafe Consts.EWorkflowMessageMapLevel3Margin GetElement()
  {
     // Reinterprets the base class's m_pMessage as the margin-specific native message; this is
     // only valid while that pointer refers to such a message.
     SiCRTMessageGUIEnableWindowMarginLevel3* pMessage = 
        (SiCRTMessageGUIEnableWindowMarginLevel3*)this.m_pMessage;
     // Reads the element from GetMarginElement as a 64-bit long, converts it to int with
     // MarginElementToInt and casts it to the enum; an int outside the enum's named values still
     // casts without error.
     return (Consts.EWorkflowMessageMapLevel3Margin)Module1.MarginElementToInt(
        *(long*)Module1.GetMarginElement(pMessage));
  }

  protected override Delegate CreateProxy()
  {
    return new MsgProxy(proxy);
  }

  ///<summary>
  ///Proxy
  ///</summary> 
  public delegate void MsgProxy(EWorkflowMessageMapLevel3Margin eElement, [MarshalAs(UnmanagedType.U1)] bool bEnableWindow);
  
  /// <summary>
  /// Any exception from building or raising the message is written to debug output and passed to
  /// OnError, so none escapes this callback.
  /// </summary>
  protected virtual void proxy(EWorkflowMessageMapLevel3Margin /*EWorkflowMessageMapLevel3Margin*/ eElement, [MarshalAs(UnmanagedType.U1)] bool /*::System::Boolean*/ bEnableWindow)
  {
    try
	{ 
      Consts.SiSWorkflowMessageLevel3MarginData Data = new Consts.SiSWorkflowMessageLevel3MarginData();
      
      Data.eElement = (Consts.EWorkflowMessageMapLevel3Margin)eElement;
      Data.bEnableWindow = bEnableWindow;
      
      raise_MessageArrived(Data);
      
    }
    catch(Exception e)
    {
       Debug.WriteLine(e);
       OnError(e);
    }
  }
}


///<summary>
///EnableWindowRestorationLevel3 message interface
///</summary> 
public partial class SiCAPIMessageGUIEnableWindowRestorationLevel3 
   : SiCAPIMessageHandler<Consts.SiSWorkflowMessageLevel3RestorationData>
{ 
  //**************************************************************
  public override void Post(object obj)
  {
    // Same exact-type check as the margin handler, this time against the restoration element enum.
    if(obj.GetType() == typeof(Consts.EWorkflowMessageMapLevel3Restoration))
    {
      Post((Consts.EWorkflowMessageMapLevel3Restoration)obj);
    }
    else
    {
      throw new ArgumentException(); 
    }
  }
  
  //**************************************************************
  public unsafe Consts.EWorkflowMessageMapLevel3Restoration GetElement()
  {
     SiCRTMessageGUIEnableWindowRestorationLevel3* pMessage = 
        (SiCRTMessageGUIEnableWindowRestorationLevel3*)this.m_pMessage;
     // Reads the element the same way as the margin version, through the restoration-specific
     // native helpers.
     return (Consts.EWorkflowMessageMapLevel3Restoration)Module1.RestorationElementToInt(
        *(long*)Module1.GetRestorationElement(pMessage));
  }

  protected override Delegate CreateProxy()
  {
    return new MsgProxy(proxy);
  }

  ///<summary>
  ///Proxy
  ///</summary> 
  public delegate void MsgProxy(EWorkflowMessageMapLevel3Restoration eElement, [MarshalAs(UnmanagedType.U1)] bool bEnableWindow);
  
  protected virtual void proxy(EWorkflowMessageMapLevel3Restoration /*EWorkflowMessageMapLevel3Restoration*/ eElement, [MarshalAs(UnmanagedType.U1)] bool /*::System::Boolean*/ bEnableWindow)
  {
    try
	{ 
      Consts.SiSWorkflowMessageLevel3RestorationData Data = new Consts.SiSWorkflowMessageLevel3RestorationData();
      
      Data.eElement = (Consts.EWorkflowMessageMapLevel3Restoration)eElement;
      Data.bEnableWindow = bEnableWindow;
      
      raise_MessageArrived(Data);
      
    }
    catch(Exception e)
    {
       Debug.WriteLine(e);
       OnError(e);
    }
  }
}


} // namespace VelleVan
