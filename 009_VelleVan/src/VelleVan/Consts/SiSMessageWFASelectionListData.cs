/*
 * Flat serializable payload for selection-list messages. It starts with a selection list key, a
 * click type and an optional selected state, followed by a long run of public member slots
 * covering blocks, cases, patients, materials, configuration, devices, thumbnails, shades, stacks,
 * implants and more. Nothing in the class links the slots or requires any of them to be set.
 * Reference-type fields and nullable flags start as null, and numeric and enum fields start as
 * zero. Code that reads a message must therefore null-check a reference field before using it.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
//**************************************************************
[Serializable]
public class SiSMessageWFASelectionListData
{
  /// <summary>
  /// Key of the selection list this message concerns, read together with selectionClickType to tell
  /// which kind of click produced it.
  /// </summary>
  public SiCSelectionListKey  selectionListKey;
  public SiESelectionClickType selectionClickType;
  /// <summary>
  /// Nullable, so a message can report selected, not selected, or no state at all; test HasValue
  /// before reading Value, which throws when the field is null.
  /// </summary>
  public bool?  isSelected;

  // structured member variables
  public uint            m_uiMillDeviceSerialNo;
  /// <summary>
  /// Because the class is [Serializable], the binary formatter records each field by its name;
  /// renaming, removing or retyping any field here changes the serialized form.
  /// </summary>
  public SiSBlockInfo          m_BlockInfo;
  public string                m_sUUID;
  public string                m_sCaseID;
  public SiSCaseInfo           m_CaseInfo;
  public SiSPatient            m_PatientInfo;
  /// <summary>
  /// Enum fields such as this one hold their zero value when the sender does not set them, and a
  /// reader cannot tell that apart from an explicit zero.
  /// </summary>
  public EInterfaceRestorationType     m_eType;
  public EInterfaceRestorationDesignMode     m_eDesignMode;
  public SiSMaterial           m_Material;
  public SiSBlockCompanyInfo     m_BlockCompanyInfo;
  public EMillMode               m_eMillMode;
  public EDetailLevel            m_eDetailLevel;
  public EMillOptions            m_eMillOptions;
  public SiEConfig               m_eConfig;
  public SiSParameterSetDTOInfo     m_ParameterSetDTOInfo;
  public SiSConfigParametersInfo    m_ParameterInfo;
  public SiSConfigOptionInfo        m_ConfigOptionInfo;
  public SiSConfigGenericMachinesInfo m_ConfigGenericMachineInfo;
  public SiSGenericMachineInfo      m_GenericMachineInfo;
  public SiSMachinePropertyInfo     m_MachinePropertyInfo;
  public SiSConfigBlueCamInfo       m_ConfigBlueCamInfo;
  public SiSConfigInEosBlueInfo     m_ConfigInEosBlueInfo;
  public SiSConfigCCTCamInfo        m_ConfigCCTCamInfo;
  public SiSConfigQCCCamInfo        m_ConfigQCCCamInfo;
  public SiSConfigInEos2Info        m_ConfigInEos2Info;
  public SiSConfigInEos2MInfo       m_ConfigInEos2MInfo;
  public SiSConfigLanguageInfo      m_ConfigLanguage;
  public SiSThumbnailResponseInfo   m_ThumbnailResponseInfo;
  public uint                  m_uiDeviceSerialNo;
  public SiEDeviceType             m_eConfigDeviceType;
  public uint                  m_uiBlockColorID;
  public string                m_sRestorationElementID;
  /// <summary>
  /// Nullable flag: null is distinct from false here, so compare against true rather than treating
  /// the field as a plain bool.
  /// </summary>
  public bool?      m_bIsAllowTabChange;
  public SiSBagelItemInfo                  m_BagelItemInfo;
  public ECAIAreaType                  m_eAreaType; 
  public SiSAcqLiveViewOptionInfo          m_AcqLiveViewOptionInfo;
  public SiSSidePanelItemInfo              m_SidePanelItemInfo;  
  /// <summary>
  /// Same three-state rule as m_bIsAllowTabChange: check for null before reading the value.
  /// </summary>
  public bool?          m_tsIsSidePanelOpened;
  public SiSAddDeviceInfoResponse          m_AddDeviceInfoResponse;
  public SiSDeviceConfigurationMCL         m_DeviceConfigurationMCL;
  public SiSDeviceConfigurationMCXL        m_DeviceConfigurationMCXL;
  public SiSViewOptionsItemInfo            m_ViewOptionsItemInfo;
  public SiSToolAidItemInfo                m_ToolAidItemInfo;
  public SiSToolAidAdminItemInfo           m_ToolAidAdminItemInfo;
  public SiSParameterGroupItemInfo         m_ParameterGroupItemInfo;
  public SiSThumbnailFilterInfo            m_ThumbnailFilterInfo;
  public SiSThumbnailModifyInfo            m_ThumbnailModifyInfo;
  public SiSThumbnailOptionsInfo           m_ThumbnailOptionsInfo;
  public SiSThumbnailSelectInfo            m_ThumbnailSelectInfo;
  public SiSAcqAddAreaInfo                 m_AcqAddAreaInfo;

  /// <summary>
  /// Material class and shade records, followed by three uint Ti base identifiers that are
  /// independent fields with no cross-check between them.
  /// </summary>
  public SiSMaterialClassInfo              m_MaterialClass;
  public SiSShadeGroupInfo                 m_ShadeGroup;
  public SiSShadeGuideInfo                 m_ShadeGuide;
  public SiSShadeColorInfo                 m_ShadeColor;
  public uint       m_uiTiBaseID;
  public uint       m_uiTiBaseCompanyID;
  public uint       m_uiTiBaseConnectionID;
  public SiSRecentFileInfo                 m_RecentFileInfo;
  public SiSToothSelectorItemResponseInfo  m_ToothSelectorItemResponseInfo;
  public SiSAcqAreaInfo                    m_AcqAreaInfo;
  public SiSAcqAreaCalculationInfo         m_AcqAreaCalculationInfo;
  public SiSDragDropFileInfo               m_DragDropFileInfo;
  public SiSStackOrderInfo                 m_StackOrderInfo;
  /// <summary>
  /// Unlike the single m_ records, these two fields are lists and start null, so a reader must
  /// handle null as well as an empty list.
  /// </summary>
  public List<SiSStackOrderInfo>           aStackOrderInfo;
  public List<SiSStackJobInfo>             aStackJobInfo;
  public SiSStackLegendInfo                m_StackLegendInfo;
  public SiSMillStackExportInfo            m_MillStackExportInfo;
  public SiSModelGenLegendInfo			     m_ModelGenLegendInfo;
  public SiSModelGenBasePlateInfo          m_ModelGenBasePlateInfo;
  public SiSDockIconPresenter              m_DockIconPresenter;
  public SiSFeaturePointInfo	             m_FeaturePointInfo;
  public SiSDentineBlockInfo	             m_DentineBlock;
  public SiSConfigPluginInfo               m_ConfigPluginInfo;
  public SiSScanbodyTypeInfo               m_ScanbodyTypeInfo;
  /// <summary>
  /// Scan and scan body identifiers are plain uints, so an unset field reads as zero.
  /// </summary>
  public uint                              m_uiTiScanID;
  public EProcessingMode                   m_eMaterialProcessing;
  public uint  m_uiScanBodyID;
  public SiSFilterOptionsItemInfo          m_FilterOptionItemInfo;
  public SiSOrthoExportInfo                m_OrthoExportInfo;
  public SiSCerecGuideTypeInfo             m_CerecGuideTypeInfo;
  public SiSStackAdditionalInfo            m_StackAdditionalInfo;
  public SiSStackBlockInfo                 m_StackBlockInfo;
  public SiSMultiblockAdapterItemInfo      m_MultiblockAdapterItemInfo;
  public SiBelreTectConnectionTypeInfo      m_ImplantConnectionTypeInfo;
  public SiSConfigDeviceServiceInfo        m_DeviceServiceInfo;
  public SiSCaseDetailsRestorationInfo     m_CaseDetailsRestorationInfo;
  public SiSExtendedCaseDetailsRestorationElementInfo     m_ExtendedCaseDetailsRestorationElementInfo;
  public SiSGUIControlInfo                 m_GUIControlInfo;
  public SiSSystemMenuItemInfo             m_SystemMenuItemInfo;
  public SiBelreTectInfo                    m_ImplantInfo;
  public SiSMultiUnitAbutmentInfo          m_MultiUnitAbutmentInfo;
  public SiSAdhesiveCapInfo                m_AdhesiveCapInfo;
  public SiSPickPointInfo                  m_PickPointInfo;  
  public SiSScanObjectInfo                 m_ScanObjectInfo;
  public SiSListInfo                       m_ListInfo;
  public SiSVolumeInfo                     m_VolumeInfo;
  public SiSCaseDetailsOptionInfo          m_CaseDetailsOptionInfo;
  public IxnoRexLabProfileInfo           m_PortalLabProfileInfo;
  public SiSConfigArchiveInfo              m_ConfigArchiveInfo;
  public SiSBlockShadeColorInfo            m_BlockShadeColorInfo;
  public SiSTreatmentStepInfo              m_TreatmentStepInfo;
}

} // namespace VelleVan.Consts
