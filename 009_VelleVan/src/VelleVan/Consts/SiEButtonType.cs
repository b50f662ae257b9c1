/*
 * Button types are numbered from 0, so default(SiEButtonType) is eBT_Ok and eBT_Save is 6.
 */
namespace VelleVan.Consts
{
    public enum SiEButtonType
    {
        eBT_Ok = 0,
        eBT_Cancel,
        eBT_Apply,
        eBT_Next,
        eBT_Previous,
        eBT_Custom,
        eBT_Save,
    }
}
