/*
 * Bur flags are bits 1 and 2, combined by OR, so a value of 3 means both.
 */
namespace VelleVan.Consts
{
    public enum SiEBurFlags
    {
        eBF_MiscMaterialUsed = 1,
        eBF_WetUsed = 2,
    }
}
