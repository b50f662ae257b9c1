namespace VelleVan.Consts
{
    public enum SiEActionType
    {
        eAT_Ignore = 0,      //! no action

        eAT_HubNotAvailable = 1,     //! hub is not available
        eAT_StartApplication = 2,    //! start application (might differ from eCM_Start if app waits for GUI parameters)
        eAT_StartApplicationRestart = 3,     //! start application (might differ from eCM_Start if app waits for GUI parameters)
        eAT_RequestGUIParameters = 4,        //! request GUI parameters
        eAT_GUIParametersUpdated = 5,        //! GUI parameters sent
        eAT_AutoLockApplication = 6,     //! The app was locked due to hub loss
        eAT_ManualLockApplication = 7,
        eAT_Logout = 8,
        eAT_UserDidNotLogIn = 9
    }
}
