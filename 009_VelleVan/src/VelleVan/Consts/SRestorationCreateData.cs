/*
 * Serializable data for creating a restoration: its type, block ID, serial number, tooth number
 * and mouse click, plus a per-element list that starts null.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{

//**************************************************************
[Serializable]
public class SRestorationCreateData
{
  public EInterfaceRestorationType        eType;
  public int        iBlockID;
  public uint       uiSerialNumber;
  public uint       m_uiToothNumber;
  public SiEMouseClick m_eMouseClick;
  public List<SRestorationElementInfo>     aElements;
}

} // namespace VelleVan.Consts
