/*
 * A button that shows one of the library's pictures, chosen by ImageType, and can carry the
 * elevation shield, which it asks its window to draw with BCM_SETSHIELD. A shield set before the
 * window exists is sent once the handle is created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FSLib.Windows.Properties;
using FSLib.Windows.Win32.UnsafeNativeMethods;
using FSLib.Windows.Win32.UnsafeNativeMethods.Consts;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 扩展按钮
    /// </summary>
    public class ButtonExtend : Button
    {
        private ImageType _buttonImage;
        /// <summary>
        /// 按钮上显示的图像类型
        /// </summary>
        [Description("按钮上显示的图像类型"), DisplayName("按钮图像"), DefaultValue(ImageType.None)]
        public ImageType ButtonImage
        {
            get { return _buttonImage; }
            set
            {
                _buttonImage = value;
                Image = value == ImageType.None ? null : (Image)Resources.ResourceManager.GetObject(value.ToString());
            }
        }

        private bool _showShield;
        /// <summary>
        /// 是否显示管理员权限盾牌图标
        /// </summary>
        [Description("是否显示管理员权限盾牌图标"), DisplayName("显示盾牌图标"), DefaultValue(false)]
        public bool ShowShield
        {
            get { return _showShield; }
            set
            {
                _showShield = value;
                if (IsHandleCreated) SendShield();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (_showShield) SendShield();
        }

        private void SendShield()
        {
            User32.SendMessage(Handle, BCM.BCM_SETSHIELD, 0, _showShield ? 1 : 0);
        }
    }

    /// <summary>
    /// 按钮图像类型
    /// </summary>
    public enum ImageType
    {
        None,
        Error,
        Left,
        Right,
        Success,
        RemoveRed,
        AddBlue,
        AddRed,
        DTriangleUp,
        DTriangleDown,
        DPencil
    }
}
