/*
 * Base for one page of a wizard. A page holds a data object, answers whether moving next, back or
 * cancelling is allowed, and hands its data on when it is left. By the doc comments' convention,
 * the object returned by GoNext or GoPrev is passed into the neighbour page's ShowFromPrev or
 * ShowFromNext, and ShowFromJump receives data when a page is entered directly. Pages raise the
 * Request events through the protected On methods to ask for navigation, and the EnabledChanged
 * events to report button-state changes. The generic subclass gives the same flow with the data
 * typed as T.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using FSLib.Windows.Dialogs;
using FSLib.Windows.Components;
namespace FSLib.Windows.Controls {
    /// <summary>
    /// 向导流程中的一页
    /// </summary>
    public partial class WizardPageBase : UserControl, IWizardWithEvents {
        /// <summary>
        /// 构造
        /// </summary>
        public WizardPageBase() {
            InitializeComponent();
        }

        /// <summary>
        /// 当前的数据对象
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// 显示在左侧导航中的步骤信息
        /// </summary>
        [Browsable(false)]
        public StepInfo StepInfo { get; set; }

        /// <summary>
        /// 当前页面可否转向下一页
        /// </summary>
        public virtual bool CheckCanNext() {
            // The default allows moving on. A page with required input can override this to return
            // false until the input is complete.
            return true;
        }

        /// <summary>
        /// 当前页面可否转向上一页
        /// </summary>
        public virtual bool CheckCanPrev() {
            return true;
        }

        /// <summary>
        /// 当前页面可否取消操作
        /// </summary>
        public virtual bool CheckCanCancel() {
            return true;
        }

        /// <summary>
        /// 转入下一页
        /// </summary>
        /// <returns><b>Data对象</b>[约定]用于传入下一页面的数据</returns>
        public virtual object GoNext() {
            // By default the same object is passed along unchanged, so consecutive pages share and
            // edit one data instance unless an override returns another.
            return Data;
        }

        /// <summary>
        /// 转入上一页
        /// </summary>
        /// <returns><b>Data对象</b>[约定]用于传入上一页面的数据</returns>
        public virtual object GoPrev() {
            return Data;
        }
        /// <summary>
        /// 从下一页转入此页面
        /// </summary>
        /// <param name="param"></param>
        public virtual void ShowFromNext(object param) {
            // Each entry point replaces Data with whatever is passed in, including null.
            Data = param;
        }
        /// <summary>
        /// 从上一页转入此页面
        /// </summary>
        /// <param name="param"></param>
        public virtual void ShowFromPrev(object param) {
            Data = param;
        }
        /// <summary>
        /// 从外部转入此页面
        /// </summary>
        /// <param name="param"></param>
        /// <remarks>在跳转页面时，所传入的对象</remarks>
        public virtual void ShowFromJump(object param) {
            Data = param;
        }

        /// <summary>
        /// Occurs on Request go to the page after this.
        /// </summary>
        public event EventHandler RequestGoNext;
        /// <summary>
        /// Invokes the RequestGoNext event.
        /// </summary>
        protected virtual void OnRequestGoNext() {
            if (RequestGoNext != null) {
                // Protected, so only the page or a derived page can raise it. Handlers run
                // synchronously before this method returns.
                RequestGoNext(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs on Request go to the page Precursory this.
        /// </summary>
        public event EventHandler RequestGoPrev;
        /// <summary>
        /// Invokes the RequestGoPrev event.
        /// </summary>
        protected virtual void OnRequestGoPrev() {
            if (RequestGoPrev != null) {
                RequestGoPrev(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs on Request Cancel.
        /// </summary>
        public event EventHandler RequestCancel;
        /// <summary>
        /// Invokes the RequestCancel event.
        /// </summary>
        protected virtual void OnRequestCancel() {
            if (RequestCancel != null) {
                RequestCancel(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs on when Next Enabled Changed.
        /// </summary>
        public event EventHandler NextEnabledChanged;
        /// <summary>
        /// Invokes the NextEnabledChanged event.
        /// </summary>
        protected virtual void OnNextEnabledChanged() {
            // The event carries plain EventArgs, so the new enabled state is not part of the event
            // itself.
            if (NextEnabledChanged != null) {
                NextEnabledChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs on when Prev Enabled Changed.
        /// </summary>
        public event EventHandler PrevEnabledChanged;
        /// <summary>
        /// Invokes the PrevEnabledChanged event.
        /// </summary>
        protected virtual void OnPrevEnabledChanged() {
            if (PrevEnabledChanged != null) {
                PrevEnabledChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Occurs on when CancelEnabledChagned.
        /// </summary>
        public event EventHandler CancelEnabledChagned;
        /// <summary>
        /// Invokes the CancelEnabledChagned event.
        /// </summary>
        protected virtual void OnCancelEnabledChagned() {
            if (CancelEnabledChagned != null) {
                CancelEnabledChagned(this, new EventArgs());
            }
        }

        /// <summary>
        /// 触发跳转页面事件
        /// </summary>
        public event EventHandler<PageJumpEventArgs> RequestJumpPage;
        /// <summary>
        /// Invokes the RequestJumpPage event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnRequestJumpPage(PageJumpEventArgs e) {
            // Unlike the other raisers, this one takes its event data from the caller and passes
            // it on as it is.
            if (RequestJumpPage != null)
                RequestJumpPage(this, e);
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        public virtual void Cancel() {

        }
        /// <summary>
        /// 完成整个向导的
        /// </summary>
        public virtual void Finish() {

        }

        /// <summary>
        /// 标题文字
        /// </summary>
        [DisplayName("标题文字")]
        [Description("标题文字")]
        public string HeaderText { get; set; }

        /// <summary>
        /// 右下角文字
        /// </summary>
        [Description("右下角文字")]
        [DisplayName("右下角文字")]
        public string FooterText { get; set; }

        /// <summary>
        /// 横幅图像
        /// </summary>
        [DisplayName("横幅图像")]
        [Description("横幅图像")]
        public Image HeaderImage { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        [Description("副标题")]
        [DisplayName("副标题")]
        public string StepDescription { get; set; }

    }

    /// <summary>
    /// 有类型的数据传递的向导页面
    /// </summary>
    public class WizardPageBase<T>:WizardPageBase where T:class {
        /// <summary>
        /// 当前的数据对象
        /// </summary>
        public new T Data {
            get {
                // Values are stored in the untyped base field, so both views share one value.
                // Reading returns null when the stored object is not a T, for example after the
                // base ShowFromNext(object) was given another type.
                return base.Data as T;
            }
            set {
                base.Data = value;
            }
        }




        /// <summary>
        /// 转入下一页
        /// </summary>
        /// <returns><b>Data对象</b>[约定]用于传入下一页面的数据</returns>
        public virtual new T GoNext() {
            // Hides the base GoNext rather than overriding it, so a caller holding a
            // WizardPageBase reference runs the base version. Both versions return the same stored
            // object, just typed differently.
            return Data;
        }

        /// <summary>
        /// 转入上一页
        /// </summary>
        /// <returns><b>Data对象</b>[约定]用于传入上一页面的数据</returns>
        public virtual new T GoPrev() {
            return Data;
        }
        /// <summary>
        /// 从下一页转入此页面
        /// </summary>
        /// <param name="param"></param>
        public virtual void ShowFromNext(T param) {
            // An overload beside the base ShowFromNext(object), not an override. The compiler
            // picks this one for a T argument and the base one for an object argument, and both
            // write the same field.
            Data = param;
        }
        /// <summary>
        /// 从外部转入此页面
        /// </summary>
        /// <param name="param"></param>
        /// <remarks>在跳转页面时，所传入的对象</remarks>
        public virtual void ShowFromJump(T param) {
            Data = param;
        }
        /// <summary>
        /// 从上一页转入此页面
        /// </summary>
        /// <param name="param"></param>
        public virtual void ShowFromPrev(T param) {
            Data = param;
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // WizardPageBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.Name = "WizardPageBase";
            this.Size = new System.Drawing.Size(1220, 827);
            this.ResumeLayout(false);

        }
    }
}
