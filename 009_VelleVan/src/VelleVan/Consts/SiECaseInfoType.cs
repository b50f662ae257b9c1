/*
 * Case info types are numbered 0 to 4, with Unknown as the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiECaseInfoType
    {
        eCIT_Unknown = 0,
        eCIT_Case,
        eCIT_Video,
        eCIT_Picture,
        eCIT_MissingLicense,
    }
}
