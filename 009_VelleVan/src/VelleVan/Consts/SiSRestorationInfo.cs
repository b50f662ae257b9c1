using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationElement
    {
        /// <summary> Gets/Sets string specifying restoration element id. </summary>
        public String m_sId;

        /// <summary> Gets/Sets the restoration element type. </summary>
        public EInterfaceRestorationType m_eType;

        /// <summary> Gets/Sets element design mode => VisuDM / SimpleDM / HiRes. </summary>
        public EInterfaceRestorationDesignMode m_eDesignMode;

        /// <summary> Gets/Sets current element jaw.  </summary>
        public EInterfaceJaw m_eJaw;

        /// <summary>
        /// Gets/Sets an unsigned integer value which gives the current tooth number (ISO Std.)
        /// of the corresponding in-mouth situation. Caution: might be '0' as an exceptional
        /// value. Values: 1 .. 32 (max. no. of teeth: 11 + 1  .. 11 + 21)
        /// </summary>
        public uint m_uiToothNumber;

        /// <summary>
        /// Gets/Sets the company id of tibase 
        /// </summary>
        public Int32 m_iTiBaseCompanyID;

        /// <summary>
        /// Gets/Sets the tibase id associated with this restoration element 
        /// </summary>
        public Int32 m_iTiBaseID;

        /// <summary>
        /// Gets/Sets the tiscan id associated with this restoration element 
        /// </summary>
        public Int32 m_iTiScanID;

        /// <summary>
        /// Gets/Sets the Id of the neighbor restoration element on the Jaw (Tooth) positive side.
        /// </summary>
        public String m_sNeigborPositive;

        /// <summary>
        /// Gets/Sets the Id of the neighbor restoration element on the Jaw (Tooth) negative side.
        /// </summary>
        public String m_sNeigborNegative;

        /// <summary> Gets/Sets the Scanbody Type - Proscan On2 / CEREC. </summary>
        public EScanbodyType m_eScanbodyType;

        /// <summary> Gets/Sets current shell layer.  </summary>
        public Int32 m_iCurrentLayer;

        /// <summary> Gets/Sets associated implant id.  </summary>
        public Int32 m_iImplantID;

        /// <summary> Gets/Sets associated multiunit implant abutment id.  </summary>
        public Int32 m_iMUAbutmentID;

        /// <summary> Gets/Sets associated ad esive capid.  </summary>
        public Int32 m_iAdhesiveCapID;

        /// <summary> Gets/Sets the Tooth Bur Status.  </summary>
        public SiEToothBurStatus m_eToothBurStatus;
    }

    /// <summary>
    /// Simple public class as data container for restoration information.
    /// It is used as parameter for: RTSystemdataObject::GetRestorationInfo() m_pRTSystemdataObject->
    /// GetRestorationInfo().
    /// </summary>
    [Serializable]
    public class SiSRestorationInfo
    {
        /// <summary>\n
        /// Gets/Sets the parent block id.
        /// </summary>
        public Int32 m_iBlockID;

        /// <summary>\n
        /// Gets/Sets the parent material id.
        /// </summary>
        public Int32 m_iMaterialID;

        /// <summary>\n
        /// Gets/Sets the parent company id.
        /// </summary>
        public Int32 m_iCompanyID;

        /// <summary>\n
        /// Gets/Sets the parent material type id.
        /// </summary>
        public Int32 m_iMaterialTypeID;

        /// <summary>\n
        /// Gets/Sets the stump color id.
        /// </summary>
        public Int32 m_iStumpShadeColorID;

        /// <summary>\n
        /// Gets/Sets the stump guide id.
        /// </summary>
        public Int32 m_iStumpShadeGuideID;

        /// <summary>\n
        /// Gets/Sets the block color id.
        /// </summary>
        public Int32 m_iBlockShadeColorID;

        /// <summary>\n
        /// Gets/Sets the block guide id.
        /// </summary>
        public Int32 m_iBlockShadeGuideID;

        /// <summary>\n
        /// Gets/Sets the serial number of the restoration
        /// </summary>
        public UInt32 m_uiSerialNumber;

        /// <summary>\n
        /// Gets/Sets the head restoration element.
        /// </summary>
        public readonly SiSRestorationElement headElement = new SiSRestorationElement();

        /// <summary>\n
        /// Dynamic array containing all existing restoration elements.
        /// </summary>
        public List<SiSRestorationElement> ChildElements;

        /// <summary> Information about the direct parent restoration.  </summary>
        public String m_Parent;

        /// <summary> Gets/Sets the implant id.  </summary>
        public Int32 m_iImplantID;

        /// <summary> Is this restoration using the backup. </summary>
        public Boolean m_bIsBackUpInUse;

        /// <summary> Is this restoration validated. </summary>
        public Boolean m_bIsValidated;
    }

    [Serializable]
    public class SiSCaseRestorationInfo : SiSListItemInfoBase
    {
        public String m_sBlockCompanyName;    //!< Name of block manufacturer
        public String m_sBlockColorName;      //!< Color name of colored block
        public String m_sMaterialName;        //!< Name of block material
        public String m_sDeviceName;          //!< Name of device the block is fitted for
        public List<SiSRestorationElement> m_aRestorationElementList;   //!< List of the restoration elements to save
    }
}
