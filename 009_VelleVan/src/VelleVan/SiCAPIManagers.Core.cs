/*
 * The parts of the three request managers that hand their request proxy to the core: the core
 * calls ConvertAndForwardRequestToGui through the function pointer, with its native request data.
 * The GCHandle keeps the proxy delegate alive while the core holds the pointer; Cleanup frees it.
 */
using System.Runtime.InteropServices;

namespace VelleVan
{
    public sealed partial class SiCAPIDialogManager
    {
        private unsafe delegate int RequestProxy(msclr.interop.SiSDialogInfo* data);

        private unsafe void RegisterCallbackWithCore()
        {
            if (!m_callbackHandle.IsAllocated)
            {
                RequestProxy proxy = ConvertAndForwardRequestToGui;
                m_callbackHandle = GCHandle.Alloc(proxy);
                SiCRTCore.RegisterRequestCallback(typeof(msclr.interop.SiSDialogInfo), Marshal.GetFunctionPointerForDelegate(proxy));
            }
        }
    }

    public sealed partial class SiCAPIMessageBoxRegistryManager
    {
        private unsafe delegate Consts.EMessageBoxResult RequestProxy(msclr.interop.SiSMessageBoxData* data);

        private unsafe void RegisterCallbackWithCore()
        {
            if (!m_callbackHandle.IsAllocated)
            {
                RequestProxy proxy = ConvertAndForwardRequestToGui;
                m_callbackHandle = GCHandle.Alloc(proxy);
                SiCRTCore.RegisterRequestCallback(typeof(msclr.interop.SiSMessageBoxData), Marshal.GetFunctionPointerForDelegate(proxy));
            }
        }
    }

    public sealed partial class SiCAPIWorkIndicatorManager
    {
        private unsafe delegate void RequestProxy(msclr.interop.SWorkIndicatorMsgData* data);

        private unsafe void RegisterCallbackWithCore()
        {
            if (!m_callbackHandle.IsAllocated)
            {
                RequestProxy proxy = ConvertAndForwardRequestToGui;
                m_callbackHandle = GCHandle.Alloc(proxy);
                SiCRTCore.RegisterRequestCallback(typeof(msclr.interop.SWorkIndicatorMsgData), Marshal.GetFunctionPointerForDelegate(proxy));
            }
        }
    }
}
