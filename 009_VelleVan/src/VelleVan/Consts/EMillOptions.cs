// Mill options

namespace VelleVan.Consts
{
    public enum EMillOptions
    {
        eMO_EndoMode = 0,
        eMO_SinterSupport = 1,
        eMO_BurSet1 = 2,
        eMO_BurSet2 = 3,
        eMO_Other = 4,

        /// <summary>
        /// Last aliases Other (4), marking the highest option rather than adding one.
        /// </summary>
        eMO_Last = eMO_Other
    }
}
