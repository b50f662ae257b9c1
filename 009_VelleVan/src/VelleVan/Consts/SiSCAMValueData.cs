/*
 * Serializable CAM value holder with a uiDataTypes field beside int, string and bool value slots.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SiSCAMValueData
{
  public uint      uiDataTypes;
  public int       iVal;
  public string    sVal;
  public bool      bVal;
}

} // namespace VelleVan.Consts
