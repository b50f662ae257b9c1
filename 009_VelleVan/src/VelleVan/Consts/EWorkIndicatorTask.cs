namespace VelleVan.Consts
{
    public enum EWorkIndicatorTask
    {
        eWIT_Undefined = -1,
        eWIT_CalcModelCreate,                 //! calculation of the model
        eWIT_CalcInitialProposal,             //! calculation of the initial proposal
        eWIT_CalcMillPreview,                 //! calculation of the mill preview
        eWIT_StartTool,                       //! start tool notification
        eWIT_ApplyTool,                       //! apply tool notification
        eWIT_StopTool,                        //! stop tool notification
        eWIT_UpdateDeviceStatusMill,          //! update device status request from mill
        eWIT_UpdateDeviceStatusConfig,        //! update device status request from Hub
        eWIT_DownloadDeviceHexFile,           //! download firmware from server
        eWIT_InitConnectPortal,               //! initializing a connection with the portal
        eWIT_RegisteringBuccal,               //! initializing a connection with the buccal registration area
        eWIT_ModelAxis,                       //! compute the model axis
        eWIT_ResetRestorations,               //! compute the kami boundaries
        eWIT_InsertionAxis,                   //! process the insertion axis 
        eWIT_ResetSingleRestoration,          //! reset a single restoration
        eWIT_CalcMillModelGenPreview,    
        eWIT_StartToolCOI = 17,
        eWIT_StopToolCOI,
        eWIT_ApplyToolCOI,
        eWIT_AcquireField,
        eWIT_AcquisitionProcessing,
        eWIT_FindingScanbody = 23,
        eWIT_ConfigCameraCalibration,
        eWIT_ConfigFirmwareUpload,
        eWIT_SmileDesign,
        eWIT_AcquisitionCapturing,
        eWIT_Processing,
        eWIT_ResetBuccalRegistration,
        eWIT_InitBuccalRegistration,
        eWIT_NestingConnection,
        eWIT_ManualRegistration,
        eWIT_ProcessingConstruction,
        eWIT_BioJaw,
        eWIT_AnalyzingCavity,
        eWIT_VolumeData,
        eWIT_OrthoSegmentation,
        eWIT_ComputingToothCenters,
        eWIT_PostcomputeOrthoSegmentation,
        eWIT_ABOExport,
        eWIT_ComputingVirtualSetup,
        eWIT_ComputingFeaturesFromReferenceTooth,
        eWIT_WorkflowExternalOperation,
        eWIT_CreatingPDF,
        eWIT_ComputingBottomPreparation,
        eWIT_ComputingProductionSimulation,
        eWIT_FinishingCalculation
    };
}
