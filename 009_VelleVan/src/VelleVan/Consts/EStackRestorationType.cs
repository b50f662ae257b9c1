namespace VelleVan.Consts
{
    public enum EStackRestorationType
    {
        eSTRT_RestorationUnknown = -1,//! unknown restoration type
        eSTRT_Bridge = 0,          //! bridge
        eSTRT_Inlay,               //! inlay
        eSTRT_Crown,               //! crown
        eSTRT_Veneer,              //! veneer
        eSTRT_Model,               //! model
        eSTRT_PreFace,             //! preface
        eSTRT_Abutment,            //! abutment
        eSTRT_ImplantBridge,       //! implant bridge
        eSTRT_TelescopBridge,      //! tellescop bridge
        eSTRT_CERECGuide,          //! cerec guide
        eSTRT_SurgicalGuide,       //! surgical guide
        eSTRT_BarBridge,           //! bar bridge
        eSTRT_Telescope,           //! telescope
        eSTRT_Denture,             //! denture
        eSTRT_DentureBase,         //! denture base
        eSTRT_DentureTryIn,        //! denture try-in
        eSTRT_ToothArch,           //! tooth arch
        eSTRT_PrettauBridge,       // bridge with a different buccal registration area than the most bridges have.        
        eSTRT_PlugInPartialFramework,//! plugin partial framework
        eSTRT_PlugInTray,              //! plugin tray
        eSTRT_PlugInMichiganSplint,  //! plugin michigan splint
        eSTRT_PlugInModel,            //! plugin model
        eSTRT_ModelStump,             //! model stump
        eSTRT_ModelGingivamask,       //! model gingivamask
        eSTRT_IndirectBondingTray,    //! indirect bonding tray
        eSTRT_OneToOneCopy,           //! one to one
        eSTRT_Misc                    //! misc
    };
}
