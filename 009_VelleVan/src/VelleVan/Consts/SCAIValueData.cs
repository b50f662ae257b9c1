/*
 * Serializable CAI value holder with a uiDataTypes field beside int, string, bool, nullable bool
 * and double value slots.
 */
using System;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SCAIValueData
{
  public uint      uiDataTypes;
  public int       iVal;
  public string    sVal;
  public bool      bVal;
  public bool?     tsVal;
  public double    dVal;
}

} // namespace VelleVan.Consts
