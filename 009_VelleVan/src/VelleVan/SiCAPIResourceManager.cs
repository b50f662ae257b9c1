/*
 * Converts between native GDI bitmap handles and WPF bitmaps and holds a resource dictionary, all
 * through one instance created when the class is first used. CreateBitmapSource and
 * CreateWritableBitmap turn a handle into WPF images, and CreateDHBITMAP goes the other way,
 * copying a BitmapImage into a new handle. The dictionary starts empty and is handed out by
 * reference, so every caller shares the same one.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VelleVan
{
  public sealed class SiCAPIResourceManager : IDisposable
  {
    protected bool m_bInited;
    protected ResourceDictionary m_dictRes;

    /// <summary>
    /// The static readonly initializer runs once when the type is initialized, so Instance never
    /// returns null and needs no lock.
    /// </summary>
    private static readonly SiCAPIResourceManager instance = new SiCAPIResourceManager();

    //----------------------------------------------------------------------
    private SiCAPIResourceManager()
    {
      m_bInited = false;
      m_dictRes = new ResourceDictionary();
    }
    //----------------------------------------------------------------------
    public static SiCAPIResourceManager Instance
    {
      get
      {
        return instance;
      }
    }
    //----------------------------------------------------------------------
    private void ReleaseResources()
    {
      return;
    }
    //----------------------------------------------------------------------
    public bool IsInited()
    {
      return m_bInited;
    }
    //----------------------------------------------------------------------
    public BitmapSource CreateBitmapSource(IntPtr hBmpPtr)
    {
      // An empty rectangle selects the whole source bitmap; the pixels are copied, so the caller
      // still owns the handle and must release it.
      Int32Rect bitmapRect = Int32Rect.Empty;
      BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBmpPtr, IntPtr.Zero, bitmapRect, BitmapSizeOptions.FromEmptyOptions());
      // A frozen bitmap can be read from any thread; if it cannot be frozen in place, a frozen
      // copy replaces it.
      if (bitmapSource != null && !bitmapSource.IsFrozen)
      {
        if (bitmapSource.CanFreeze)
        {
          bitmapSource.Freeze();
        }
        else
        {
          bitmapSource = (BitmapSource)bitmapSource.GetCurrentValueAsFrozen();
        }
      }
      return bitmapSource;
    }
    //----------------------------------------------------------------------
    public WriteableBitmap CreateWritableBitmap(IntPtr hBmpPtr)
    {
      Int32Rect bitmapRect = Int32Rect.Empty;
      // Not frozen, so the result stays writable and tied to the thread that created it.
      return new WriteableBitmap(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBmpPtr, IntPtr.Zero, bitmapRect, BitmapSizeOptions.FromEmptyOptions()));
    }
    //-----------------------------------------------------------------------------
    public ResourceDictionary GetResourceDictionary()
    {
      return m_dictRes;
    }
    //----------------------------------------------------------------------
    protected unsafe HBITMAP__* CreateDHBITMAP(BitmapImage img)
    {
      if (img == null)
      {
        return null;
      }
      // Freezes the caller's image when possible, which leaves that image read-only afterwards.
      if (img.CanFreeze)
      {
        img.Freeze();
      }

      WriteableBitmap pb = null;
      try
      {
        // create a converted clone of the source, if the source image has a different format
        PixelFormat desiredFormat = PixelFormats.Pbgra32;
        // Pbgra32 has the same premultiplied blue, green, red, alpha layout as Format32bppPArgb
        // below, so the GDI+ wrapper reads the pixels correctly.
        if (img.Format != desiredFormat)
        {
          FormatConvertedBitmap convertedImage = new FormatConvertedBitmap();
          convertedImage.BeginInit();
          convertedImage.Source = img;
          convertedImage.DestinationFormat = desiredFormat;
          convertedImage.EndInit();
          pb = new WriteableBitmap(convertedImage);
        }
        else
        {
          pb = new WriteableBitmap(img);
        }

        // Lock keeps the back buffer address fixed while the GDI+ bitmap wraps that memory without
        // copying it.
        pb.Lock();

        int width = pb.PixelWidth;
        int height = pb.PixelHeight;
        int stride = pb.BackBufferStride;
        IntPtr buffer = pb.BackBuffer;

        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, stride, System.Drawing.Imaging.PixelFormat.Format32bppPArgb, buffer);

        HBITMAP__* hresult = null;
        System.Drawing.Color blank = System.Drawing.Color.Transparent;
        // GetHbitmap makes a separate GDI bitmap with its own pixel copy, so the wrapper can be
        // disposed and the buffer unlocked; the caller owns the returned handle.
        IntPtr hbPtr = bitmap.GetHbitmap(blank);
        HBITMAP__* resultbmp = (HBITMAP__*)hbPtr.ToPointer();
        bitmap.Dispose();
        bitmap = null;
        if (resultbmp != null)
        {
          hresult = resultbmp;
        }
        return hresult;
      }
      finally
      {
        if (pb != null)
        {
          pb.Unlock();
        }
      }
    }
    //----------------------------------------------------------------------
    private void Dispose(bool disposing)
    {
      this.ReleaseResources();
    }
    //----------------------------------------------------------------------
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
  }
}
