/*
 * Side panel that hosts a VerticalNavigation component attached to this control. Nav exposes the
 * component for step setup, and NavigationLocation moves the point where it starts drawing.
 */
using System.Windows.Forms;
using FSLib.Windows.Components;
using System.Drawing;

namespace FSLib.Windows.Controls {
    /// <summary>
    /// 左边导航区
    /// </summary>
    public partial class LeftNav : UserControl {
        /// <summary>
        /// 构造
        /// </summary>
        public LeftNav() {
            InitializeComponent();
        }


        /// <summary>
        /// 导航
        /// </summary>
        public VerticalNavigation Nav {
            get { return nav; }
        }

        /// <summary>
        /// 导航的位置
        /// </summary>
        public Point NavigationLocation {
            // Passes straight through to the component; the designer sets it to (25, 30).
            get { return nav.StartLocation; }
            set { nav.StartLocation = value; }
        }
    }
}
