// Stand-in for the data types of the CodeMeter licence-container API (handles, access requests, box and entry data).
// Only the members 005_VelsaRen reads or sets are here; the stand-in Api never fills them.
using System;

namespace CodeMeter
{
    public class HCMSysEntry
    {
    }

    public class CmAccess
    {
        [Flags]
        public enum Option : uint
        {
            CM_ACCESS_FORCE = 0x1,
            CM_ACCESS_NOUSERLIMIT = 0x2,
            CM_ACCESS_USE_REDIRECTION = 0x4
        }

        public Option Ctrl;
        public uint FirmCode;
        public uint ProductCode;
        public CmBoxInfo BoxInfo = new CmBoxInfo();
    }

    public class CmAccess2
    {
        public CmAccess.Option Ctrl;
        public ushort BoxMask;
        public uint SerialNumber;
    }

    public class CmBoxInfo
    {
        public ushort BoxMask;
        public uint SerialNumber;
        public uint MajorVersion;
        public uint MinorVersion;
    }

    public struct CmTime
    {
        public uint SecondsSince01_01_2000;
        public uint Year;
        public uint Month;
        public uint Day;
        public uint Hours;
        public uint Minutes;
        public uint Seconds;
    }

    public class CmBoxEntry2
    {
        public uint ProductCode;
        public int FirmAccessCounter;
        public string FirmItemText;
        public ulong SetPios;
        public uint UnitCounter;
        public uint LicenseQuantity;
        public uint UsagePeriodLifeTime;
        public CmTime UsagePeriodStartTime;
        public CmTime ExpirationTime;
        public CmTime ActivationTime;
    }

    public class CmEntryData
    {
        public uint Ctrl;
        public uint DataLen;
        public byte[] Data;
    }

    public class CmVersion
    {
        public uint Version;
        public uint SubVersion;
    }

    // One licence container named in the answer to a remote update.
    public class CmFas
    {
        public ushort Mask;
        public uint Serial;
    }
}
