/*
 * Win32 layouts that DwmApi's imports take. They are classes with sequential layout, so passing one
 * by value hands the native function a pointer to it.
 */
using System;
using System.Runtime.InteropServices;

namespace FSLib.Windows.Win32.UnsafeNativeMethods
{
    [StructLayout(LayoutKind.Sequential)]
    public class DWM_BLURBEHIND
    {
        public int dwFlags;
        public bool fEnable;
        public IntPtr hRgnBlur;
        public bool fTransitionOnMaximized;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MARGINS
    {
        public int cxLeftWidth;
        public int cxRightWidth;
        public int cyTopHeight;
        public int cyBottomHeight;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class DWM_THUMBNAIL_PROPERTIES
    {
        public int dwFlags;
        public RECT rcDestination;
        public RECT rcSource;
        public byte opacity;
        public bool fVisible;
        public bool fSourceClientAreaOnly;
    }
}
