/*
 * One step of a VerticalNavigation: the name it draws and an optional image beside it, and the
 * list that holds the steps in order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace FSLib.Windows.Components
{
    /// <summary>
    /// 步骤信息
    /// </summary>
    public class StepInfo
    {
        /// <summary>
        /// 步骤名称
        /// </summary>
        [Description("步骤名称"), DisplayName("步骤名称")]
        public string Name { get; set; }

        /// <summary>
        /// 步骤图像
        /// </summary>
        [Description("步骤图像"), DisplayName("步骤图像")]
        public Image Image { get; set; }
    }

    /// <summary>
    /// 步骤列表
    /// </summary>
    public class StepCollection : List<StepInfo>
    {
    }
}
