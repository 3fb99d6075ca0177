/*
 * Captures what the Win32 stand-in (stubs/win32) writes to the process's stderr while an action
 * runs: WIN32_STUB_LOG is set and file descriptor 2 is pointed at a temporary file for the time of
 * the call.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace FSLib.Windows.Tests
{
    internal static class StubLog
    {
        [DllImport("libc")]
        private static extern int dup(int fd);
        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);
        [DllImport("libc")]
        private static extern int close(int fd);
        [DllImport("libc")]
        private static extern int open(string path, int flags, int mode);

        private const int O_WRONLY = 1;
        private const int O_TRUNC = 0x200;

        public static string[] Capture(Action action)
        {
            string path = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("WIN32_STUB_LOG", "1");
            int saved = dup(2);
            int fd = open(path, O_WRONLY | O_TRUNC, 0);
            dup2(fd, 2);
            close(fd);
            try
            {
                action();
            }
            finally
            {
                dup2(saved, 2);
                close(saved);
                Environment.SetEnvironmentVariable("WIN32_STUB_LOG", null);
            }
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            File.Delete(path);
            return lines;
        }
    }
}
