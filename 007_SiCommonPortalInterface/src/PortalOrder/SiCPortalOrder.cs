/*
 * Describes one order as plain serializable data: file name and GUID, patient details, a list of
 * restorations, a case ID, a favorite lab's external UID, a temp folder path and a list of image
 * area strings. Each restoration holds a material, two shade entries, meta text and a list of
 * elements. Each element gives a restoration type, a design mode, a tooth number and two feature
 * flags. The types carry no logic, so whoever builds or reads an order fills and walks this tree
 * directly. IxnoRexComFileInfo here is a separate type from the same-named class in
 * SiCPortalReceiveOrder, so values move between them only field by field.
 */
using System;
using System.Collections.Generic;

namespace SiCommonPortalInterface.PortalOrder
{
    [Serializable]
    public class SiCPortalOrder
    {
        [Serializable]
        public class IxnoRexComFileInfo
        {
            public string m_sFileName { get; set; }
            public string m_sGUID { get; set; }
        }

        [Serializable]
        public class IxnoRexComPatientInfo
        {
            public string m_sFirstName { get; set; }
            public string m_sLastName { get; set; }
            public string m_sExtId { get; set; }
            public string m_sDateOfBirth { get; set; }
            public string m_sUniqueID { get; set; }
            public string m_sDentist { get; set; }
            public string m_DentistUUID { get; set; }
            public string m_sPictureGUID { get; set; }
        }

        [Serializable]
        public class IxnoRexComMaterialInfo
        {
            public string m_sMaterialType { get; set; }
            public string m_sCompany { get; set; }
            public string m_sMaterial { get; set; }
        }

        [Serializable]
        public class IxnoRexComShadeInfo
        {
            public string m_sShadeGuide { get; set; }
            public string m_sShadeColor { get; set; }
        }

        /// <summary>
        /// Nothing creates these members for a new restoration. Code that adds an
        /// IxnoRexComRestorationInfo to m_lstRestorations must assign the material, both shades and
        /// m_lstElements itself, or readers will meet nulls.
        /// </summary>
        [Serializable]
        public class IxnoRexComRestorationInfo
        {
            public IxnoRexComMaterialInfo m_material { get; set; }
            public IxnoRexComShadeInfo m_shadeFinal { get; set; }
            public IxnoRexComShadeInfo m_shadeStump { get; set; }
            public string m_sMetaInfo { get; set; }
            public List<IxnoRexComRestorationElement> m_lstElements { get; set; }
        }

        [Serializable]
        public class IxnoRexComRestorationElementFeatures
        {
            public bool m_bPreparationMargin { get; set; }
            public bool m_bBaseLine { get; set; }
        }

        [Serializable]
        public class IxnoRexComRestorationElement
        {
            public string m_sRestorationType { get; set; }
            public string m_sDesignMode { get; set; }
            public int m_iToothNumber { get; set; }
            public string m_sMetaInfo { get; set; }
            public IxnoRexComRestorationElementFeatures m_infoFeatures { get; set; }
        }

        public class IxnoRexComCaseInfo
        {
            public string m_sCaseID { get; set; }
        }

        /// <summary>
        /// Creates every top-level object and list and sets the top-level strings to empty, so
        /// callers can fill patient, file and case fields or add restorations right away. Strings
        /// inside the nested objects still start as null.
        /// </summary>
        public SiCPortalOrder()
        {
            m_infoFile = new IxnoRexComFileInfo();
            m_infoPatient = new IxnoRexComPatientInfo();
            m_lstRestorations = new List<IxnoRexComRestorationInfo>();
            m_infoCase = new IxnoRexComCaseInfo();
            m_sFavoriteLabExternalUid = string.Empty;
            m_sTempFolder = string.Empty;
            m_lstImageAreas = new List<string>();
        }

        public IxnoRexComFileInfo m_infoFile { get; set; }
        public IxnoRexComPatientInfo m_infoPatient { get; set; }
        public List<IxnoRexComRestorationInfo> m_lstRestorations { get; set; }

        public IxnoRexComCaseInfo m_infoCase { get; set; }
        public string m_sFavoriteLabExternalUid { get; set; }
        public string m_sTempFolder { get; set; }
        public List<string> m_lstImageAreas { get; set; }
    }
}
