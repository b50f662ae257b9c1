/*
 * Grades how suitable a restoration is, from fully qualified to unqualified, with zero for
 * unknown.
 */
namespace VelleVan.Consts
{
   public enum SiERestorationSuitability : int
   {
      eRS_Unknown = 0,
      eRS_FullyQualified = 1,
      eRS_Qualified = 2,
      eRS_UnQualified = 3,
   }
}
