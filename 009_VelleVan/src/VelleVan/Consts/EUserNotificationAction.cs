namespace VelleVan.Consts
{
    public enum EUserNotificationAction
    {
        eUNA_Synchron =	0,          //! Synchron notification. Waits until user dialog returns
        eUNA_Asynchron = 1,          //! Asynchron notification, no pending on service. 
        eUNA_AsynchronContinue = 2   //! special feature. special case of software error dialog        
    };
}
