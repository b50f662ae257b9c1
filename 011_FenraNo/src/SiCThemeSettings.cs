/*
 * The theme a program chose at start-up: colour scheme, control style and the signature colour of the bright
 * theme. The program's entry (before any Application exists) and the launcher application select it; windows
 * read it back, for example to lay out their buttons for the MaterialDesign style.
 */
namespace FenraNo
{
    public enum EColorSchemes
    {
        SI_THEME_EDGE,
        Purple,
        Blue,
        Microflex
    }

    public enum EControlStyle
    {
        SiTheme,
        Curved,
        Standard_Max,
        Standard,
        MaterialDesign
    }

    public enum EBrightSignatureColorTheme
    {
        Blue,
        Green
    }

    public static class SiCThemeSettings
    {
        public static EColorSchemes CurrentColorScheme { get; private set; }

        public static EControlStyle CurrentControlStyle { get; private set; }

        /// <summary>
        /// Set by the caller after SelectTheme where a product wants another highlight colour.
        /// </summary>
        public static EBrightSignatureColorTheme CurrentBrightSignatureColorTheme { get; set; }

        /// <summary>
        /// Makes the scheme and the style current. The program's entry passes false for the last argument and the
        /// launcher application true; nothing here reads it, so it is accepted and not used.
        /// </summary>
        public static void SelectTheme(EColorSchemes colorScheme, EControlStyle controlStyle, bool flag)
        {
            CurrentColorScheme = colorScheme;
            CurrentControlStyle = controlStyle;
        }
    }
}
