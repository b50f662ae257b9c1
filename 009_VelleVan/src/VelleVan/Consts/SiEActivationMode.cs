namespace VelleVan.Consts
{
    public enum SiEActivationMode
    {
        eM_Ignore = 0,    //! no command
        eM_Activate,   //! start device
        eM_Deactivate  //! stop device
    };
}
