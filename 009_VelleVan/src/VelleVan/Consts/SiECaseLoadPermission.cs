/*
 * Every case load permission value is explicit; Allowed is 0 and Ignore is -1.
 */
namespace VelleVan.Consts
{
    public enum SiECaseLoadPermission
    {
        eCLP_Ignore = -1,
        eCLP_Allowed = 0,
        eCLP_Denied_PAYG = 1,
        eCLP_Denied_ACDI = 2,
        eCLP_Denied_Portal = 3,
        eCLP_Denied_InLab = 4,
        eCLP_Denied_Cerec = 5,
        eCLP_Denied_Connect = 6,
        eCLP_Denied_Unknown = 7,
        /// <summary>
        /// Allowed_Connect is 8, among the Denied values, so an allowed check must compare values
        /// rather than a numeric range.
        /// </summary>
        eCLP_Allowed_Connect = 8,
        eCLP_Denied_CerecPremium = 9,
        eCLP_Denied_Fona = 10,
    }
}
