namespace VelleVan.Consts
{
    /// <summary>
    /// Messages for different types of Info-Messages related to milling
    /// </summary>
    public enum ENewMillInfoType
    {
        eNMIT_Unknown                   = -1,

        eNMIT_DoorOpen                  = 0,
        eNMIT_ProcessAborted            = 1,
        eNMIT_PositionBurs              = 2,
        eNMIT_EInsertBlock              = 3,
        eNMIT_InsertScanModel           = 4,              // Modellkorpus einlegen
        eNMIT_InsertCalibSTools         = 5,
        eNMIT_RemoveCalibSTools         = 6,
        eNMIT_CalibrationSucceeded      = 7,
        eNMIT_RestartMilling            = 8,
        eNMIT_BlockTooSmall             = 9,
        eNMIT_MillingSucceeded          = 10,
        eNMIT_InsufficientWaterPressure = 11,
        eNMIT_ChangeWater               = 12,
        eNMIT_ScanningBarCode           = 13,
        eNMIT_WaitCalculatingImages     = 14,
        eNMIT_ScanImplantWithAngle0     = 15,
        eNMIT_DisplayException          = 17,
        eNMIT_DisplayExceptionWithDetail = 18,
        eNMIT_DoNotLubrication          = 19,
        eNMIT_EditBarCode               = 20,
        eNMIT_ServiceIntervallWarning   = 21,           // message at the end of the milling process, if normal service interval deadline is reached
        eNMIT_ReadingBarCodeWithPen     = 22,
        eNMIT_FewQualityLabelCreditsForMill = 23,       // message before infobar shows up
        eNMIT_NoQualityLabelFound       = 24,           // message in WaitDoor - it's asked whether a QL should be printed
        eNMIT_BarCodeInputUpdate        = 25,
        eNMIT_ChangeScrew               = 26,
        eNMIT_NoQualityLabelFoundQuestion = 27,
		eNMIT_SpindleRunIn              = 28,
		eNMIT_ServiceSpindleMaintenance = 29,
		// CalibrationSets...
		eNMIT_CalibSetSingleSpindleInsert = 100,           // message appears, progressbar before insert
		eNMIT_CalibSetSingleSpindleRemove = 101,           // message appears before remove
		eNMIT_CalibSetSingleSpindleRemoveError = 102,      // error message after remove (failure)
		eNMIT_CalibSetSingleSpindleDialogUpdate = 103,     // update dialogbox

		eNMIT_CalibSetSingleSpindleDiameterBlankUpdate = 104,   // update blank cutter
		eNMIT_CalibSetSingleSpindleDiameterPinUpdate = 105,   // update pin cutter

        // special types
        eNMIT_CloseInfo                 = 2456+0,
        eNMIT_HideInfo                  = 2456+1,

        // progress types
        eNMIT_FirstProgress             = 4096+0,
		eNMIT_ProgressMill              = 4096+0,
        eNMIT_ProgressScan              = 4096+1,
        eNMIT_ProgressCalibMill         = 4096+2,
        eNMIT_ProgressCalibScan         = 4096+3,
        eNMIT_ProgressDownload          = 4096+4
    }
}
