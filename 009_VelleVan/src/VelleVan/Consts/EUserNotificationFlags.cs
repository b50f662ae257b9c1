namespace VelleVan.Consts
{
    public enum EUserNotificationFlags
    {
        eUNF_NoSubSystemSwitchAfterConfirm =	0x01,   //<! set to disable subsystem change after dialog was closed. 
        eUNF_AutoConfirmTimeout = 0x02,                 //<! will confirm instead of abort in case of a timeout. 
        eUNF_KeepFlushing = 0x04,                       //<! Service will flush event queue before switching subsystem again. 
        eUNF_NoProcessingBeforeSubSystemSwitch = 0x08,  //<! Service will not flush the event queue before switching the subsystem. Used e.g. for software error dialog        
        eUNF_NoProcessingAfterSubSystemSwitch = 0x10    //<! Service will not flush the event queue after switching the subsystem.         
    };
}
