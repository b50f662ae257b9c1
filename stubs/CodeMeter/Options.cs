// Stand-in for the option enums of the CodeMeter licence-container API; only the values 005_VelsaRen passes.
namespace CodeMeter
{
    public enum CmAccessOption
    {
        CM_ACCESS_LOCAL
    }

    public enum CmGetBoxesOption
    {
        CM_GET_BOXES_BY_PIO,
        CM_GET_BOXES_BY_CMACTS
    }

    public enum CmGetBoxContentsOption
    {
        CM_GBC_USE_FIRMCODE
    }

    public enum CmGetInfoOption
    {
        CM_GET_BOXINFO,
        CM_GET_ENTRYDATA,
        CM_GET_VERSION
    }

    public enum CmExecuteRemoteUpdateOption
    {
        CM_EXECUTE_REMOTEUPDATE_ANYSECUREKEYS
    }

    public enum CmGetContextFileOption
    {
        PLAIN_BASE64,
        PLAIN_BINARY
    }
}
