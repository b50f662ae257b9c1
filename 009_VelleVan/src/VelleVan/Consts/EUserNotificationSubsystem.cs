namespace VelleVan.Consts
{
    public enum EUserNotificationSubsystem
    {
        eUNS_Unknown    = 0,            
        eUNS_Administration ,           //! switch to administration subsystm after dialog was closed. 
        eUNS_Configuration ,            //! switch to configuration subsystm after dialog was closed. 
        eUNS_Acquisition,               //! switch to acquisition subsystm after dialog was closed. 
        eUNS_Margin,                    //! switch to margin subsystm after dialog was closed. 
        eUNS_Restoration,               //! switch to restoration subsystm after dialog was closed. 
        eUNS_Mill,                      //! switch to mill subsystm after dialog was closed. 
        eUNS_Portal,                    //! switch to CAD-Superwizard subsystm after dialog was closed. 
        eUNS_StackCollect,              //! switch to CADSuperwizard subsystm after dialog was closed. 
        eUNS_StackDesign,               //! switch to CAD-Superwizard design subsystm after dialog was closed. 
        eUNS_StackMill,                 //! switch to CAD-Superwizard mill subsystm after dialog was closed. 
        eUNS_Plugin,                    //! switch to CAD-Superwizard plugin subsystm after dialog was closed. 
        eUNS_Simulation,                //! switch to simulation subsystm after dialog was closed.
        eUNS_Export,
        eUNS_ModelAnalysis
    };
}
