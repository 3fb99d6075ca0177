/*
 * The library's string table: the texts live in SR.resx and are read by key through one
 * ResourceManager. The SR attributes below take such a key, so designers and property grids show
 * the text.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace FSLib.Windows
{
    /// <summary>
    /// 字符串资源
    /// </summary>
    internal static class SR
    {
        private static readonly ResourceManager _resourceManager = new ResourceManager("FSLib.Windows.SR", typeof(SR).Assembly);

        /// <summary>
        /// 获得指定键的字符串
        /// </summary>
        public static string GetString(string name)
        {
            return _resourceManager.GetString(name);
        }

        public static string ConfigStorage_NoStorageDefined
        {
            get { return GetString("ConfigStorage_NoStorageDefined"); }
        }

        public static string CueInfo_TextImageAlignInvalid
        {
            get { return GetString("CueInfo_TextImageAlignInvalid"); }
        }
    }

    /// <summary>
    /// 以字符串资源键指定的描述
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute
    {
        public SRDescriptionAttribute(string key)
            : base(SR.GetString(key))
        {
        }
    }

    /// <summary>
    /// 以字符串资源键指定的显示名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    internal sealed class SRDisplayNameAttribute : DisplayNameAttribute
    {
        public SRDisplayNameAttribute(string key)
            : base(SR.GetString(key))
        {
        }
    }
}
