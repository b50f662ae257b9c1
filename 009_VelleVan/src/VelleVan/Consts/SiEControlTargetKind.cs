/*
 * eCTK_Default is -1 while eCTK_MillDevice is 0, so default(SiEControlTargetKind) is
 * eCTK_MillDevice, not eCTK_Default.
 */
namespace VelleVan.Consts
{
    public enum SiEControlTargetKind
    {
        eCTK_Default = -1,
        eCTK_MillDevice = 0,
    }
}
