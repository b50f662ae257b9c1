// Stand-in for the CodeMeter licence-container API (the Api entry class of the CodeMeter runtime).
// No licence container is reachable through it: every access, query, update and buffer request is refused,
// and the last error reports why. Only the members 005_VelsaRen calls are here.
namespace CodeMeter
{
    public class Api
    {
        // The error code and text every refused call leaves behind.
        public const int ErrorNoContainer = 200;
        public const string ErrorNoContainerText = "No licence container is available (CodeMeter stand-in).";

        public HCMSysEntry CmAccess(CmAccessOption option, CmAccess access)
        {
            return null;
        }

        public HCMSysEntry CmAccess2(CmAccessOption option, CmAccess2 access)
        {
            return null;
        }

        public bool CmRelease(HCMSysEntry entry)
        {
            return false;
        }

        public CmBoxInfo[] CmGetBoxes(HCMSysEntry entry, CmGetBoxesOption option)
        {
            return new CmBoxInfo[0];
        }

        public CmBoxEntry2[] CmGetBoxContents(HCMSysEntry entry, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo boxInfo)
        {
            return new CmBoxEntry2[0];
        }

        public CmBoxEntry2[] CmGetBoxContents2(HCMSysEntry entry, CmGetBoxContentsOption option, uint firmCode, CmBoxInfo boxInfo)
        {
            return new CmBoxEntry2[0];
        }

        public object CmGetInfo(HCMSysEntry entry, CmGetInfoOption option)
        {
            return null;
        }

        public bool CmExecuteRemoteUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, string buffer, object reserved, out CmFas[] fas)
        {
            fas = new CmFas[0];
            return false;
        }

        public bool CmExecuteRemoteUpdate(HCMSysEntry entry, CmExecuteRemoteUpdateOption option, byte[] buffer, object reserved, out CmFas[] fas)
        {
            fas = new CmFas[0];
            return false;
        }

        public bool CmSetRemoteUpdateBuffer(HCMSysEntry entry, string buffer)
        {
            return false;
        }

        public bool CmGetRemoteContextBuffer(HCMSysEntry entry, CmGetContextFileOption option, uint[] firmCodes, out string buffer)
        {
            buffer = string.Empty;
            return false;
        }

        public int CmGetLastErrorCode()
        {
            return ErrorNoContainer;
        }

        public int CmGetLastErrorCode2()
        {
            return ErrorNoContainer;
        }

        public string CmGetLastErrorText()
        {
            return ErrorNoContainerText;
        }
    }
}
