/*
 * Reads the library's images from Properties/Resources.resx: the left navigation background and
 * one picture for each ImageType a ButtonExtend can show, looked up by the type's name.
 */
using System.Drawing;
using System.Resources;

namespace FSLib.Windows.Properties
{
    /// <summary>
    /// 类库的图像资源
    /// </summary>
    internal class Resources
    {
        private static ResourceManager _resourceManager;

        /// <summary>
        /// 此类使用的资源管理器
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("FSLib.Windows.Properties.Resources", typeof(Resources).Assembly);
                }
                return _resourceManager;
            }
        }

        /// <summary>
        /// 左侧导航区的背景图像
        /// </summary>
        internal static Bitmap updatebg
        {
            get { return (Bitmap)ResourceManager.GetObject("updatebg"); }
        }
    }
}
