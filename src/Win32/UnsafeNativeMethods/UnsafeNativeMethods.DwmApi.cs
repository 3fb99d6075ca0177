/*
 * Declares the desktop window manager calls in dwmapi.dll for blur-behind, extending the frame
 * into the client area, querying and toggling composition, reading the colorization colour, and
 * registering and updating live thumbnails, along with the window message and hit-test constants
 * that go with them. Every import uses PreserveSig = false, so a failing HRESULT is raised as an
 * exception and a trailing out parameter becomes the managed return value.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace FSLib.Windows.Win32.UnsafeNativeMethods
{
	public class DwmApi
	{
		private const string DWMAPI_DLL = "dwmapi.dll";
		/// <summary>
		/// The composition-changed message, the non-client hit-test message and the client-area
		/// hit-test result.
		/// </summary>
		public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
		public const int WM_NCHITTEST = 0x84;
		public const int HTCLIENT = 1;
		[DllImport(DWMAPI_DLL, PreserveSig = false)]
        public static extern void DwmEnableBlurBehindWindow(IntPtr hWnd, DWM_BLURBEHIND pBlurBehind);
		[DllImport(DWMAPI_DLL, PreserveSig = false)]
        public static extern void DwmExtendFrameIntoClientArea(IntPtr hWnd, MARGINS pMargins);
        [DllImport(DWMAPI_DLL, PreserveSig = false)]
		public static extern bool DwmIsCompositionEnabled();
        [DllImport(DWMAPI_DLL, PreserveSig = false)]
        public static extern void DwmEnableComposition(bool bEnable);
        [DllImport(DWMAPI_DLL, PreserveSig = false)]
        public static extern void DwmGetColorizationColor([System.Runtime.InteropServices.Out] out int pcrColorization,[MarshalAs(UnmanagedType.Bool)][System.Runtime.InteropServices.Out] out bool pfOpaqueBlend);
        
        /// <summary>
        /// The returned thumbnail handle is what DwmUpdateThumbnailProperties,
        /// DwmQueryThumbnailSourceSize and DwmUnregisterThumbnail take.
        /// </summary>
        [DllImport(DWMAPI_DLL,PreserveSig=false)]
        public static extern IntPtr DwmRegisterThumbnail(IntPtr dest,IntPtr source);
        [DllImport(DWMAPI_DLL,PreserveSig=false)]
        public static extern void DwmUnregisterThumbnail(IntPtr hThumbnail);
        [DllImport(DWMAPI_DLL,PreserveSig=false)]
        public static extern void DwmUpdateThumbnailProperties(IntPtr hThumbnail,DWM_THUMBNAIL_PROPERTIES props);
        [DllImport(DWMAPI_DLL, PreserveSig = false)]
        public static extern void DwmQueryThumbnailSourceSize(IntPtr hThumbnail, out System.Drawing.Size size);
	}
}
