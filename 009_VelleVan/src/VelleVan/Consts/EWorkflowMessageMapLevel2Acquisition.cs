namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2Acquisition
    {
        eWMML2A_AreaLowerJaw        = 0,      //! Activate Lower Jaw Area
        eWMML2A_AreaUpperJaw,                 //! Activate Upper Jaw Area
        eWMML2A_AreaBuccalReg,                //! Activate BuccalReg Area
        eWMML2A_AreaBiogenRefLower,           //! Activate biogenece reference area
        eWMML2A_AreaBiogenRefUpper,           //! Activate biogenece reference area
        eWMML2A_AreaGingivaMaskLower,         //! Activate gingiva mask area
        eWMML2A_AreaGingivaMaskUpper,         //! Activate gingiva mask area
        eWMML2A_AreaPreOpLower,               //! Activate preop area
        eWMML2A_AreaPreOpUpper,               //! Activate preop area
        eWMML2A_AreaArticulationReg,          //! Activate aritculation reg area
        eWMML2A_StartAcquisition    = 20,     //! universal start message (Last Capture-Button, Scanner Start, etc. )
        eWMML2A_StopAcquisition,              //! universal stop message ( Last Capture-Button, Scanner Start, etc. )
        eWMML2A_Capture,                      //! capture / next picture button
        eWMML2A_DeleteLastCaptured,           //! Last Picture Button
        eWMML2A_ControlDevice,                //! Service "Control Device" button
        eWMML2A_DeviceConnection,             //! Service "DeviceConnection"
        eWMML2A_SelectDevice,                 //! request information of which device shall be used for acquisition
        eWMML2A_ActivateArea       = 30,      //! Activate Area
    };
}
