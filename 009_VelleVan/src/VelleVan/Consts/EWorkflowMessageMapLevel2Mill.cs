namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2Mill
    {
        eWMML2M_BreakMilling = 1,                 //! break or pause milling
        eWMML2M_OnStopMilling,                    //! stopping a milling process
        eWMML2M_OnBreakMilling
    };
}
