/*
 * Lists serial baud rates; each member's value is the rate itself, so (int)eBR_9600 is 9600.
 */
namespace VelleVan.Consts
{
    public enum SiEBaudRates
    {
        eBR_50 = 50,
        eBR_300 = 300,
        eBR_1200 = 1200,
        eBR_2400 = 2400,
        eBR_4800 = 4800,
        eBR_9600 = 9600,
        eBR_19200 = 19200,
        eBR_38400 = 38400,
        eBR_57600 = 57600,
        eBR_115200 = 115200,
        eBR_230400 = 230400,
        eBR_460800 = 460800,
        /// <summary>
        /// No member is zero, so default(SiEBaudRates) matches no named rate.
        /// </summary>
        eBR_500000 = 500000
    }
}
