/*
 * Declares serializable data carriers for list entries: restoration elements and their layers,
 * blanks, blocks, thumbnails and acquisition areas, generic machines, cameras, and configuration
 * options and parameters. All but SiSThumbnailResponseInfo derive from SiSListItemInfoBase. The
 * types hold only public fields; the only behavior is three constructors in two types that preset
 * fields. Several types nest others through fields or lists, such as layers inside a restoration
 * element, a thumbnail inside an acquisition area, and machines and their properties inside the
 * generic machines configuration. Reference and list fields have no initializers and start as
 * null, and nullable bool fields start as null rather than false, so readers must treat null as a
 * separate state.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace VelleVan.Consts
{
    /// <summary>
    /// One entry in SiSRestorationElementSelectorInfo.m_layers, with its own type, design mode,
    /// material strings and current layer index under the same field names the element itself uses.
    /// </summary>
    [Serializable]
    public class SiSLayerInfo : SiSListItemInfoBase
    {
        /// <summary>
        /// The SiCIgnoreValue argument pairs this field with one specific value of its own type,
        /// here the unknown member; the same pairing recurs on many enum and numeric fields below.
        /// </summary>
        [SiCIgnoreValue(EInterfaceRestorationType.eIRT_RestorationUnknown)]
        public EInterfaceRestorationType m_eType;
        [SiCIgnoreValue(EInterfaceRestorationDesignMode.eIRDM_Unknown)]
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public String m_sMaterialCompany;
        public String m_sMaterialName;
        public String m_sMaterialType;
        public int m_iCurrentLayer;
    }

    /// <summary>
    /// Position and state of one item on a multiblock adapter; neither field carries
    /// SiCIgnoreValue, so both start at their enum's zero value.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSMultiblockAdapterItemInfo : SiSListItemInfoBase
    {
        public SiEMultiBlockAdapterPosition m_eItemPos;
        public SiEMultiBlockAdapterItemState m_eItemState;
    }

    /// <summary>
    /// Pairs a blank type with a tooth number; eBlankType lacks the m_ prefix that the neighboring
    /// types use, so match names exactly when reading it.
    /// </summary>
    [Serializable]
    public class SiSBlankTypeInfo : SiSListItemInfoBase
    {
        public EBlankType eBlankType;
        public int m_nToothNumber;
    }

    /// <summary>
    /// The widest item here: one restoration element with bridge, tooth, dock bar, bur, layer,
    /// material, milling device, blank, tooltip, selection, drill parameter and jaw fields. Most
    /// enum and numeric fields carry SiCIgnoreValue, while the strings and nullable flags simply
    /// start as null.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSRestorationElementSelectorInfo : SiSListItemInfoBase
    {
        public string m_sRestorationElementID;
        public string m_sBridgeID;
        public string m_sDescription;

        /// <summary>
        /// Both tooth numbers are paired with SiCIgnoreValue(0), the same value an int field holds
        /// when it is never assigned, so an unset tooth and an explicit 0 look identical.
        /// </summary>
        [SiCIgnoreValue(0)]
        public int m_nToothNumber;
        [SiCIgnoreValue(0)]
        public int m_nLastBridgeToothNumber;
        [SiCIgnoreValue(SiEExtendedDockBarTransformation.eEDBT_Ignore)]
        public SiEExtendedDockBarTransformation m_eExtendedDockBarTransformation;
        [SiCIgnoreValue(SiEDockBarElementStatus.eDBES_Ignore)]
        public SiEDockBarElementStatus m_eElementStatus;
        [SiCIgnoreValue(SiEToothBurStatus.eTBS_Ignore)]
        public SiEToothBurStatus m_eToothBurStatus;
        [SiCIgnoreValue(SiERestorationElementLayer.eREL_Ignore)]
        public SiERestorationElementLayer m_eElementLayer;
        [SiCIgnoreValue(EInterfaceRestorationType.eIRT_RestorationUnknown)]
        public EInterfaceRestorationType m_eType;
        [SiCIgnoreValue(EInterfaceRestorationDesignMode.eIRDM_Unknown)]
        public EInterfaceRestorationDesignMode m_eDesignMode;
        [SiCIgnoreValue(SiERestorationTypeDesignModeCombination.eRTDM_Unknown)]
        public SiERestorationTypeDesignModeCombination m_eRestorationTypeDesignModeCombination;

        /// <summary>
        /// The milling device serial number is unsigned and likewise paired with 0; the device is
        /// also named by the separate m_sMillingDeviceName string.
        /// </summary>
        [SiCIgnoreValue(0)]
        public uint m_uiMillingDeviceSerialNumber;

        /// <summary>
        /// Each nullable flag has three states, null, true and false; reading .Value while it is
        /// null throws InvalidOperationException, so use HasValue or GetValueOrDefault.
        /// </summary>
        public System.Nullable<bool> m_isBridgeSelected;
        public System.Nullable<bool> m_isLocked;
        public System.Nullable<bool> m_isDenied;
        public String m_sMaterialCompany;
        public String m_sMaterialName;
        public String m_sMaterialType;
        public String m_sToothLine;
        public String m_sMoldDescription;
        [SiCIgnoreValue(SiERestorationMode.eRM_Ignore)]
        public SiERestorationMode m_eRestorationMode;
        public System.Nullable<bool> m_isMultilayer;
        public String m_sBlankID;
        /// <summary>
        /// m_iCurrentLayer has no SiCIgnoreValue, and m_layers has no initializer, so a new
        /// instance has layer index 0 and a null layer list; check m_layers for null before
        /// iterating.
        /// </summary>
        public int m_iCurrentLayer;
        public List<SiSLayerInfo> m_layers;
        public String m_sMillingDeviceName;
        /// <summary>
        /// Same enum type as SiSMultiblockAdapterItemInfo.m_eItemPos, with no SiCIgnoreValue here
        /// either.
        /// </summary>
        public SiEMultiBlockAdapterPosition m_eItemPos;
        [SiCIgnoreValue(EBlankType.eBLT_BlankUnknown)]
        public EBlankType m_eBlankType;
        [SiCIgnoreValue(SiETooltipDetails.eTTD_Ignore)]
        public SiETooltipDetails m_eTooltipDetails;
        [SiCIgnoreValue(SiESelectionLevel.eSL_Ignore)]
        public SiESelectionLevel m_eSelectionLevel;

        /// <summary>
        /// The drill parameter name, bushing height, bushing diameter and hole thickness are all
        /// strings, so any numeric parsing, and its failure on empty or null text, happens where
        /// they are read.
        /// </summary>
        public string m_sDrillParameterName;
        public string m_sDrillParameterBushingHeight;
        public string m_sDrillParameterBushingDiameter;
        public string m_sDrillParameterBushingHoleThickness;
        [SiCIgnoreValue(SiEJawInfo.eJI_Ignore)]
        public SiEJawInfo m_eJawInfo;
    }

    /// <summary>
    /// Generic counterpart of the restoration element selector: it is identified by m_sID, shown
    /// through m_sLabel and m_sResourceID, and keeps the bridge, lock and layer fields but types
    /// them with the generic status and layer enums.
    /// </summary>
    [Serializable]
    public class CySGenericSelectorInfo : SiSListItemInfoBase
    {
        public string m_sID;
        public string m_sBridgeID;
        public string m_sLabel;
        public string m_sResourceID;

        [SiCIgnoreValue(SiEDockBarElementStatus.eDBES_Ignore)]
        public SiEDockBarGenericElementStatus m_eElementStatus;
        [SiCIgnoreValue(SiERestorationElementLayer.eREL_Ignore)]
        public SiEGenericElementLayer m_eElementLayer;
        public System.Nullable<bool> m_isBridgeSelected;
        public System.Nullable<bool> m_isLocked;
        public System.Nullable<bool> m_isLabelEnabled;
        [SiCIgnoreValue(SiERestorationMode.eRM_Ignore)]
        public System.Nullable<bool> m_isMultilayer;
    }

    /// <summary>
    /// One thumbnail keyed by m_sGUID, with its number, date and time held as strings;
    /// m_bNewThumbnailAvailable is a plain bool that starts false, unlike the two nullable flags.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSThumbnailInfo : SiSListItemInfoBase
    {
        public String m_sGUID;
        public String m_sThumbnailNumber;
        public String m_sThumbnailDate;
        public String m_sThumbnailTime;
        public ECAIAreaType m_eAcqArea;
        public ECAIThumbnailArea m_eThumbnailArea;
        public ECAIThumbnailStatus m_eThumbnailStatus;
        public ECAIThumbnailType m_eThumbnailType;
        public System.Nullable<bool> m_isReference;
        public System.Nullable<bool> m_isDragDropEnabled;
        public bool m_bNewThumbnailAvailable;
    }

    /// <summary>
    /// Carries a thumbnail GUID with a selection type and a destination area; it does not derive
    /// from SiSListItemInfoBase and has no SiCGenerateViewModel mark.
    /// </summary>
    [Serializable]
    public class SiSThumbnailResponseInfo
    {
        public string m_sGUID;
        public SiEThumbnailSelectionType m_eSelectionType;
        public ECAIAreaType m_eDestinationArea;
    }

    /// <summary>
    /// One acquisition area. m_thumbnail embeds a SiSThumbnailInfo and is null until assigned, and
    /// the source and destination area fields share the ECAIAreaType enum.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSAcqAreaInfo : SiSListItemInfoBase
    {
        public ECAIAreaType m_eAreaType;
        public SiSThumbnailInfo m_thumbnail;
        public System.Nullable<bool> m_isObligatory;
        public SiEAreaSelectionType m_eSelectionType;
        public ECAIAreaType m_eDestinationAreaType;
        public System.Nullable<bool> m_isThumbnailBarActive;
        public System.Nullable<bool> m_isLocked;
        public System.Nullable<bool> m_isImmutable;
        public System.Nullable<bool> m_hasUnmergedClusters;
        public System.Nullable<bool> m_isDragableCopyMove;
        public System.Nullable<bool> m_isDragableDelete;
    }

    /// <summary>
    /// Links an area type and a GUID to an int progress value; no range is enforced here, so the
    /// producer and consumer must agree on its scale.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSAcqAreaCalculationInfo : SiSListItemInfoBase
    {
        public ECAIAreaType m_eAreaType;
        public string m_sGUID;
        public int m_iCalculationProgress;
    }

    /// <summary>
    /// A live view option with slider range, a nullable active flag and display text.
    /// </summary>
    [Serializable]
    public class SiSAcqLiveViewOptionInfo : SiSListItemInfoBase
    {
        public SiEAcqLiveViewOption m_eOption;
        public SiSRangeInfo m_SliderInfo;
        public System.Nullable<bool> m_SliderActive;
        public String m_sText;
    }

    /// <summary>
    /// A block color, identified by unsigned color and color group IDs, with its display name.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSBlockColorInfo : SiSListItemInfoBase
    {
        public uint m_uiBlockColorID;
        public uint m_uiBlockColorGroupID;
        public String m_sBlockColorName;
    }

    /// <summary>
    /// A block company, with name, unsigned ID, image ID and nullable checkbox visibility and
    /// checked flags.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSBlockCompanyInfo : SiSListItemInfoBase
    {
        public String m_Name;
        public uint m_uiID;
        public String m_ImageID;
        public System.Nullable<bool> m_tsShowCheckbox;
        public System.Nullable<bool> m_tsIsChecked;
    }

    /// <summary>
    /// One block entry. nID and nAttrs are plain ints, eStatusIcon carries SiCIgnoreValue, and the
    /// checkbox, round, compact view and image flags are nullable.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSBlockInfo : SiSListItemInfoBase
    {
        public int nID;
        public String sName;
        public String sBlockCompanyName;
        public String sBlockMaterialName;
        public int nAttrs;
        public System.Nullable<bool> m_tsShowCheckbox;
        public System.Nullable<bool> m_tsIsChecked;
        public String sImageID;
        public System.Nullable<bool> m_isRonde;
        [SiCIgnoreValue(SiEBlockStatusIcon.eBSI_Ignore)]
        public SiEBlockStatusIcon eStatusIcon;
        public System.Nullable<bool> m_isCompactViewItem;

        /// <summary>
        /// DefaultValue(true) is only metadata read by serializers and designers; it does not
        /// assign the field, which still starts as null.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public System.Nullable<bool> m_tsIsBlockImageVisible;
    }

    /// <summary>
    /// A bridge element, identified by restoration element ID and tooth number, with its
    /// restoration type and design mode; no field carries SiCIgnoreValue.
    /// </summary>
    [Serializable]
    public class SiSBridgeElementInfo : SiSListItemInfoBase
    {
        public EInterfaceRestorationType m_eRestorationType;
        public EInterfaceRestorationDesignMode m_eDesignMode;
        public string m_sRestorationElementID;
        public int m_nToothNumber;
    }



    /// <summary>
    /// One machine with an int ID, header and description; the editable and renaming flags are
    /// nullable.
    /// </summary>
    [Serializable]
    public class SiSMachineInfo : SiSListItemInfoBase
    {
        public int m_MachineID;
        public String m_sHeader;
        public String m_sDescription;
        public System.Nullable<bool> m_bIsEditable;
        public System.Nullable<bool> m_bIsUnderRenaming;
    }

    [Serializable]
    public class SiSMachinePropertyListItemInfo : SiSListItemInfoBase
    {
        public int m_MachinePropertyListItemID;
        public String m_sHeader;
        public String m_sDescription;
    }

    /// <summary>
    /// One machine property with a range, input text, dialog filter, control and dialog types, and
    /// an optional list of choice entries.
    /// </summary>
    [Serializable]
    public class SiSMachinePropertyInfo : SiSListItemInfoBase
    {
        public int m_MachinePropertyID;
        public string m_sHeader;
        public string m_sDescription;
        public SiSRangeInfo m_rangeInfo;
        public string m_sInputText;
        public string m_sDialogFilter;

        public SiEMachineControlType m_eControlType;
        public SiEMachinePropertyDialogType m_eDialogType;

        /// <summary>
        /// m_ListItems holds SiSMachinePropertyListItemInfo entries, each with its own ID;
        /// m_ListItemID is a separate int starting at 0, and nothing in this type ties it to one of
        /// those entries.
        /// </summary>
        public List<SiSMachinePropertyListItemInfo> m_ListItems;
        public int m_ListItemID;
    }

    /// <summary>
    /// Root of a nested structure: m_Machines lists machines and m_MachineProperties lists
    /// properties, each of which can list its own entries. Machine and property commands share the
    /// SiEGenericMachinesCommand type, with m_CommandID beside them.
    /// </summary>
    [Serializable]
    public class SiSConfigGenericMachinesInfo : SiSListItemInfoBase
    {
        public String m_sDescription;
        public List<SiSMachineInfo> m_Machines;
        public List<SiSMachinePropertyInfo> m_MachineProperties;
        public SiEGenericMachinesCommand m_eMachineCommand;
        public SiEGenericMachinesCommand m_eMachinePropertyCommand;
        public int m_CommandID;
    }

    [Serializable]
    public class SiSAxisGenericMachineInfo : SiSListItemInfoBase
    {
        public String m_sAxisName;
        public int m_nAxisNumber;
    }

    /// <summary>
    /// A configurable generic machine: name and serial number, selection enums, several custom file
    /// and folder paths, an axis list, three range sliders, a config file status and an action.
    /// </summary>
    [Serializable, SiCGenerateViewModel]
    public class SiSGenericMachineInfo : SiSListItemInfoBase
    {
        public String m_sName;
        public int m_iSerialNumber;
        public SiEConfigurationModeSelection m_eConfigurationModeSelection;
        public SiEManualOptionSelection m_eManualOptionSelection;
        public SiEInstrumentShapeSelection m_eInstrumentShapeSelection;
        public String m_sCustomFilePath;
        public String m_sCustomExportFolderPath;
        public String m_sCustomImageFilePath;
        public String m_sCustomFolderSaveAs;
        public List<SiSAxisGenericMachineInfo> m_AxisList;
        public SiEConfigFileStatus m_eConfigFileStatus;
        public bool m_bIsDeliveredFile;
        public bool m_bIsEditDevice;
        public SiSRangeInfo m_InstrumentDiameterSlider;
        public SiSRangeInfo m_AxisASlider;
        public SiSRangeInfo m_AxisBSlider;
        public SiEGenericMachineAction m_eGenericMachineAction;
        public string m_sImageGUID;

    }

    /// <summary>
    /// Blue camera settings: an acquisition mode held as a range, plus nullable delete and register
    /// flags.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigBlueCamInfo : SiSListItemInfoBase
    {
        public String m_sDescription;
        public SiSRangeInfo m_AcquisitionMode;

        public System.Nullable<bool> m_deleteAutomatically;
        public System.Nullable<bool> m_registerWithAll;
    }

    /// <summary>
    /// Has the same field names and types as SiSConfigQCCCamInfo but is declared separately, so a
    /// field added to one is absent from the other. Sound and shade guide choices are key-value
    /// lists, each paired with a selected int ID.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigCCTCamInfo : SiSListItemInfoBase
    {
        public String m_sDescription;

        public bool m_bPlaySound;
        public SiSRangeInfo m_VolumeLevel;
        public int m_iPlaySoundId;
        public int m_iSelectedSoundId;
        public List<SiSKeyValuePair> m_SoundList;

        public int m_iSelectedShadeGuideId;
        public List<SiSKeyValuePair> m_ShadeGuideList;
        public bool m_bShadeDetectionEnabled;

        public bool m_bCalibrationNotificationEnabled;
        public String m_sNextCalibrationDate;

        public System.Nullable<bool> m_tsShadeDetectionAvailable;

        public String m_sNewCustomSoundPath;
        public String m_sCustomSoundText;
        public String m_sCustomSoundFilename;
        public String m_sCustomSoundDirectory;
        public System.Nullable<bool> m_tsNewCustomSoundSpecified;

        public System.Nullable<bool> m_tsIsCameraAutoStartAvailable;
        public System.Nullable<bool> m_tsIsCameraAutoStartEnabled;
    }

    /// <summary>
    /// Field-for-field twin of SiSConfigCCTCamInfo; keep both in step when changing either.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigQCCCamInfo : SiSListItemInfoBase
    {
        public String m_sDescription;

        public bool m_bPlaySound;
        public SiSRangeInfo m_VolumeLevel;
        public int m_iPlaySoundId;
        public int m_iSelectedSoundId;
        public List<SiSKeyValuePair> m_SoundList;

        public int m_iSelectedShadeGuideId;
        public List<SiSKeyValuePair> m_ShadeGuideList;
        public bool m_bShadeDetectionEnabled;

        public bool m_bCalibrationNotificationEnabled;
        public String m_sNextCalibrationDate;

        public System.Nullable<bool> m_tsShadeDetectionAvailable;

        public String m_sNewCustomSoundPath;
        public String m_sCustomSoundText;
        public String m_sCustomSoundFilename;
        public String m_sCustomSoundDirectory;
        public System.Nullable<bool> m_tsNewCustomSoundSpecified;

        public System.Nullable<bool> m_tsIsCameraAutoStartAvailable;
        public System.Nullable<bool> m_tsIsCameraAutoStartEnabled;
    }

    /// <summary>
    /// Holds the chosen COM port and baud rate next to the lists of available ports and rates;
    /// nothing here checks that the chosen values appear in those lists.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigInEosBlueInfo : SiSListItemInfoBase
    {
        public String m_sDescription;

        public SiSRangeInfo m_AcquisitionMode;
        public String m_sCOMPort;
        public UInt32 m_uBaudrate;
        public List<String> m_aCOMPortList;
        public List<UInt32> m_aBaudrateList;
    }

    /// <summary>
    /// Acquisition mode as a range, plus a nullable complete-reconstruction flag.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigInEos2Info : SiSListItemInfoBase
    {
        public SiSRangeInfo m_AcquisitionMode;

        public System.Nullable<bool> m_completeReconstruction;
    }

    [Serializable][SiCGenerateViewModel]
    public class SiSConfigInEos2MInfo : SiSListItemInfoBase
    {
        public SiSRangeInfo m_AcquisitionMode;
    }

    [Serializable][SiCGenerateViewModel]
    public class SiSConfigInfo : SiSListItemInfoBase
    {
        public SiEConfig m_eConfig;
    }

    [Serializable]
    public class SiSConfigServerInfo : SiSListItemInfoBase
    {
        public String m_sServerName;
    }

    /// <summary>
    /// A GUI control option described by text and an int ID.
    /// </summary>
    [Serializable]
    public class SiSGUIControlOptionInfo : SiSListItemInfoBase
    {
        public String m_sDescription;
        public int m_iOptionID;

        /// <summary>
        /// Presets m_iOptionID to -1 and the description to the marker text "##ignore##" instead of
        /// leaving 0 and null, so an instance from this constructor differs from one with runtime
        /// default values.
        /// </summary>
        public SiSGUIControlOptionInfo()
        {
            m_iOptionID = -1;
            m_sDescription = "##ignore##";
        }
    }

    /// <summary>
    /// A configuration option, keyed by m_eOption, that carries generic bool, string and unsigned
    /// int slots plus database, path and server list fields.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigOptionInfo : SiSListItemInfoBase
    {
        public SiEConfigOptions m_eOption;
        public Boolean m_bIsDetailView;
        public System.Nullable<bool> m_boolValue;
        public System.Nullable<bool> m_additionalBoolValue;
        public System.Nullable<bool> m_thirdBoolValue;
        public String m_sCustomData;
        public String m_sCustomData2;
        public String m_sCustomData3;
        public SiEDisabledConfigText m_eDisabledConfigText;
        public bool m_bIsAttachedToSelection;
        public UInt32 m_uiCustomInt;
        public UInt32 m_uiCustomInt2;
        public SiEExtendedConfigInfo m_eExtendedInfo;

        public Boolean m_bBlankDbVisible;
        public SiEDatabaseSelection m_ePatientDatabaseSelection;

        public System.Nullable<bool> m_tsIsEvvovikServerEnabled;
        public System.Nullable<bool> m_tsIsSidexisDBEnabled;
        public System.Nullable<bool> m_tsIsAlternativeDBChecked;
        /// <summary>
        /// As on SiSBlockInfo, DefaultValue(true) is metadata only; the field starts as null.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public System.Nullable<bool> m_tsIsAlternativeDBEnabled;


        /// <summary>
        /// Servers and databases use the same SiSConfigServerInfo type, each holding only a server
        /// name string.
        /// </summary>
        public List<SiSConfigServerInfo> m_ServerList;
        public List<SiSConfigServerInfo> m_DatabaseList;

        public String m_sDefaultPathPatientDB;
        public String m_sDefaultPathBlankDB;
        public String m_sDefaultPathToolDB;

        /// <summary>
        /// Sets m_eOption from the argument and leaves every other field at its runtime default.
        /// </summary>
        public SiSConfigOptionInfo(SiEConfigOptions type)
        {
            m_eOption = type;
        }

        /// <summary>
        /// Parameterless construction selects eCO_OdontogramUSA rather than leaving the enum's zero
        /// value; use the typed constructor for any other option.
        /// </summary>
        public SiSConfigOptionInfo()
        {
            m_eOption = SiEConfigOptions.eCO_OdontogramUSA;
        }
    }

    /// <summary>
    /// A selectable parameter item, identified by a unique ID, with text and image resource keys.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSParameterListItemInfo : SiSListItemInfoBase
    {
        public String m_sUniqueID;
        public String m_sTextResourceKey;
        public String m_sImageResourceKey;
    }

    /// <summary>
    /// One configuration parameter: identity in m_UUID and m_ParamID, a current index, control
    /// type, group and visual value, one range plus a list of ranges, an m_checkedInfo typed as
    /// SiSItemInfoBase, help and description texts, nullable unlock and read-only flags, and
    /// m_ItemInfoList of selectable items.
    /// </summary>
    [Serializable][SiCGenerateViewModel]
    public class SiSConfigParametersInfo : SiSListItemInfoBase
    {
        public string                      m_UUID;
        public int                         m_ParamID;
        public int                         m_currIndex;
        public SiEConfigParameters         m_eParameters;
        public SiEParameterControlType     m_eControlType;
        public SiEParameterGroup           m_eParamterGroup;
        public SiEParameterVisualValue     m_eParameterVisualValue;
        public SiSRangeInfo                m_rangeInfo;
        public SiSItemInfoBase             m_checkedInfo;
        public String                      m_sHelpText;
        public String                      m_sDescription;
        public bool                        m_bNewParameterMode;
        public System.Nullable<bool>       m_bIsUnlocked;
        public System.Nullable<bool>       m_bIsUnlockEnabled;
        public System.Nullable<bool>       m_bIsUnlockable;
        public List<SiSRangeInfo>          m_RangeInfoList;
        public string                      m_sHeader;
        public System.Nullable<bool>       m_bCanBannerFullExpanded;
        public System.Nullable<bool>       m_tsIsReadOnly;
        public System.Nullable<bool>       m_bIsResetToFactorySettings;
        public List<SiSParameterListItemInfo> m_ItemInfoList;
    }


}
