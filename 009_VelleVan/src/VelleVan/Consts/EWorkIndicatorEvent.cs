/*
 * Phases of a work indicator: begin is 0, update is 1 and end is 2.
 */
namespace VelleVan.Consts
{
    public enum EWorkIndicatorEvent
    {
        eWIE_Begin = 0,      //! begin
        eWIE_Update,         //! update
        eWIE_End             //! end
    };
}
