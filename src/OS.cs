/*
 * Facts about the running operating system.
 */
using System;

namespace FSLib.Windows
{
    /// <summary>
    /// 操作系统信息
    /// </summary>
    public static class OS
    {
        /// <summary>
        /// 当前系统的主版本号
        /// </summary>
        public static int OSMajorVersion
        {
            get { return Environment.OSVersion.Version.Major; }
        }
    }
}
