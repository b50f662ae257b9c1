using System.Windows.Controls;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// The image element of FenraNo's controls (the image part of <see cref="SiCImageViewer"/> and the icon of
    /// <see cref="SiCDataGridIconColumn"/>): a plain <see cref="Image"/> under FenraNo's own type, so that styles
    /// and templates can address it apart from other images.
    /// </summary>
    public class SiCImage : Image
    {
    }
}
