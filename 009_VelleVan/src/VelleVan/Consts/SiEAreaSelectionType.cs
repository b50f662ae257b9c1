namespace VelleVan.Consts
{
    public enum SiEAreaSelectionType
    {
        eACT_Select = 0,           //!< the area select shall select elements within the area
        eACT_Copy,             //!< the area select shall copy elements within the area
        eACT_Move,             //!< the area select shall move elements within the area
        eACT_Delete            //!< the area select shall delete selected elements within the area
    };
}
