/*
 * Holds a single member valued 1, so the default value 0 matches no member.
 */
namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2StackDesign
    {
        eWMML2M_DUMMYStackDesign = 1
    };
}
