/*
 * Serializable types for adding a device. Three small items each describe one interface, COM port
 * or baud rate. SiSAddDeviceInfo gathers lists of those items with a network host, a port and two
 * validity flags, and SiSAddDeviceInfoResponse carries the chosen interface, serial and network
 * settings back.
 */
using VelleVan.Consts;
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSInterfaceDescItem : SiSListItemInfoBase
    {
        public SiEInterfaces m_eInterface;
    }

    [Serializable]
    public class SiSComPortDescItem : SiSListItemInfoBase
    {
        public string m_sComPort;
    }

    [Serializable]
    public class SiSBaudRateDescItem : SiSListItemInfoBase
    {
        public uint m_uiBaudRate;
    }

    [Serializable]
    [SiCGenerateViewModel]
    public class SiSAddDeviceInfo : SiSListItemInfoBase
    {
        public List<SiSInterfaceDescItem> m_InterfacesList;

        public List<SiSComPortDescItem> m_ComPortsList;

        public List<SiSBaudRateDescItem> m_BaudRatesList;

        public string m_sNetworkHost;

        public uint m_uiNetworkPort;

        public bool m_bNetworkHostValid;

        public bool m_bNetworkPortValid;

        /// <summary>
        /// The port starts at 0 and both validity flags at false; the three lists stay null until
        /// assigned.
        /// </summary>
        public SiSAddDeviceInfo()
        {
            m_uiNetworkPort = 0u;
            m_bNetworkHostValid = false;
            m_bNetworkPortValid = false;
        }
    }

    [Serializable]
    public class SiSAddDeviceInfoResponse
    {
        public SiEInterfaces m_eInterface;

        public string m_sSerialPort;

        public uint m_uiSerialBaudrate;

        public string m_sNetworkHost;

        public uint m_uiNetworkPort;

        /// <summary>
        /// Every field starts at an ignore value: eI_Ignore, the "##ignore##" string or 0. Unset
        /// fields therefore hold that value rather than null.
        /// </summary>
        public SiSAddDeviceInfoResponse()
        {
            m_eInterface = SiEInterfaces.eI_Ignore;
            string sIgnore = "##ignore##";
            m_sSerialPort = sIgnore;
            m_uiSerialBaudrate = 0u;
            m_sNetworkHost = sIgnore;
            m_uiNetworkPort = 0u;
        }
    }
}
