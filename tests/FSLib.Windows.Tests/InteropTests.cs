/*
 * Win32 interop through the stand-in (FileIcon, DwmApi), the RECT layout and the dialog display
 * objects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FSLib.Windows.Dialogs;
using FSLib.Windows.Utils;
using FSLib.Windows.Win32.UnsafeNativeMethods;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class InteropTests
    {
        [Fact]
        public void FileIconSplitsQuotedPathAndIndexAndFindsNoIconsHere()
        {
            Icon icon = SystemIcons.Application;
            // The icon starts out non-null, so the null check below shows that GetIcon itself
            // returned null.
            string[] log = StubLog.Capture(() => icon = FileIcon.GetIcon(IntPtr.Zero, "\"/tmp/x.exe\",-2"));
            // The quoted path and the ",-2" suffix are split into a file name and an index, and
            // the negative index is passed on as given.
            Assert.Equal(new[] { "ExtractIconA file=\"/tmp/x.exe\" index=-2" }, log);
            Assert.Null(icon);
            Assert.Empty(FileIcon.GetIcons("/tmp/x.exe"));
            Assert.Equal(0, FileIcon.GetIconCountFromFile("/tmp/x.exe"));
        }

        // Mono 6.8 ignores PreserveSig = false, so the failing DWM calls raise nothing here.
        [Fact]
        public void DwmCompositionIsDisabled()
        {
            Assert.False(DwmApi.DwmIsCompositionEnabled());
        }

        [Fact]
        public void RectKeepsEdgesAndConvertsToSizeStringAndRectangle()
        {
            RECT r = RECT.FromXYWH(10, 20, 30, 40);
            Assert.Equal(40, r.right);
            // The edges are derived from the width and height: right = 10 + 30 = 40, bottom = 20 +
            // 40 = 60.
            Assert.Equal(60, r.bottom);
            Assert.Equal(new Size(30, 40), r.Size);
            // ToString gives x, y, width and height, not the right and bottom edges.
            Assert.Equal("10,20,30,40", r.ToString());
            Assert.Equal(new Rectangle(10, 20, 30, 40), r.ToRectangle());
        }

        [Fact]
        public void DisplayObjectsTakeTheirHeightFromBitmapArgumentOrFont()
        {
            Bitmap bmp = new Bitmap(10, 30);
            clsDisplayObject picture = new clsDisplayObject(bmp, HorizontalAlignment.Center);
            Assert.True(picture.IsBitmap);
            // A bitmap object takes its height from the bitmap: 30.
            Assert.Equal(30, picture.DisplayHeight);
            Assert.Equal(HorizontalAlignment.Center, picture.HorizontalAlignment);

            string file = Path.GetTempFileName();
            bmp.Save(file);
            // The last argument, 12, becomes the display height.
            clsDisplayObject loaded = new clsDisplayObject(file, 10, 12);
            Assert.Equal(12, loaded.DisplayHeight);
            // The loaded bitmap is disposed before the delete, since an image loaded from a file
            // can keep that file in use.
            loaded.Bitmap.Dispose();
            File.Delete(file);

            Font font = new Font(FontFamily.GenericSansSerif, 20, GraphicsUnit.Pixel);
            clsDisplayObject text = new clsDisplayObject("t", font, Brushes.Black, HorizontalAlignment.Right);
            Assert.False(text.IsBitmap);
            // A text object's height is the font's GetHeight truncated to an int.
            Assert.Equal((int)font.GetHeight(), text.DisplayHeight);
            Assert.Equal(HorizontalAlignment.Right, text.HorizontalAlignment);
            Font big = new Font(FontFamily.GenericSansSerif, 40, GraphicsUnit.Pixel);
            text.DisplayFont = big;
            // Changing DisplayFont recomputes the height from the new font.
            Assert.Equal((int)big.GetHeight(), text.DisplayHeight);
        }
    }
}
