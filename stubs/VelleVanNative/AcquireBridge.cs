/*
 * Stands in for the native side of the acquisition displays: the core's display interfaces
 * (IAcquireDisplay, SiIImageDisplay) and the bridge's native classes that implement them for a GUI
 * display (SiCAcquireDisplayImpl, SiCImageDisplayImpl) or hand displays to the core's acquisition
 * source (SiCAcquireDisplaySourceImpl). A display implementation keeps a GCHandle of the managed
 * display it was built for; the sizes are those SiCAPIAcquireDisplayManager.CItem allocates.
 */
using System;
using System.Runtime.InteropServices;
using msclr.interop;

namespace VelleVan.Acquire
{
    /// <summary>The core's interface of an acquisition display.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct IAcquireDisplay
    {
    }

    /// <summary>The core's interface of an image display.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SiIImageDisplay
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal unsafe struct SiCImageDisplayImpl
    {
        internal IntPtr m_hImageDisplay;

        /// <summary>Constructor: binds the block to the managed display; returns the block.</summary>
        internal SiCImageDisplayImpl* _SiCImageDisplayImpl_CBridge(SiIAPIImageDisplay clrImageDisplay)
        {
            m_hImageDisplay = NativeData.Wrap(clrImageDisplay);
            fixed (SiCImageDisplayImpl* self = &this)
            {
                return self;
            }
        }

        /// <summary>Destructor: drops the managed display.</summary>
        internal void _vDestroy()
        {
            NativeData.Release(ref m_hImageDisplay);
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 160)]
    internal unsafe struct SiCAcquireDisplayImpl
    {
        internal IntPtr m_hAcquireDisplay;
        internal SiIImageDisplay* m_pImageDisplay;
        internal byte m_bIsLiveView;
        /// <summary>The acquisition's "get image" function, set by the core; null when none.</summary>
        internal IntPtr m_pfnGetImage;

        /// <summary>Constructor: binds the block to the managed display and its image display.</summary>
        internal SiCAcquireDisplayImpl* _SiCAcquireDisplayImpl_CBridge(bool isLiveView, SiIAPIAcquireDisplay clrAcquireDisplay, SiIImageDisplay* pImageDisplay)
        {
            m_bIsLiveView = isLiveView ? (byte)1 : (byte)0;
            m_hAcquireDisplay = NativeData.Wrap(clrAcquireDisplay);
            m_pImageDisplay = pImageDisplay;
            m_pfnGetImage = IntPtr.Zero;
            fixed (SiCAcquireDisplayImpl* self = &this)
            {
                return self;
            }
        }

        /// <summary>Asks the acquisition for an image; false when it has no image function.</summary>
        internal bool _cb_GetImageCallback()
        {
            if (m_pfnGetImage == IntPtr.Zero)
            {
                return false;
            }
            return ((delegate* unmanaged[Stdcall]<byte>)m_pfnGetImage)() != 0;
        }

        /// <summary>Destructor: drops the managed display.</summary>
        internal void _vDestroy()
        {
            NativeData.Release(ref m_hAcquireDisplay);
        }
    }

    /// <summary>The bridge's display source that the core's acquisition asks for displays.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct SiCAcquireDisplaySourceImpl
    {
        internal void* m_pImageCallback;

        internal void _cb_SetImageCallback(void* pImageCallback)
        {
            m_pImageCallback = pImageCallback;
        }
    }
}
