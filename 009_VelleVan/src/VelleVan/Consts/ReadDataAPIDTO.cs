/*
 * Declares serializable data classes for dental case data: milling block stacks, restorations and
 * their elements, menus, parameter sets, side panels, scan objects, lists and GUI controls. The
 * classes hold only public fields and have no logic apart from one ToString override, so code
 * elsewhere sets and reads every value. Most derive from SiSListItemInfoBase, and several nest one
 * another. A restoration holds restoration elements, a list info collects scan objects, lab
 * profiles and material lists, and menu items, scan objects and extended elements hold children of
 * their own type. Many fields start at marker defaults such as "##ignore##", an Ignore, Unknown or
 * None enum member, or -1, while the nullable m_ts flags start at null.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Holds free-text case header fields, all kept as strings including the date. Next to them are
    /// option lists for manufacturer, material, processing, machine type and restoration type, plus
    /// three nullable switches that stay null until set, so an unset switch can be told apart from
    /// false.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSStackAdditionalInfo : SiSListItemInfoBase
    {
        // lists of elements for each type
        public List<SiSBlockCompanyInfo> m_ManufacturerList;
        public List<SiSMaterial> m_MaterialList;
        public List<SiSMaterialProcessing> m_MaterialProcessingList;
        public string m_sFileName;
        public string m_sIndex;
        public string m_sDentist;
        public string m_sPatient;
        public string m_sDate;
        public string m_sOrderNr;
        public string m_sTechnician;
        public List<SiSDeviceTypeItem> m_MachineTypeList;
        public List<SiSRestorationImportTypeItem> m_RestorationTypeList;
        /// <summary>
        /// Unlike the nullable switches below, this is a plain bool, so it has no unset state and
        /// reads false until assigned.
        /// </summary>
        public bool m_bUserInputValid= false;
        public bool? m_bMachineTypeSelectionActive;
        public bool? m_bRestorationTypeSelectionActive;
        public bool? m_bMaterialSelectionSequenceActive;

        public string m_sGUIDPreviewImage;
    }

    /// <summary>
    /// Describes one block in a stack. It holds the chosen values (color, block ID, batch number,
    /// QR code ID, blow factors) next to the candidate lists they are picked from, and has one
    /// error string each for block ID, batch number and blow factor.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSStackBlockInfo : SiSListItemInfoBase
    {
        public List<SiSBlockCompanyInfo> m_ManufacturerList;
        public List<SiSMaterial> m_MaterialList;
        public List<SiSBlockInfo> m_BlockList;
        public List<SiSMaterialProcessing> m_MaterialProcessingList;
        public List<SiSBlockShadeColorInfo> m_BlockColorList;
        public string m_sBlockColor;
        public EBlockColorDataMode m_eBlockColorDataMode;
        public string m_sBlockID;
        public string m_sBatchNumber;
        public string m_sQRCodeID;
        /// <summary>
        /// One scale value per axis, each stored separately. With no initializer they start at 0.0
        /// until assigned, while the barcode string below is kept as its own field.
        /// </summary>
        public float m_fBlowFactorX;
        public float m_fBlowFactorY;
        public float m_fBlowFactorZ;
        public string m_sBlowFactorBarcode;
        /// <summary>
        /// These m_ts flags are nullable and start at null, so a consumer can tell "not set" apart
        /// from false.
        /// </summary>
        public bool? m_tsNewElement;
        public bool? m_tsEditElement;
        public string m_sID;
        public string m_sStackPath;
        public string m_sPreviewGUID;
        public string m_sErrorBlockID;
        public string m_sErrorBatchNumber;
        public string m_sErrorBlowFactor;
        public string m_sMaterialClassColorHEXRGB;
        public string m_sDate;
        public bool? m_tsBlockIDActive;
        public bool? m_tsBatchNumberActive;
        public bool? m_tsBlowFactorActive;
        public bool? m_tsUserInputComplete;
        public bool? m_tsIsCurrentBlock;
        public bool? m_tsIsEditable;
        public bool? m_tsShowFitting;
        public EBlockAttributeFlags m_eFitting;
        /// <summary>
        /// The required height is a bare number with an explicit 0.0 default, and its unit lives in
        /// the separate string that follows.
        /// </summary>
        public float m_fRequiredHeight = 0.0f;
        public string m_sBlockHeightUnit;
        public bool m_bStartScanQRCode = false;
    }





    /// <summary>
    /// Wraps a single implant connection enum in a list item type.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiBelreTectConnectionTypeInfo : SiSListItemInfoBase
    {
        public EImplantConnection m_eImplantConnectionType;
    }








    /// <summary>
    /// Describes one restoration element. It holds its ID, tooth and jaw numbers, restoration type
    /// and design mode, and the base plate, Ti base and scan body parts chosen for it. Each chosen
    /// part has a matching m_aAvailable list of candidates.
    /// </summary>
    [Serializable]
    public class SiSCaseDetailsRestorationElementInfo : SiSListItemInfoBase
    {
        // Main information
        public string m_sRestorationElementID = "##ignore##";
        /// <summary>
        /// A new element has tooth 0 and jaw -1 until code assigns real values.
        /// </summary>
        public int m_nToothNumber = 0;
        public int m_nJawNumber = -1;

        // Restoration type
        public EInterfaceRestorationType m_eRestorationType = EInterfaceRestorationType.eIRT_RestorationUnknown;
        public EInterfaceRestorationDesignMode m_eDesignMode = EInterfaceRestorationDesignMode.eIRDM_Unknown;
        /// <summary>
        /// The combined value is stored apart from the type and the design mode above, and nothing
        /// in this class keeps the three in step.
        /// </summary>
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignCombination = SiERestorationTypeDesignModeCombination.eRTDM_Unknown;

        // Base Plate
        public SiSModelGenBasePlateInfo m_basePlate;

        // Ti Base
        public SiSTiBaseCompanyInfo m_tiBaseCompany;
        public SiSTiBaseInfo m_tiBase;

        // Scanbody
        public SiSScanbodyTypeInfo m_scanbodyType;
        /// <summary>
        /// The Ti scan company reuses the Ti base company type but is a separate field, so the two
        /// choices can differ.
        /// </summary>
        public SiSTiBaseCompanyInfo m_tiScanCompany;
        public SiSTiScanInfo m_tiScan;

        // GUI Model
        public bool? m_tsIsDeleteVisible;
        public bool? m_tsIsInEditMode;
        public bool? m_tsIsReducedView;
        public List<EInterfaceRestorationType> m_aAvailableRestorationTypes;
        public List<EInterfaceRestorationDesignMode> m_aAvailableDesignModes;
        public List<SiSModelGenBasePlateInfo> m_aAvailableBasePlates;
        public List<SiSTiBaseCompanyInfo> m_aAvailableTiBaseCompanies;
        public List<SiSTiBaseInfo> m_aAvailableTiBases;
        public List<SiSScanbodyTypeInfo> m_aAvailableScanbodyTypes;
        public List<SiSTiBaseCompanyInfo> m_aAvailableTiScanCompanies;
        public List<SiSTiScanInfo> m_aAvailableTiScans;
        public SiSBlockCompanyInfo m_materialCompany;
        public SiSMaterial m_material;

        public SiSDeviceInfo m_millDevice;

        public int m_nLastToothNumber;
        public SiEStackModeType m_eStackModeType;
        public string m_sMoldDescription;

    }

    /// <summary>
    /// Describes one restoration as a whole. It covers base and top-layer material, mill device,
    /// connector design mode, material class, stump and final shade, and status. It holds its
    /// elements in m_aRestorationElements, and for most choices it pairs the selected value with an
    /// m_aAvailable list and an m_tsIs…Visible flag.
    /// </summary>
    [Serializable]
    public class SiSCaseDetailsRestorationInfo : SiSListItemInfoBase
    {
        public string m_sRestorationID = "##ignore##";

        // Material
        public SiSBlockCompanyInfo m_materialCompany;
        public SiSMaterial m_material;
        /// <summary>
        /// The top-layer material company and material form a second pair beside the base pair
        /// above. The m_tsIsMultiLayer flag is kept separately.
        /// </summary>
        public SiSBlockCompanyInfo m_topLayerMaterialCompany;
        public SiSMaterial m_topLayerMaterial;

        public SiSDeviceInfo m_millDevice;

        // Crown connector
        public EInterfaceRestorationDesignMode m_connectorDesignMode = EInterfaceRestorationDesignMode.eIRDM_Unknown;

        // Shade color
        public SiSMaterialClassInfo m_materialClass;
        public SiSShadeGuideInfo m_stumpShadeGuide;
        public SiSShadeColorInfo m_stumpShadeColor;
        public SiSShadeGuideInfo m_finalShadeGuide;
        public SiSShadeColorInfo m_finalShadeColor;

        // Restoration state
        public SiEStatusIcon m_eRestorationState = SiEStatusIcon.eSI_Ignore;
        public string m_sStatusToolTip = "##ignore##";

        // GUI Model
        public bool? m_tsIsMultiLayer;
        public bool? m_tsIsBridge;
        public bool? m_tsIsGingiva;
        public bool? m_tsIsExpanded;
        public bool? m_tsIsReducedView;
        public bool? m_tsIsEditVisible;
        public bool? m_tsIsDeleteVisible;
        public bool? m_tsIsApplyVisible;
        public bool? m_tsIsCancelVisible;
        public bool? m_tsIsMultiLayerVisible;
        public bool? m_tsIsGingivaVisible;
        public bool? m_tsIsDeviceVisible;
        public bool? m_tsIsConnectorDesignModeVisible;
        public bool? m_tsIsMaterialVisible;
        public bool? m_tsIsMaterialCompanyVisible;
        public bool? m_tsIsMaterialClassVisible;
        public bool? m_tsIsStumpShadeVisible;
        public bool? m_tsIsFinalShadeVisible;
        public bool? m_tsIsInEditMode;
        public List<SiSBlockCompanyInfo> m_aAvailableMaterialCompanies;
        public List<SiSMaterial> m_aAvailableMaterials;
        public List<SiSBlockCompanyInfo> m_aAvailableTopLayerMaterialCompanies;
        public List<SiSMaterial> m_aAvailableTopLayerMaterials;
        public List<SiSDeviceInfo> m_aAvailableDevices;
        public List<EInterfaceRestorationDesignMode> m_aAvailableConnectorDesignModes;
        public List<SiSMaterialClassInfo> m_aAvailableMaterialClasses;
        public List<SiSShadeGuideInfo> m_aAvailableStumpShadeGuides;
        public List<SiSShadeColorInfo> m_aAvailableStumpShadeColors;
        public List<SiSShadeGuideInfo> m_aAvailableFinalShadeGuides;
        public List<SiSShadeColorInfo> m_aAvailableFinalShadeColors;
        /// <summary>
        /// The child elements list has no initializer and stays null until assigned, so readers
        /// must allow for both null and empty.
        /// </summary>
        public List<SiSCaseDetailsRestorationElementInfo> m_aRestorationElements;

        public SiEManipulationMode m_eManipulationMode = SiEManipulationMode.eMM_Ignore;
        public bool? m_tsIsDockbarIcon;
        public SiEDockIcon m_eDockIcon;
        public string m_sDisabledMessage = "##ignore##";

        // Restoration type
        public EInterfaceRestorationType m_eRestorationType;
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignCombination;
        public string m_sToothLine;
        public bool? m_tsIsFullDenture;
    }




    /// <summary>
    /// A separator entry that carries only an ID. It is referenced by
    /// SiSSystemMenuItemInfo.m_separatorItem.
    /// </summary>
    [Serializable]
    public class SiSSeparatorInfo : SiSListItemInfoBase
    {
        public string m_sId;
    }

    /// <summary>
    /// A system menu entry with a command plus config, plugin and separator payload fields.
    /// m_aSubMenuItems holds entries of the same type, so menus form a tree of any depth.
    /// </summary>
    [Serializable]
    public class SiSSystemMenuItemInfo : SiSListItemInfoBase
    {
        public SiESystemMenuWorkflowMessageCommand m_eSystemMenuWorkflowMessageCommand;
        public SiSConfigInfo m_configItem;
        public SiSConfigPluginInfo m_pluginItem;
        public SiSSeparatorInfo m_separatorItem;
        public List<SiSSystemMenuItemInfo> m_aSubMenuItems;
    }



    /// <summary>
    /// One parameter preset. It is identified by both an int ID and a UUID string, and carries
    /// nullable flags for factory, default, editable and renaming states.
    /// </summary>
    [Serializable]
    public class SiSParameterPresetsInfo : SiSListItemInfoBase
    {
        public int m_PresetID;
        public string m_UUID;
        public string m_sHeader;
        public string m_sDescription;
        public bool? m_bIsFactory;
        public bool? m_bIsDefault;
        public bool? m_bIsEditable;
        public bool? m_bNewEnabled;
        public bool? m_bIsUnderRenaming;
        public bool? m_bIsCreated;
    }

    /// <summary>
    /// One parameter set, with an int ID and a UUID, its parameters, and the presets that apply to
    /// it. Its flags are held as a list of strings rather than an enum.
    /// </summary>
    [Serializable]
    public class SiSParameterSetDTOInfo : SiSListItemInfoBase
    {
        public int m_ParameterSetID;
        public string m_UUID;
        public int m_ParamID;
        public int m_currIndex;
        public SiEParameterGroup m_eParameterGroupType;
        public bool? m_bUseForAll;
        public string m_ParamSetName;
        public List<string> m_ParamSetFlagsList;
        public List<SiSConfigParametersInfo> m_Parameters;
        public List<SiSParameterPresetsInfo> m_Presets;

        public bool? m_bIsUseForAllVisible;
        public SiEPresetHeaderIcon m_eHeaderIcon;
        public SiEPresetCommand m_ePresetCommand;
        public bool? m_bShowPresets;
        public bool? m_bIsSelectionModeEnabled;
        public SiEPresetState m_ePresetState;
        public bool? m_tsIsMasterEnabled;
    }

    /// <summary>
    /// One argument value plus a flag. The side panel options use lists of these for header and
    /// icon texts.
    /// </summary>
    [Serializable]
    public class SiSArgumentData
    {
        public string m_sValue = "##ignore##";
        public bool m_bIsResourceKey = false;
        /// <summary>
        /// Formats both fields. With value "abc" and the flag false, it returns "SiSArgumentData:
        /// abc, IsResourceKey=False".
        /// </summary>
        public override string ToString()
        {
            return($"SiSArgumentData: {m_sValue}, IsResourceKey={m_bIsResourceKey}");
        }
    }



    /// <summary>
    /// Side panel settings. They hold a default and a forced docking state, each with its own X/Y
    /// floating position, all starting at an Ignore state or -1. They also hold nullable capability
    /// flags and a sort index that starts at -1.
    /// </summary>
    [Serializable]
    public class SiSSidePanelOptions
    {
        public SiESidePanelDockingState m_eDefaultDockingState = SiESidePanelDockingState.eSPDS_Ignore;
        public SiESidePanelDockingState m_eForcedDockingState = SiESidePanelDockingState.eSPDS_Ignore;
        public int m_iDefaultFloatingPositionX = -1;
        public int m_iDefaultFloatingPositionY = -1;
        public int m_iForcedFloatingPositionX = -1;
        public int m_iForcedFloatingPositionY = -1;

        public bool? m_tsCanBeClosed;
        public bool? m_tsCanBeCompactView;
        public bool? m_tsCanBeDocked;
        public bool? m_tsCanBeMoved;
        public bool? m_tsCanBeMovedOutsideMainWindow;

        /// <summary>
        /// Both are plain bools starting false, and nothing here stops both from being set to true
        /// at once.
        /// </summary>
        public bool m_bForceOpen = false;
        public bool m_bForceClose = false;

        public int m_iSortIndex = -1;

        /// <summary>
        /// The header key starts at the marker string, and its arguments are kept in a separate
        /// list from the plain header arguments below.
        /// </summary>
        public string m_sHeaderResourceKey = "##ignore##";
        public List<SiSArgumentData> m_aHeaderResourceKeyArguments;

        public List<SiSArgumentData> m_aHeaderArguments; // This is for members that cannot be localized because when you use localization in the header, the sidepanel will never be accessed by name

        public string m_sIconResourceKey = "##ignore##";
        public List<SiSArgumentData> m_aIconResourceKeyArguments;

        public bool? m_tsSendSidePanelToggleUpdate;
    }



    /// <summary>
    /// An ID and name pair for one implant entry.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiBelreTectInfo : SiSListItemInfoBase
    {
        public uint m_uiImplantID;
        public string m_belreTectName;
    }

    /// <summary>
    /// An ID and name pair for one multi-unit abutment.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSMultiUnitAbutmentInfo : SiSListItemInfoBase
    {
        public uint m_uiMultiUnitAbutmentID;
        public string m_sMultiUnitAbutmentName;
    }

    /// <summary>
    /// An ID and name pair for one adhesive cap.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSAdhesiveCapInfo : SiSListItemInfoBase
    {
        public uint m_uiAdhesiveCapID;
        public string m_sAdhesiveCapName;
    }

    /// <summary>
    /// A pick point with manufacturer, tooth and restoration colors as strings, a label, and a
    /// position as double X and Y.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSPickPointInfo : SiSListItemInfoBase
    {
        public uint m_uiID;
        public string m_sManufacturer;
        public string m_sToothColor;
        public string m_sRestorationColor;
        public string m_sRestorationLabel;
        public double m_dPositionX;
        public double m_dPositionY;
    }



    /// <summary>
    /// One scan object, described by several enums that each start at an Unknown or None member. It
    /// has a display name, a status icon and tooltip, and child objects of the same type in
    /// m_aSubObjects. Its drag-and-drop data is held as two target lists, each paired with its own
    /// request enum.
    /// </summary>
    [Serializable]
    public class SiSScanObjectInfo : SiSListItemInfoBase
    {
        public string m_sId = "##ignore##";
        public SiEScanObjectControlTarget m_eControlTarget = SiEScanObjectControlTarget.eSOCT_Unknown;
        public SiEMainObjectType m_eMainObjectType = SiEMainObjectType.eMOT_Unknown;
        public SiESubObjectType m_eSubObjectType = SiESubObjectType.eSOT_Unknown;
        public SiEScanObjectMethod m_eScanObjectMethod = SiEScanObjectMethod.eSOM_Unknown;
        public SiEScanObjectScanMode m_eScanObjectScanMode = SiEScanObjectScanMode.eSOSM_Unknown;
        public string m_sPreviewGUID = "##ignore##";
        public string m_sDisplayName = "##ignore##";
        public SiEScanObjectAddonIcon m_eStatusIcon = SiEScanObjectAddonIcon.eSOAI_Unknown;
        public string m_sStatusIconToolTip = "##ignore##";
        public bool? m_tsIsMandatory;
        /// <summary>
        /// Starts at 0 and is a raw uint rather than one of the enums used by the other fields.
        /// </summary>
        public uint m_uiContextOperations = 0;
        public SiEScanObjectDragAndDropOperation m_eDragAndDropOperation = SiEScanObjectDragAndDropOperation.eSODDO_None;
        public List<SiSScanObjectInfo> m_aSubObjects;
        public string m_sDragAndDropSourceId = "##ignore##";
        public bool? m_tsCanDrag;
        public List<string> m_aDragAndDropTargets;
        public SiEScanObjectDropTargetsRequest m_eDragAndDropListRequest = SiEScanObjectDropTargetsRequest.eSODTR_None;
        public List<string> m_aDragAndDropSwapTargets;
        public SiEScanObjectDropTargetsRequest m_eDragAndDropSwapListRequest = SiEScanObjectDropTargetsRequest.eSODTR_None;
        public SiEScanBodyObjectType m_eScanBodyType = SiEScanBodyObjectType.eSBOT_Unknown;
        public SiECaptureMode m_eObjectCaptureMode = SiECaptureMode.eSOAM_Unknown;
        public SiEObjectDieType m_eObjectDieType = SiEObjectDieType.eODT_Unknown;
    }








    /// <summary>
    /// A lab profile that carries only a name. SiSListInfo gathers these in m_aPortalLabProfiles.
    /// </summary>
    [Serializable]
    public class IxnoRexLabProfileInfo : SiSListItemInfoBase
    {
        public string m_Name;
    }




    /// <summary>
    /// A container for many typed item lists (tool aids, side panels, Ti parts, blocks, devices,
    /// materials, scan objects and more) plus list-level GUI settings. Every list starts null, and
    /// the type, ID and title start at Ignore or marker defaults.
    /// </summary>
    [Serializable]
    public class SiSListInfo : SiSListItemInfoBase
    {
        // Data model
        public List<SiSToolAidItemInfo> m_aToolAidItems;
        public List<SiSToolAidAdminItemInfo> m_aToolAidAdminItems;
        public List<SiSSidePanelItemInfo> m_aSidePanelItems;
        public List<SiSScanbodyTypeInfo> m_aScanbodyTypes;
        public List<SiSTiBaseCompanyInfo> m_aTiBaseCompanies;
        public List<SiSTiBaseInfo> m_aTiBases;
        public List<SiSTiScanInfo> m_aTiScans;
        public List<SiSBlockInfo> m_aBlocks;
        public List<SiSDeviceInfo> m_aDevices;
        public List<SiSMillStackExportInfo> m_aMillStackExport;
        public List<SiSMaterial> m_aMaterials;
        public List<SiSBlockCompanyInfo> m_aMaterialCompanies;

        // GUI Model
        public SiEListType m_eType = SiEListType.eLT_Ignore;
        public string m_sId = "##ignore##";
        public string m_sTitle = "##ignore##";
        /// <summary>
        /// Unlike m_sId and m_sTitle, the header has no initializer, so it starts null instead of
        /// the marker string.
        /// </summary>
        public string m_sHeader;

        /// <summary>
        /// Typed as the base SiSItemInfoBase, so any item type can stand in as the add button.
        /// </summary>
        public SiSItemInfoBase m_addButton;

        public List<SiSMaterialClassInfo> m_aMaterialClasses;
        public List<IxnoRexLabProfileInfo> m_aPortalLabProfiles;

        public List<SiSScanObjectInfo> m_aScanObjects;

        public List<SiSBlockShadeColorInfo> m_aBlockShadeColor;


        public bool? m_tsIsIndented;
        public bool? m_tsIsSeparatorHidden;
        public bool? m_tsIsSeparatedFromTopGroup;
        public bool? m_tsIsSeparatedFromBottomGroup;

    }



    /// <summary>
    /// An ortho export item defined by its function, its group and a favorite flag.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSOrthoExportInfo : SiSListItemInfoBase
    {
        public SiEOrthoExportItemFunction m_eItemFunction;
        public SiEOrthoExportItemGroup m_eItemGroup;
        public bool? m_tsIsFavorite;
    }


    /// <summary>
    /// A tree node for the extended restoration view, with children in m_aRestorationItems. Unlike
    /// most classes here, its nullable flags are initialized to false rather than left null.
    /// </summary>
    [Serializable]
    public class SiSExtendedCaseDetailsRestorationElementInfo : SiSListItemInfoBase
    {
        // GUI Model
        public bool? m_tsIsIncomplete = false;
        public bool? m_tsIsMultiLayer = false;
        public bool? m_tsHasGingiva = false;
        public bool? m_tsIsWarningActive = false;
        public bool? m_tsIsExpanded = false;
        /// <summary>
        /// This flag is the one nullable flag in this class with no initializer, so it starts null
        /// rather than false.
        /// </summary>
        public bool? m_tsIsConnectedToPreviousItem;

        public SiERestorationTypeDesignModeCombination m_eRestorationType = SiERestorationTypeDesignModeCombination.eRTDM_Unknown;
        public SiERestorationLayer m_eRestorationLayer = SiERestorationLayer.eRL_Ignore;
        public string m_sWarningReasonKey = "##ignore##";
        public string m_sRestorationID = "##ignore##";
        public int m_iToothNumber = 0;

        // Children
        public List<SiSExtendedCaseDetailsRestorationElementInfo> m_aRestorationItems;

        //Select all flag
        public bool m_bIsSelectAll = false;

        //Placeholder
        public bool? m_tsIsPlaceholder = false;

        //Denture
        public bool? m_tsIsExpandable = false;
        /// <summary>
        /// The denture range start and end teeth both default to 0, and this class does not check
        /// that start comes before end.
        /// </summary>
        public int m_iDentureStartTooth = 0;
        public int m_iDentureEndTooth = 0;

        public SiEElementJaw m_eJaw = SiEElementJaw.eEJ_Unknown;
    }






    /// <summary>
    /// Describes one GUI control: type, ID, selected option, header, description and its list of
    /// options. The two IDs start at -1 and the type at eGCT_Unknown.
    /// </summary>
    [Serializable]
    public class SiSGUIControlInfo : SiSListItemInfoBase
    {
        public bool m_bIsMandatory = false;
        public SiEGUIControlType m_eControlType = SiEGUIControlType.eGCT_Unknown;

        public int m_iControlID = -1;

        public int m_iSelectedControlOptionID = -1;

        public bool? m_tsIsIndented;

        public string m_sDescription = "##ignore##";
        public string m_sHeader = "##ignore##";

        /// <summary>
        /// A plain bool starting false, kept apart from the options list it refers to.
        /// </summary>
        public bool m_bResetOptionsList = false;

        public bool? m_isCompactViewItem;

        public bool? m_tsIsSeparatorHidden;

        /// <summary>
        /// The Ignore member is given through this attribute rather than a field initializer, so
        /// the field itself starts at the enum's zero value.
        /// </summary>
        [SiCIgnoreValue(SiEGUIControlGroupStackDirection.eCGSD_Ignore)]
        public SiEGUIControlGroupStackDirection m_eGroupStackDirection;

        public List<SiSGUIControlOptionInfo> m_aControlOptionsList;
    }



    /// <summary>
    /// Metadata for a volume data set. Every descriptive value, including birthdate, scan date,
    /// resolution and pixel size, is stored as a string, together with an import action enum.
    /// </summary>
    [Serializable]
    public class SiSVolumeInfo : SiSListItemInfoBase
    {
        public uint m_uiID;
        public string m_sPatientName;
        public string m_sBirthdate;
        public string m_sScanDate;
        public string m_sProducer;
        public string m_sDescription;
        public string m_sResolution;
        public string m_sPixelSize;
        public string m_sDataSetPath;
        public SiEVolumeImportAction m_eVolumeImportAction;
    }




















    /// <summary>
    /// A case details option tied to a tool aid function, with a disabled message and nullable
    /// sub-content flags.
    /// </summary>
    [Serializable]
    public class SiSCaseDetailsOptionInfo : SiSListItemInfoBase
    {
        public SiEToolAidFunction m_eToolAidFunction;
        public string m_sDisabledMessage;
        public bool? m_tsHasSubContent;
        public bool? m_tsIsSubContentChecked;
    }




    /// <summary>
    /// A main scene hint identified by a hint ID and a hint type.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSMainSceneHintInfo : SiSListItemInfoBase
    {
        public SiEHintId m_eHintId;
        public SiEHintType m_eHintType;
    }



    /// <summary>
    /// Archive settings with one path and three int rules. Each rule has its own plain bool that
    /// switches it on, plus a nullable flag for moving milled items.
    /// </summary>
    [Serializable]
    [SiCGenerateViewModel]
    public class SiSConfigArchiveInfo : SiSListItemInfoBase
    {
        public string m_sArchivePath;
        public int m_iDeleteBlankRule;
        public int m_iDeleteItemRule;
        public int m_iMoveToArchiveRule;
        public bool m_bIsDeleteBlanksActive;
        public bool m_bIsDeleteItemsActive;
        public bool m_bIsMoveToArchiveActive;
        public bool? m_tsMoveMilledToArchive;
    }








    /// <summary>
    /// One treatment step with its type and number. The lower and upper jaw entries are typed as
    /// the base SiSItemInfoBase, so either can hold any item type.
    /// </summary>
    [Serializable]
    public class SiSTreatmentStepInfo : SiSListItemInfoBase
    {
        public SiETreatmentStepType m_eTreatmentStepType;
        public int m_iStepNumber;
        public SiSItemInfoBase m_lowerJaw;
        public SiSItemInfoBase m_upperJaw;
        public SiEAddonIconType m_eAddon;
        public string m_sToolTip;
    }


}
