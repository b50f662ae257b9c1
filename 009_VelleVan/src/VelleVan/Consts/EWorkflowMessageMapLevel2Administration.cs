namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2Administration
    {
        eWMML2A_CaseCreate        = 0,          //! create new case
        eWMML2A_CaseDelete,                     //! delete new case
        eWMML2A_CaseOpen,                       //! open new case
        eWMML2A_CaseClose,                      //! close new case
        eWMML2A_CaseImport,                     //! import new case
        eWMML2A_CaseExport,                     //! export new case
        eWMML2A_CaseExportSSI,                  //! export new case SSI
        eWMML2A_RestorationCreate,              //! create new restoration
        eWMML2A_RestorationDelete,              //! delete new restoration
        eWMML2A_ElementModify,                  //! modify element
        eWMML2A_ElementsModifyAccept,           //! accept element modification
        eWMML2A_ElementsModifyCancel,           //! cancel element modification
        eWMML2A_ElementsModifyStart,            //! start element modification   iViewID = combo box index, iValueID = GUI Value ID
        eWMML2A_PatientDelete,                  //! delete new patient
        eWMML2A_PatientModifyAccept,            //! accept new patient
        eWMML2A_PatientModifyCancel,            //! acncel new patient
        eWMML2A_PatientModifyStart,             //! start new patient
        eWMML2A_PatientSelect,                  //! select new patient
        eWMML2A_PatientUnselect,                //! unselect new patient
        eWMML2A_ToothSelect,                    //! select new tooth
        eWMML2A_ToothUnselect,                  //! unselect new tooth
        eWMML2A_DefineRestoration,              //! define restoration type
        eWMML2A_ActiveJobClose,                 //! close active job
        eWMML2A_VirtualSeatingExportLayer,      //! export virtual seating layout/damping material layer used by portal wizard
        eWMML2A_CaseExportNoDialog,             //! export new case without pop up dialog
    };
}
