using System;
using VelleVan.Consts;

namespace VelleVan
{
  /// <summary>
  /// Level 1 workflow action (activating a tab) that the GUI posts to the core; built on the pattern
  /// of SiCAPIMessageWorkflowActionStackCollectLevel2. Owns its native message, which holds the
  /// action last posted.
  /// </summary>
  unsafe public partial class SiCAPIMessageWorkflowActionLevel1 : SiCAPIMessageBase
  {
    public SiCAPIMessageWorkflowActionLevel1()
    {
      SetMessage(SiCRTCore.NewMessage(typeof(SiCRTMessageWorkflowActionLevel1)));
    }

    public EWorkflowMessageMapLevel1 GetAction()
    {
      return (EWorkflowMessageMapLevel1)((SiCRTMessageWorkflowActionLevel1*)m_pMessage)->_cb_GetAction();
    }

    public override void Post(Object obj)
    {
      if (obj.GetType() == typeof(EWorkflowMessageMapLevel1))
      {
        Post((EWorkflowMessageMapLevel1)obj);
      }
      else
      {
        throw new ArgumentException();
      }
    }

    public void Post(EWorkflowMessageMapLevel1 eAction)
    {
      SiCRTMessageWorkflowActionLevel1* pMessage = (SiCRTMessageWorkflowActionLevel1*)m_pMessage;
      pMessage->_cb_SetAction((int)eAction);
      pMessage->_cb_Post();
    }
  }
}
