namespace VelleVan.Consts
{
    public enum SiEAdvancedCursorShapes
    {
        eCS_Undefined = 0x00,    //<<! undefined (e.g. no custom advanced cursor set)
        eCS_Default,   //<<! predefined windows system cursor (see corresponding enums)
        eCS_HourGlass,
        eCS_AppStarting,
        eCS_Hand,
        eCS_UpArrow,
        eCS_Cross,
        eCS_No,
        eCS_Help,
        eCS_Text,
        eCS_Size,
        eCS_SizeDiagDown,
        eCS_SizeDiagUp,
        eCS_SizeHorizontal,
        eCS_SizeVertical,
        eCS_Count,             //<<! for internal computations only
        //custom
        eCS_ToolFormAdd,
        eCS_ToolFormSubtract,
        eCS_ToolFormSmooth,
        eCS_ToolForm3D,
        eCS_ToolFormAutoform3D,
        eCS_CCT
    }
}
