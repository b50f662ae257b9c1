/*
 * Parameter tasks have Ignore at 0, and the rest count up one by one, so eCPT_CleanUp is 12.
 */
namespace VelleVan.Consts
{
    public enum SiEConfigParameterTask
    {
        eCPT_Ignore = 0,
        /// <summary>
        /// Values are implicit, so inserting a member shifts every later number; for example,
        /// eCPT_ForceDefaultPreset is currently 9.
        /// </summary>
        eCPT_InitPresets,
        eCPT_CheckDependencies,
        eCPT_UpdateDependencyValues,
        eCPT_CommitValues,
        eCPT_CreatePreset,
        eCPT_RemovePreset,
        eCPT_RenamePreset,
        eCPT_MarkDefaultPreset,
        eCPT_ForceDefaultPreset,
        eCPT_UpdatePreset,
        eCPT_ImportUpdatePresets,
        eCPT_CleanUp,
    }
}
