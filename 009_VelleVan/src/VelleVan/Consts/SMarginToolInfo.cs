/*
 * Serializable state for one margin tool: its EWorkflowMessageMapLevel3Margin message plus visible
 * and enabled flags.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SMarginToolInfo
{
  public EWorkflowMessageMapLevel3Margin  eMessage;
  public bool        bVisible;
  public bool       bEnabled;
}

} // namespace VelleVan.Consts
