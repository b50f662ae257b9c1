namespace VelleVan.Consts
{
    /// <summary>
    /// Who asks for the interface lock (SiSLockInterfaceData.eID); 0 names no one in particular.
    /// </summary>
    public enum ELockInterfaceID
    {
        SCREEN_SAVER = 1,
    }
}
