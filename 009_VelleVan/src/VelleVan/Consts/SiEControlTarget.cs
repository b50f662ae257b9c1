/*
 * Control targets start at 0 and have no Ignore member, so default(SiEControlTarget) is
 * eCT_MillDeviceConfiguration.
 */
namespace VelleVan.Consts
{
    public enum SiEControlTarget
    {
        eCT_MillDeviceConfiguration = 0,
        eCT_MillDeviceCalibration,
        eCT_MillDeviceInstrumentsChange,
        eCT_MillDeviceInstrumentsBroken,
        eCT_ApplicationLogo,
        eCT_MillDeviceLockScrew,
        /// <summary>
        /// Implicit numbering gives this member the value 6.
        /// </summary>
        eCT_MillMagazineConfiguration,
    }
}
