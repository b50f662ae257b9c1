/*
 * Serializable patient record marked for view-model generation. It holds each personal field next
 * to a matching error string, plus dentist, product, camera, license and case links. It also
 * carries item info for the cancel, save, save-and-add and add-case buttons.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    [SiCGenerateViewModel()]
    public class SiSPatient : SiSListItemInfoBase
    {
        public string m_FirstName;
        /// <summary>
        /// Each personal field has an error string next to it, such as this one for m_FirstName.
        /// </summary>
        public string m_FirstNameError;
        public string m_LastName;
        public string m_LastNameError;
        public string m_ExtId;
        public string m_ExtIdError;
        public string m_DateOfBirth;
        public string m_DateOfBirthError;
        public string m_sUUID;
        public SiEDisplayType m_eDisplayType;
        public string m_Dentist;
        public string m_DentistError;
        public string m_DentistUUID;
        public string m_PictureGUID;
        public string m_Product;
        public string m_ProductVersion;
        public string m_CameraType;
        public bool? m_bInsufficientData;
        public bool? m_bAutoEdit;
        /// <summary>
        /// These button entries reuse SiSItemInfoBase, so they carry that type's fields and no
        /// button-specific ones.
        /// </summary>
        public SiSItemInfoBase m_CancelButtonInfo;
        public SiSItemInfoBase m_SaveButtonInfo;
        public SiSItemInfoBase m_SaveAndAddButtonInfo;
        public SiSItemInfoBase m_AddCaseButtonInfo;
        public SiEExtendedLicense m_eExtendedLicense;
        public bool? m_tsIsSaveEnabled;
        public string m_sCaseGUID;
        public List<string> m_aDentistList;
    }
}
