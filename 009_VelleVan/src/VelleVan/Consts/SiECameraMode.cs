/*
 * Camera modes have Unknown at 0, which makes it the default value; HDR is 2.
 */
namespace VelleVan.Consts
{
    public enum SiECameraMode
    {
        eSOCM_Unknown = 0,
        eSOCM_Normal,
        eSOCM_HDR
    }
}
