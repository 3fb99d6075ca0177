/*
 * What the wizard dialog asks of one page: whether it may move, the data it hands on when left,
 * how it is entered, the finishing and cancelling calls, and the texts and image the dialog shows
 * for it. IWizardWithEvents adds the events through which a page asks the wizard to move, finish or
 * cancel, or to read its button states again.
 */
using System;
using System.Drawing;
using FSLib.Windows.Components;

namespace FSLib.Windows.Dialogs
{
    /// <summary>
    /// 向导中的一个步骤
    /// </summary>
    public interface IWizard
    {
        /// <summary>
        /// 显示在左侧导航中的步骤信息
        /// </summary>
        StepInfo StepInfo { get; }
        /// <summary>
        /// 当前页面可否转向下一页
        /// </summary>
        bool CheckCanNext();
        /// <summary>
        /// 当前页面可否转向上一页
        /// </summary>
        bool CheckCanPrev();
        /// <summary>
        /// 当前页面可否取消操作
        /// </summary>
        bool CheckCanCancel();
        /// <summary>
        /// 转入下一页，返回传入下一页面的数据
        /// </summary>
        object GoNext();
        /// <summary>
        /// 转入上一页，返回传入上一页面的数据
        /// </summary>
        object GoPrev();
        /// <summary>
        /// 从下一页转入此页面
        /// </summary>
        void ShowFromNext(object param);
        /// <summary>
        /// 从上一页转入此页面
        /// </summary>
        void ShowFromPrev(object param);
        /// <summary>
        /// 从外部转入此页面
        /// </summary>
        void ShowFromJump(object param);
        /// <summary>
        /// 完成整个向导
        /// </summary>
        void Finish();
        /// <summary>
        /// 取消操作
        /// </summary>
        void Cancel();
        /// <summary>
        /// 标题文字
        /// </summary>
        string HeaderText { get; }
        /// <summary>
        /// 右下角文字
        /// </summary>
        string FooterText { get; }
        /// <summary>
        /// 副标题
        /// </summary>
        string StepDescription { get; }
        /// <summary>
        /// 横幅图像
        /// </summary>
        Image HeaderImage { get; }
    }

    /// <summary>
    /// 可以通过事件控制向导的步骤
    /// </summary>
    public interface IWizardWithEvents : IWizard
    {
        event EventHandler CancelEnabledChagned;
        event EventHandler NextEnabledChanged;
        event EventHandler PrevEnabledChanged;
        event EventHandler RequestCancel;
        event EventHandler RequestGoNext;
        event EventHandler RequestGoPrev;
        event EventHandler<PageJumpEventArgs> RequestJumpPage;
    }

    /// <summary>
    /// 请求跳转页面的事件数据
    /// </summary>
    public class PageJumpEventArgs : EventArgs
    {
        public PageJumpEventArgs(int destinationPageIndex)
        {
            DestinationPageIndex = destinationPageIndex;
        }

        /// <summary>
        /// 要跳转到的页面索引
        /// </summary>
        public int DestinationPageIndex { get; private set; }
    }
}
