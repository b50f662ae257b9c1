/*
 * Stands in for the member functions of the core's native data structures that the handlers,
 * managers and holders call (conversions to C structs and to managed values, destruction), and for
 * the native media block of the media player message. See NativeTwins.cs for the layouts.
 */
using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal partial struct SWorkIndicatorMsgData
    {
        internal VelleVan.Consts.SWorkIndicatorMsgData ToClr()
        {
            return (VelleVan.Consts.SWorkIndicatorMsgData)ToManaged();
        }
    }

    internal partial struct SiSMessageGUIShortcutActionData
    {
        internal SiSMessageGUIShortcutActionData toCSiSMessageGUIShortcutActionData()
        {
            return this;
        }
    }

    internal partial struct IxnoRexComCommonContext
    {
        internal IxnoRexComCommonContext toCIxnoRexComCommonContext()
        {
            return this;
        }
    }

    internal partial struct SiSStackOrderInfo
    {
        internal SiSStackOrderInfo toCSiSStackOrderInfo()
        {
            return this;
        }
    }

    internal partial struct SiSDMUMagazineType
    {
        internal SiSDMUMagazineType toCSiSDMUMagazineType()
        {
            return this;
        }
    }

    internal partial struct SiSMessageGUIMovingLegendData
    {
        internal VelleVan.Consts.SiSMessageGUIMovingLegendData GetData()
        {
            return (VelleVan.Consts.SiSMessageGUIMovingLegendData)ToManaged();
        }
    }

    internal partial struct SiSMessageGUIMediaPlayerData
    {
        /// <summary>Destructor: drops the managed value.</summary>
        internal void _vDestroy()
        {
            NativeData.Release(ref m_hManaged);
        }
    }

    /// <summary>Media block of the media player message.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SiSMessageGUIMediaData
    {
        internal SiSMessageGUIMediaPlayerData m_Player;

        internal SiSMessageGUIMediaPlayerDataClr _cb_GetDataClr()
        {
            return new SiSMessageGUIMediaPlayerDataClr(m_Player);
        }
    }

    /// <summary>The media player data on its way to managed code.</summary>
    internal struct SiSMessageGUIMediaPlayerDataClr
    {
        private readonly SiSMessageGUIMediaPlayerData m_Data;

        internal SiSMessageGUIMediaPlayerDataClr(SiSMessageGUIMediaPlayerData data)
        {
            m_Data = data;
        }

        internal VelleVan.Consts.SiSMessageGUIMediaPlayerData ToManaged()
        {
            return (VelleVan.Consts.SiSMessageGUIMediaPlayerData)m_Data.ToManaged();
        }
    }
}
