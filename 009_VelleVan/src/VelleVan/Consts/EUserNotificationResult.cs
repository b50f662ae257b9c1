namespace VelleVan.Consts
{
    public enum EUserNotificationResult
    {
        eUNR_Failed        = 0,
        eUNR_Confirmed     = 1,          //<<! event was confirmed without timeout expiration
        eUNR_Aborted       = 3,          //<<! event was aborted by user
        eUNR_Timeout       = 32000,      //<<! event was timed out ( will call always default action instead of abort action )   
        eUNR_WaitContinue  = 11          //<<! special return value to tell the use to wait until further notice.         
    };
}
