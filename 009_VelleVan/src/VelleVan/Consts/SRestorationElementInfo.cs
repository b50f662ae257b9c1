/*
 * Serializable description of one restoration element: its restoration type, tooth number and
 * design mode.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SRestorationElementInfo
{
  public EInterfaceRestorationType eType;
  public int iToothNumber;
  public EInterfaceRestorationDesignMode eDesignMode;
}

} // namespace VelleVan.Consts
