namespace VelleVan.Consts
{
    public enum EValueDataTypeFlags
    {
        eVDT_Int       = 0x01,     //! uint value type
        eVDT_String    = 0x02,     //! string value type
        eVDT_Boolean   = 0x04      //! boolean value type  
    };
}
