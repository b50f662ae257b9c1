/*
 * The typed Post methods that the Post(object) overrides call: each hands its message to the core
 * (SiCRTCore.Post). A workflow action is set into the message the object owns, as in
 * SiCAPIMessageWorkflowActionLevel1; an element or a data value is sent in a new message of the
 * handler's kind, with the data marshalled into it.
 */
using VelleVan.Consts;

namespace VelleVan
{
  unsafe public partial class SiCAPIMessageWorkflowActionStackCollectLevel2
  {
    public SiCAPIMessageWorkflowActionStackCollectLevel2()
    {
      SetMessage(SiCRTCore.NewMessage(typeof(SiCRTMessageWorkflowActionStackCollectLevel2)));
    }

    public void Post(EWorkflowMessageMapLevel2StackCollect eAction)
    {
      SiCRTMessageWorkflowActionStackCollectLevel2* pMessage = (SiCRTMessageWorkflowActionStackCollectLevel2*)m_pMessage;
      pMessage->_cb_SetAction((int)eAction);
      pMessage->_cb_Post();
    }
  }

  public partial class SiCAPIMessageGUIEnableWindowMarginLevel3
  {
    public unsafe void Post(EWorkflowMessageMapLevel3Margin eElement)
    {
      SiCRTMessageGUIEnableWindowMarginLevel3 kMessage = new SiCRTMessageGUIEnableWindowMarginLevel3();
      *Module1.GetMarginElement(&kMessage) = (long)eElement;
      SiCRTCore.Post(&kMessage);
    }
  }

  public partial class SiCAPIMessageGUIEnableWindowRestorationLevel3
  {
    public unsafe void Post(EWorkflowMessageMapLevel3Restoration eElement)
    {
      SiCRTMessageGUIEnableWindowRestorationLevel3 kMessage = new SiCRTMessageGUIEnableWindowRestorationLevel3();
      *Module1.GetRestorationElement(&kMessage) = (long)eElement;
      SiCRTCore.Post(&kMessage);
    }
  }

  public partial class SiCAPIMessageGUIReportGenerator
  {
    public void Post(SiSMessageGUIReportGeneratorData data)
    {
      SiCRTCore.Post(typeof(SiCRTMessageGUIReportGenerator), data);
    }
  }

  public partial class SiCAPIMessageGUIWindowAppearance
  {
    public void Post(SiSMessageGUIWindowAppearanceData data)
    {
      SiCRTCore.Post(typeof(SiCRTMessageGUIWindowAppearance), data);
    }
  }

  public partial class SiCAPIMessageGUIDockbarMenu
  {
    public void Post(SiSMessageGUIDockbarMenuData data)
    {
      SiCRTCore.Post(typeof(SiCRTMessageGUIDockbarMenu), data);
    }
  }

  public partial class SiCAPIMessageGUIStackShowDetailsLevel2
  {
    public void Post(SiSStackOrderInfo data)
    {
      SiCRTCore.Post(typeof(SiCRTMessageGUIStackShowDetailsLevel2), data);
    }
  }

  public partial class SiCAPIMessageGUIShowBrowser
  {
    public void Post(SiSShowBrowserInfo data)
    {
      SiCRTCore.Post(typeof(SiCRTMessageGUIShowBrowser), data);
    }
  }

  public partial class SiCAPIMessageGUIShowMagazinInputLevel3
  {
    public void Post(SiSDMUMagazineType data)
    {
      SiCRTCore.Post(typeof(SiCRTMessageGUIShowMagazinInputLevel3), data);
    }
  }
}
