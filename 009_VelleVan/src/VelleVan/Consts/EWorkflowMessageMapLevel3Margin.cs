namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel3Margin
    {
        eWMML3M_FirstMessage                       = 0,     //! first message
        eWMML3M_Back                               = 0,     //! back
        eWMML3M_Forward,                                    //! forward
        eWMML3M_CopyLineCompute,                            //! compute copy line
        eWMML3M_CopyLineReset,                              //! reset copy line
        eWMML3M_Undo,                                       //! undo
        eWMML3M_OK,                                         //! ok
        eWMML3M_Cancel,                                     //! cancel
        eWMML3M_InsertionAxis,                              //! insertion axis
        eWMML3M_InsertionAxisDone,                          //! insertion axis done
        eWMML3M_RestorationAxis,                            //! restoration axis
        eWMML3M_RestorationAxisDone,                        //! restoration axis done
        eWMML3M_InsertionAxisVisualization,                 //! insertion axis visualization
        eWMML3M_InsertionAxisLookAt,                        //! insertion axis look at
        eWMML3M_InsertionAxisReset,                         //! reset insertion axis
        eWMML3M_TrimReset,                                  //! reset trimline
        eWMML3M_AutoTrim,                                   //! auto-trim
        eWMML3M_AutoBuccReg,                                //! buccal registration
        eWMML3M_ToolSelectionStart,                         //! start tool selection
        eWMML3M_ToolStop,                                   //! stop tool selection
        eWMML3M_NoTool,                                     //! no tool
        eWMML3M_FirstTool                          = 20,    //! first tool
        eWMML3M_ToolCut                            = 20,    //! cutting tool
        eWMML3M_ToolCutOffBorder,                           //! cutting tool off border
        eWMML3M_ToolReplace,                                //! replace tool
        eWMML3M_ToolSmooth,                                 //! smooth tool
        eWMML3M_ToolFormAdd,                                //! form add tool
        eWMML3M_ToolFormSubtract,                           //! form subtract
        eWMML3M_ToolSmileDesignGuideline,                   //! smile design guide line
        eWMML3M_ActivatePreparationAnalysis,                //! activates/deactivates the preparation analysis if available
        eWMML3M_AfterTool,                                  //! end of tool messages
        eWMML3M_UnlockTools,                                //! unlock all tools
        eWMML3M_NumMessages                        = 30     //! number of messages 
    };
}
