/*
 * Serializable list-item records describing configuration parameters as a three-level tree.
 * SiSConfigParametersCompactInfo holds a list of SiSParameterPresetCompactInfo, and each preset
 * holds a list of SiSParameterValueCompactInfo, while SiSParameterGroupItemInfo names a single
 * parameter group. The Nullable<Boolean> flags have three states: true, false or null. No
 * constructor here creates either list, so both stay null until assigned.
 */
using System;
using System.Collections.Generic;

namespace VelleVan
{
    namespace Consts
    {
        [Serializable]
        [SiCGenerateViewModel]
        public class SiSParameterGroupItemInfo : SiSListItemInfoBase
        {
            public SiEParameterGroup m_eParameterGroupType;
            public SiSParameterGroupItemInfo(SiEParameterGroup type)
            {
                m_eParameterGroupType = type;
            }
            /// <summary>
            /// The parameterless form sets ePG_Unknown explicitly instead of leaving the field at
            /// the enum's default value.
            /// </summary>
            public SiSParameterGroupItemInfo()
            {
                m_eParameterGroupType = SiEParameterGroup.ePG_Unknown;
            }
        }
        [Serializable]
        [SiCGenerateViewModel]
        public class SiSParameterPresetCompactInfo : SiSListItemInfoBase
        {
            public string m_sPresetID;
            public string m_sPresetName;
            public string m_sOriginalPresetName;
            public string m_sPresetGroupID;
            public Nullable<Boolean> m_tsIsDefault;
            public Nullable<Boolean> m_tsIsFactorySetting;
            public Nullable<Boolean> m_tsIsReadOnly;
            public Nullable<Boolean> m_tsIsCaseData;
			/// <summary>
			/// A new preset has no list here, so code reading it must handle null as well as an
			/// empty list.
			/// </summary>
			public List<SiSParameterValueCompactInfo> m_ParameterList;
            public Nullable<Boolean> m_tsCanBeRenamed;
            public Nullable<Boolean> m_tsCanBeDeleted;
        }
        [Serializable]
        [SiCGenerateViewModel]
        public class SiSConfigParametersCompactInfo : SiSListItemInfoBase
        {
            public SiEConfigParameterTask m_eTaskID;
            public SiEParameterGroup m_eParameterGroup;
            public Nullable<Boolean> m_tsUserCanCreatePreset;
			public List<SiSParameterPresetCompactInfo> m_PresetList;
            public Nullable<Boolean> m_tsIsInConfiguration;
            public Nullable<Boolean> m_tsIsSplitted;
            public Nullable<Boolean> m_tsHasExtendedLicense;
            public Nullable<Boolean> m_tsShowApplyToAll;
            public Nullable<Boolean> m_tsApplyToAll;
        }
    }
}
