/*
 * Jaw selector; eIJ_First aliases eIJ_Upper at 0, Lower is 1, and -1 means undefined.
 */
namespace VelleVan.Consts
{
    public enum EInterfaceJaw
    {
        eIJ_Undefined                      = -1,                // Undefined jaw
        eIJ_First                          = 0,
        eIJ_Upper                          = eIJ_First,
        eIJ_Lower                          = 1
    }
}
