namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel1
    {
        eWMML1_Unknown = -1,                    //! unknown
        eWMML1_Save    =  0,                    //! save
        eWMML1_SaveAs,                          //! save case as
        eWMML1_QuitRequest,                     //! quite application
        eWMML1_QuitResponse,
        eWMML1_Import,
        eWMML1_Export,

        eWMML1_AdministrationActivate = 10,                //! activate administration subsystem
        eWMML1_AcquisitionActivate = 20,                   //! activate acquisition subsystem
        eWMML1_MarginActivate = 30,                        //! activate margin subsystem
        eWMML1_RestorationActivate = 40,                   //! activate restoration subsystem
        eWMML1_MillActivate = 50,                          //! activate milling subsystem
        eWMML1_PortalActivate = 60,                        //! activate portal subsystem (Portal application end-user only
        eWMML1_StackCollectActivate = 70,                  //! activate CAD-Superwizard-common collect-task
        eWMML1_StackDesignActivate = 80,                   //! activate CAD-Superwizard-common design-task
        eWMML1_StackMillActivate = 90,                     //! activate CAD-Superwizard-common milling-task
        eWMML1_StackImport = 100,                          //! import pre-computed Stack-Elements
        eWMML1_StackExport = 105,                          //! export pre-computed Stack-Elements
        eWMML1_ConfigurationActivate = 200,                //! activate configuration subsystem
        eWMML1_PCOpenReport = 202,                         //! open report of the Hub
        eWMML1_AboutCaseActivate = 210,                    //! activate about case button
        eWMML1_CloseCaseActivate = 220,                    //! activate close case button
        eWMML1_RecentFileListActivate = 230,               //! activate recent file list tool
        eWMML1_StartApplication = 240,                     //! application started
        eWMML1_LicensemanagmentActivate = 250,             //! request system management widget view
        eWMML1_HelpActivate = 260,                         //! activate help information
        eWMML1_ProductHomepageActivate = 270,              //! jump to the homepage ( msdn-live )
        eWMML1_AdministrationPlugins = 280,                //! activate plugin information
        eWMML1_ShowAboutDialog = 290,                      //! users wants to see the about dialog
        eWMML1_AboutDialogClosed = 300,                    //! user closed the about dialog
        eWMML1_UnhandledExceptionFailure =310,             //! notify main window that a unhandaled exception showed up :(
        eWMML1_CloseActiveJobActivate = 320,               //! activate close and remove active job tool
        eWMML1_AddJobActivate = 330,                       //! activate add job tool
        eWMML1_SaveActive = 340,
        eWMML1_QuickHelpActivate = 350,
        eWMML1_ExportActivate = 360,
        eWMML1_QuitRequestWithoutDialog = 370,             //! quite application ignore dialog (e.g. used for shutdown) 
        eWMML1_SimulationActivate = 380,                   //! activate simulation subsystem
        eWMML1_StackImportCAM = 390,                       //! import post-processed stack elements for milling
        eWMML1_HubActivate = 400,                          //! activate admin/hub subsystem
        eWMML1_QuitRequestOnlySaveDialog = 410,            //! Close software without case closed dialog but with save dialog
        eWMML1_SendToLab = 420,
        eWMML1_ModelAnalysisActivate = 430,                //! activate model analysis subsystem
    };
}
