/*
 * Control types are numbered 0 to 3, with Ignore as the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiEControlType
    {
        eCT_Ignore = 0,
        eCT_Button,
        eCT_RadioButton,
        eCT_CheckBox,
    }
}
