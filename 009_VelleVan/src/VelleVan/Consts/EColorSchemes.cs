namespace VelleVan.Consts
{
    /// <summary>
    /// Colour scheme a message box is shown in (SiSMessageBoxData.useColorScheme).
    /// </summary>
    public enum EColorSchemes
    {
        Default = 0,
        Dark = 1,
        Mint = 2,
        Bright = 3,
    }
}
