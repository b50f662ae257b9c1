namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2StackCollect
    {
        eWMML2SC_StackElementImport = 1,          //! import pre-computed Stack-Elements
        eWMML2SC_StackElementExport = 2           //! export pre-computed Stack-Elements
    };
}
