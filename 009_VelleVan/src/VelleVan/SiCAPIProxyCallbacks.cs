namespace VelleVan
{
    /// <summary>GUI callback of SiCAPIDialogManager; returns the dialog result.</summary>
    public delegate int DialogProxyCallback(Consts.SiSDialogInfo data);

    /// <summary>GUI callback of SiCAPIMessageBoxRegistryManager; returns the EMessageBoxResult as int.</summary>
    public delegate int MessageBoxRegistryProxyCallback(Consts.SiSMessageBoxData data);

    /// <summary>GUI callback of SiCAPIWorkIndicatorManager; shows or hides the work indicator.</summary>
    public delegate void WorkIndicatorProxyCallback(Consts.SWorkIndicatorMsgData data);
}
