/*
 * Base of the owner-drawn list view sub-items: a sub-item that draws itself from x onward and
 * returns where the next drawing may begin, and carries a value of its own beside its text.
 */
using System.Windows.Forms;

namespace FSLib.Windows.Controls
{
    public abstract class EXListViewSubItemAB : ListViewItem.ListViewSubItem
    {
        /// <summary>
        /// 子项关联的值
        /// </summary>
        public string MyValue { get; set; }

        /// <summary>
        /// 绘制子项，返回下一个绘制位置的 x 坐标
        /// </summary>
        public abstract int DoDraw(DrawListViewSubItemEventArgs e, int x, EXColumnHeader ch);
    }
}
