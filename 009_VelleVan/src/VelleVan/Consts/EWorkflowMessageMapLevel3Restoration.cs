namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel3Restoration
    {
        eWMML3R_FirstMessage       = 0,            //! first message ( + 1 for handling undefined )
        eWMML3R_Undefined          = 0,            //! undefined tool message
        eWMML3R_Back               = 1,            //! back a step
        eWMML3R_Forward,                           //! forward a step
        eWMML3R_ResetElement,                      //! reset element
        eWMML3R_ResetBaseLine,                     //! reset base line
        eWMML3R_UpdateRestoration,                 //! update restoration
        eWMML3R_SelectionChanged,                  //! selection changed request
        eWMML3R_ToolSelectionStart,                //! tool start 
        eWMML3R_Undo,                              //! undo action request
        eWMML3R_Reset,                             //! reset action request
        eWMML3R_OK,                                //! OK action request
        eWMML3R_Cancel,                            //! cancel action request
        eWMML3R_NumMessages                        //! number of messages
    };
}
