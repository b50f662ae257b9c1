/*
 * Holds process-wide mutable settings: a flag that widens the accepted firm codes, and the file
 * name and culture folders used to locate the information PDF.
 */
using System;

namespace TorsaZo
{
    public static class SiCGlobals
    {
        public static Boolean isAllFirmCodes = false;

        public static String infoPdfFilename = "FirmwareUpdate.pdf";

        public static String currentCulture = string.Empty;
        public static String currentBaseCulture = string.Empty;
        public static String defaultCulture = "en-US";
    }
}
