/*
 * Declares the user32.dll calls that the controls make: sending a message to a window, reading a
 * window's client rectangle, the window that has the keyboard focus, and handing a message to its
 * window procedure.
 */
using System;
using System.Runtime.InteropServices;

namespace FSLib.Windows.Win32.UnsafeNativeMethods
{
    public class User32
    {
        private const string USER32_DLL = "user32.dll";

        [DllImport(USER32_DLL)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);
        [DllImport(USER32_DLL)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [DllImport(USER32_DLL)]
        public static extern int GetClientRect(IntPtr hWnd, ref RECT lpRect);
        [DllImport(USER32_DLL)]
        public static extern IntPtr GetFocus();
        [DllImport(USER32_DLL)]
        public static extern IntPtr DispatchMessage(ref MSG lpmsg);
    }

    /// <summary>
    /// Window message numbers.
    /// </summary>
    public class WM
    {
        public const int PAINT = 0x000F;
    }

    /// <summary>
    /// The Win32 MSG layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MSG
    {
        public IntPtr hwnd;
        public int message;
        public IntPtr wParam;
        public IntPtr lParam;
        public int time;
        public int pt_x;
        public int pt_y;

        public static MSG Create(System.Windows.Forms.Message m)
        {
            MSG msg = new MSG();
            msg.hwnd = m.HWnd;
            msg.message = m.Msg;
            msg.wParam = m.WParam;
            msg.lParam = m.LParam;
            return msg;
        }
    }
}
