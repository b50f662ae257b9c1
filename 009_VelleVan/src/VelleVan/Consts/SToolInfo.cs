/*
 * Serializable state for one restoration tool: its EWorkflowMessageMapLevel3Restoration message
 * plus visible and enabled flags.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SToolInfo
{
  public EWorkflowMessageMapLevel3Restoration  eMessage;
  public bool        bVisible;
  public bool       bEnabled;
}

} // namespace VelleVan.Consts
