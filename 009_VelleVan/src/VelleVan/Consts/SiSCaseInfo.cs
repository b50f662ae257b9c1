/*
 * Serializable case record marked for view-model generation, with names, IDs, jaw GUIDs, times,
 * product, media, lock, license and restoration data. Each nullable bool can also be left without
 * a value.
 */
using System;
using System.Collections.Generic;


namespace VelleVan.Consts
{
    [Serializable]
    [SiCGenerateViewModel()]
    public class SiSCaseInfo : SiSListItemInfoBase
    {
        public string m_sCasename;
        /// <summary>
        /// Error strings sit next to the value they belong to, as here beside m_sCasename.
        /// </summary>
        public string m_sCasenameError;
        public string m_sCaseID;
        public string m_sArchiveCaseGuid;
        public string m_sGUID_UpperJaw;
        public string m_sGUID_LowerJaw;
        public string m_sTime;
        public string m_sModifiedAt;
        public bool m_bPayed;
        public SiETabName m_eTab;
        public SiEProductType m_eProductType;
        public string m_sProductName;
        public string m_ProductVersion;
        public int m_AcquireDevice;
        public string m_CreationDate;
        public bool? m_bAutoEdit;
        public SiECaseInfoType m_eCaseInfoType;
        public string m_sVideoLength;
        public string m_sVideoSize;
        public string m_sPictureSize;
        public string m_sMediaResolution;
        public string m_sMediaType;
        public bool? m_tsIsLocked;
        public bool? m_tsIsUnlocking;
        public bool? m_tsHasAdditionalInfo;
        public string m_sToolTip;
        /// <summary>
        /// The attribute pairs this field with the value eCLP_Ignore.
        /// </summary>
        [SiCIgnoreValue(SiECaseLoadPermission.eCLP_Ignore)]
        public SiECaseLoadPermission m_eLoadPermission;
        public List<SiSCaseRestorationInfo> m_aRestorationList;
        public SiEExtendedLicense m_eExtendedLicense;
        public bool? m_tsIsUnseen;
    }
}
