namespace VelleVan.Consts
{
    public enum EUIValueDataTypeFlags
    {
        eUIT_Int                   = 0x01,     //! uint value type
        eUIT_String                = 0x02,     //! string value type
        eUIT_Boolean               = 0x04      //! boolean value type  
    };
}
