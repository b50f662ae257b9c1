/*
 * One region of the first-start wizard's region list: its name in each language that has its own column
 * (de-DE, en-GB, es-ES, fr-FR, it-IT, and en-US for every other language) and its ISO 3166 numeric code.
 */
namespace FenraNo.Helpers
{
    public class SiCRegionElement
    {
        public SiCRegionElement(string numericCode, string deDEName, string enGBName, string esESName, string frFRName, string itITName, string enUSName)
        {
            NumericCode = numericCode;
            DeDEName = deDEName;
            EnGBName = enGBName;
            EsESName = esESName;
            FrFRName = frFRName;
            ItITName = itITName;
            EnUSName = enUSName;
        }

        /// <summary>
        /// The three-digit ISO 3166 numeric code as text, with its leading zeros ("040" for Austria).
        /// </summary>
        public string NumericCode { get; }

        public string DeDEName { get; }
        public string EnGBName { get; }
        public string EsESName { get; }
        public string FrFRName { get; }
        public string ItITName { get; }
        public string EnUSName { get; }

        /// <summary>
        /// The numeric code as a number, the form in which the region is stored ("040" gives 40).
        /// </summary>
        public int NumericCodeInt()
        {
            return int.Parse(NumericCode);
        }
    }
}
