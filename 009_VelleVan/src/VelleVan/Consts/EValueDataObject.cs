namespace VelleVan.Consts
{
    public enum EValueDataObject
    {
        eVDO_Undefined = 0,             //! undefined object
        eVDO_DisplayUpperJaw,           //! display upper jaw
        eVDO_DisplayLowerJaw,           //! display lower jaw
        eVDO_DisplayRestorations,       //! display objects of the current restoration
        eVDO_DisplayPreOp,              //! display the preop
        eVDO_DisplayGingivaMask,        //! display gingiva mask
        eVDO_DisplayBiogenericReference,//! display biogeneric reference
        eVDO_DisplayOcclusalContact,    //! display occlusal contact
        eVDO_DisplayAproximalContact,   //! display aproximal contact,
        eVDO_ChangeOdontogram,          //! the odontogram was changed and the CTCs has to adjust the presentation settings
        eVDO_ShowInsertionAxisDistal,   //! distal insertion axis shall be displayed
        eVDO_ShowInsertionAxisMesial,   //! mesial insertion axis shall be displayed
        eVDO_ResetRememberAnswer,       //! reset the value "remember answer"
        eVDO_AutoCollapseToolMenu,      //! set by restoration design CTCs, so that the tool menu can collapse into an icon menu       
        eVDO_ShowSideMirrorMesial,      //! shows a vertical layer containing the distal side of the restoration
        eVDO_ShowSideMirrorBuccal       //! shows a vertical layer containing the lingual/palatal side of the restoration
    }
}
