/*
 * Window system-command codes for WM_SYSCOMMAND messages, held as static fields.
 */
namespace FSLib.Windows.Win32.UnsafeNativeMethods.Consts
{
    public class SysCommand
    {
        public SysCommand()
        {
        }

        public static readonly int SC_MINIMIZE = 0xF020;
        public static readonly int SC_MONITORPOWER = 0xF170;
    }
}
