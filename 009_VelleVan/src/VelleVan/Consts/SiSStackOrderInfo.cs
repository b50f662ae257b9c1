/*
 * Serializable record for one stack entry, holding identity and path, status, material and block
 * data, block lengths, blow factors, batch number, colour, selectable machine types, printing
 * modes and pixel sizes, plus four button items. The constructor creates only the four button
 * objects, so they are never null on a new instance. Every List field and every string starts out
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace VelleVan
{
    namespace Consts
    {
        [Serializable]
        [SiCGenerateViewModel]
        public class SiSStackOrderInfo : SiSListItemInfoBase
        {
            public SiSStackOrderInfo()
            {
                // Each button gets its own SiSItemInfoBase instance, so changing one button's
                // state does not affect the others.
                m_openButton = new SiSItemInfoBase();
                m_exportButton = new SiSItemInfoBase();
                m_deleteButton = new SiSItemInfoBase();
                m_archiveButton = new SiSItemInfoBase();
            }

            public string m_sStackOrderID;
            public string m_sStackPath;
            public string m_sDescription;
            public string m_sDescriptionError;
            public string m_sDate;
            [SiCIgnoreValue(SiEStackStatus.eSS_Ignore)]
            public SiEStackStatus m_eStatus;
            public string m_sMaterialCompany;
            public int m_iMaterialCompanyID;
            public string m_sMaterialName;
            public int m_iMaterialID;
            public string m_sMaterialType;
            public int m_iMaterialTypeID;
            public string m_sBlockName;
            public int m_iBlockID;
            public string m_sBlockColor;
            public string m_sTechnican;
            public string m_sDeviceName;
            public string m_sGUIDStackThumbnail;
            public float m_fRequiredBlockLength;
            public float m_fResidualBlockLength;
            public bool m_bShowBlockLength;
            public string m_sBlockLengthUnit;
            /// <summary>
            /// These Nullable&lt;Boolean&gt; fields can be null as well as true or false, unlike
            /// the plain bool fields m_bShowBlockLength and m_bUserInputValid.
            /// </summary>
            public Nullable<Boolean> m_isOnStackEditCard;
            public string m_sDescriptionEditCard;
            public bool m_bUserInputValid;
            public SiEStackDisplayType m_eDisplayType;
            public string m_sRemainingBlockName;
            public string m_sRemainingBlockNameError;
            public Nullable<Boolean> m_tsShowRemainingBlockName;
            [SiCIgnoreValue(SiEStackModeType.eSMT_Ignore)]
            public SiEStackModeType m_eStackMode;
			public List<String> m_sJobPathList;
			/// <summary>
			/// A list of SiSDeviceTypeItem records, each pairing a device type with an axis count;
			/// the next two lists hold records that each wrap one enum value.
			/// </summary>
			public List<SiSDeviceTypeItem> m_eMachineTypeList;
			public List<SiSPrintingModeItem> m_ePrintingModeList;
            public List<SiSPrinterPixelSizeItem> m_ePrinterPixelSizeList;
            public Nullable<Boolean> m_bMachineTypeSelectionActive;
            public Nullable<Boolean> m_bPrintingModeSelectionActive;
            public Nullable<Boolean> m_bPrinterPixelSizeSelectionActive;
            /// <summary>
            /// Three independent float factors for X, Y and Z, with the barcode string stored
            /// alongside them.
            /// </summary>
            public float m_fBlowFactorX;
            public float m_fBlowFactorY;
            public float m_fBlowFactorZ;
            public string m_sBlowFactorBarcode;
            public Nullable<Boolean> m_tsShowBlowFactor;
            public string m_sBatchNumber;
            public Nullable<Boolean> m_tsShowBatchNumber;
            public string m_sColorHEXRGB;
            public Nullable<Boolean> m_tsShowColor;

			public SiSItemInfoBase m_openButton;
			public SiSItemInfoBase m_exportButton;
			public SiSItemInfoBase m_deleteButton;
			public SiSItemInfoBase m_archiveButton;
        }
	}
}
