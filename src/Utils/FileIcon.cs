/*
 * Wraps shell and user icon calls and builds managed icons from icons stored in a file. GetIcons
 * counts the icons, extracts all large and small handles in one call, then clones each into a
 * managed Icon and destroys the native handle, so the returned pairs own their own copies. GetIcon
 * parses a path with an optional comma index and goes through GetIconByIndex, which clones one
 * extracted handle the same way. Handles cross the native boundary as IntPtr.
 */
using System;
using System.Collections.Generic;

using System.Runtime.InteropServices; //used for DllImport
using System.Drawing;


namespace FSLib.Windows.Utils {
    /// <summary>
    /// 与文件相关的图标操作
    /// </summary>
    
    public class FileIcon {

        /// <summary>
        /// 自文件获取图标
        /// </summary>
        /// <param name="lpszFile"></param>
        /// <param name="nIconIndex"></param>
        /// <param name="phiconLarge"></param>
        /// <param name="phiconSmall"></param>
        /// <param name="nIcons"></param>
        /// <returns></returns>
        /// <remarks>
        /// This functions extracts the Count of Icons and returns them in the ByRef Parameters phiconSmall and phiconLarge
        /// nIcons specifies how many Icons should be returned...
        /// </remarks>
        [DllImport("Shell32.dll", EntryPoint = "ExtractIconExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int ExtractIconEx(string lpszFile, int nIconIndex, ref IntPtr phiconLarge, ref IntPtr phiconSmall, int nIcons);

        /// <summary>
        /// 退出时释放图标
        /// </summary>
        /// <param name="hIcon"></param>
        /// <returns></returns>
        /// <remarks>
        /// This function can be used to free the unused Icon-Handles so that the memory of them will be freed...
        /// if you don't use this function to destroy the Icon-Handles your Program will have huge problems with the 
        /// memory consumption (with each Icon nearly 2-4KBytes in memory if you don't use them...yep that's a lot! )
        /// </remarks>
        [DllImport("User32.DLL", EntryPoint = "DestroyIcon", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// 取系统库存对象
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", EntryPoint = "GetStockObject", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int GetStockObject(int nIndex);

        /// <summary>
        /// 绘制图像
        /// </summary>
        /// <param name="hdc"></param>
        /// <param name="xLeft"></param>
        /// <param name="yTop"></param>
        /// <param name="hIcon"></param>
        /// <param name="cxWidth"></param>
        /// <param name="cyWidth"></param>
        /// <param name="istepIfAniCur"></param>
        /// <param name="hbrFlickerFreeDraw"></param>
        /// <param name="diFlags"></param>
        /// <returns></returns>
        [DllImport("User32.DLL", EntryPoint = "DrawIconEx", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern int DrawIconEx(int hdc, int xLeft, int yTop, int hIcon, int cxWidth,
        int cyWidth, int istepIfAniCur, int hbrFlickerFreeDraw, int diFlags);

        /// <summary>
        /// 取图标
        /// </summary>
        /// <param name="hInst"></param>
        /// <param name="lpszExeFileName"></param>
        /// <param name="nIconIndex"></param>
        /// <returns></returns>
        [DllImport("Shell32.dll", EntryPoint = "ExtractIconA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);


        /// <summary>
        /// 取图标的个数
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static int GetIconCountFromFile(string filename) {
            try {
                IntPtr large = IntPtr.Zero, small = IntPtr.Zero;
                // An index of -1 asks for the file's icon count rather than the icons themselves.
                return ExtractIconEx(filename, -1, ref large, ref small, 0);
            } catch (System.Exception) {
                // Any exception from the native call is reported as zero icons.
                return 0;
            }

        }

        /// <summary>
        /// 取图标
        /// </summary>
        /// <param name="instanceHandle"></param>
        /// <param name="filename"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static Icon GetIconByIndex(IntPtr instanceHandle, string filename, int index) {
            IntPtr handle = ExtractIcon(instanceHandle, filename, index);

            // Zero means no icon was extracted for that file and index, and 1 that the file is not
            // an executable, DLL or icon file.
            if (handle == IntPtr.Zero || handle == new IntPtr(1)) {
                return null;
            } else {
                // Cloned and then destroyed as in GetIcons, so the returned Icon owns its handle.
                Icon ico = (Icon)Icon.FromHandle(handle).Clone();
                DestroyIcon(handle);
                return ico;
            }

        }

        /// <summary>
        /// 从指定文件获取图标
        /// </summary>
        /// <param name="instanceHandle"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static Icon GetIcon(IntPtr instanceHandle, string icon) {
            int n = 0;
            if (string.IsNullOrEmpty(icon)) return null;
            // A trailing ",number" counts as an index only when the last comma comes after the
            // last dot and the rest parses. For example, "C:\app.exe",-2 gives the path C:\app.exe
            // and index -2, which asks for the icon whose resource identifier is 2, once the
            // quotes are trimmed.
            if (icon.LastIndexOf(".") < icon.LastIndexOf(",")
                && Int32.TryParse(icon.Substring(icon.LastIndexOf(",") + 1), out n)) {
                icon = icon.Substring(0, icon.LastIndexOf(","));
            }
            // Without a parsable index, n stays 0, which selects the file's first icon.
            // Surrounding quotes are removed only after the index is cut off, so a quoted path
            // followed by an index still resolves.
            return GetIconByIndex(instanceHandle, icon.Trim('"'), n);
        }

        /// <summary>
        /// 取得文件的ICON列表
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static List<IconPair> GetIcons(String filename) {


            List<IconPair> icons = new List<IconPair>();

            int n = GetIconCountFromFile(filename);//取得图标个数
            // Sized to the count so that the native call can write n handles into each array,
            // starting at the element passed by ref.
            IntPtr[] largeIconHandles = new IntPtr[n];
            IntPtr[] smallIconHandles = new IntPtr[n];
            try {
                // Passing element 0 by ref hands over the address of the array's start, and the
                // return value replaces n with the number actually extracted. When the count was
                // 0, indexing element 0 of the empty arrays throws, and the catch turns that into
                // an empty result.
                n = ExtractIconEx(filename, 0, ref largeIconHandles[0], ref smallIconHandles[0], n);//取图标列表
            } catch (Exception) {
                n = 0;
            }
            
            // Handles are read only when the extracted count fits within the arrays.
            if (n <= largeIconHandles.Length) {
                for (int i = 0; i <= n - 1; i++) {
				    IconPair icon=new IconPair();
                    Icon ico = System.Drawing.Icon.FromHandle(largeIconHandles[i]);
                    // Cloning gives a managed Icon with its own handle, so the native handle can
                    // be destroyed at once while the pair stays usable.
                    icon.LargeIcon =(Icon) ico.Clone();
                    DestroyIcon(largeIconHandles[i]);//clone后释放
                    ico = System.Drawing.Icon.FromHandle(smallIconHandles[i]);
                    icon.SmallIcon = (Icon)ico.Clone();
                    DestroyIcon(smallIconHandles[i]); //清除图标资源（大图与小图）    
                    icons.Add(icon);
                }
            }
            
			return icons;
          
        }

        /// <summary>
        /// 小图与大图成对的类
        /// </summary>
        public class IconPair {
        /// <summary>
        /// Each field holds a cloned icon that belongs to the caller.
        /// </summary>
        public System.Drawing.Icon LargeIcon;
            public System.Drawing.Icon SmallIcon;
            public IconPair(){}
        }
    }
}
