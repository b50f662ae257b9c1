namespace VelleVan.Consts
{
    public enum ETSCUBoolType
    {
        eTSCUBT_True    = 0,    // always true
        eTSCUBT_False      ,    // always false
        eTSCUBT_Ignore        // notihng special
    };
}
