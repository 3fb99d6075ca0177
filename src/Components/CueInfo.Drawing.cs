/*
 * The image half of CueInfo's drawing: prepares the watermark image at the size it is drawn.
 */
using System.Drawing;
using FSLib.Windows.Win32.UnsafeNativeMethods;

namespace FSLib.Windows.Components
{
    public partial class CueInfo
    {
        /// <summary>
        /// Scales WaterMarkImage to WaterMarkImageSize, or keeps the image's own size when that is
        /// empty.
        /// </summary>
        private void CreateDrawImage(RECT rect)
        {
            Size size = _waterMarkImageSize.IsEmpty ? _waterMarkImage.Size : _waterMarkImageSize;
            _drawingImg = new Bitmap(_waterMarkImage, size);
        }
    }
}
