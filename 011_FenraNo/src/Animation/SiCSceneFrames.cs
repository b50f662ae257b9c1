/*
 * Holds the ordered images that SiCSceneControl shows in turn; the list starts empty rather than
 * null.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace FenraNo.Animation
{
    public class SiCSceneFrames
    {
        public List<BitmapImage> Frames { get; set; }

        public SiCSceneFrames()
        {
            Frames = new List<BitmapImage>();
        }
    }
}
