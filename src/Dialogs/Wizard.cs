/*
 * Hosts a sequence of IWizard pages, which must also be controls, and shows one at a time in the
 * right panel of bodySpliter while leftNav mirrors the step list and the bottom buttons move
 * between pages. AddStep registers pages, and for pages raising IWizardWithEvents events it wires
 * those events to the same navigation paths the buttons use. Every move goes through the
 * CurrentStepIndex setter, which asks the leaving page for permission and stores its GoPrev or
 * GoNext result in PageData. The setter then hands PageData to the arriving page and refreshes the
 * buttons, footer and title. Finish and Cancel walk every step in the order added, then close the
 * form with a dialog result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FSLib.Windows.Controls;
using FSLib.Windows.Dialogs;
using FSLib.Windows.Components;
namespace FSLib.Windows.Dialogs
{
    /// <summary>
    /// 多步骤向导窗口
    /// </summary>
    public class Wizard : Form
    {
        /// <summary>
        /// Pages in the order they were added, and a page's position here is its step index.
        /// leftNav only receives StepInfo for pages that have one, so the two lists can differ in
        /// length.
        /// </summary>
        private List<IWizard> _steps;

        private IContainer components = null;
        private Panel pBottom;
        private ButtonExtend btnCancel;
        private ButtonExtend btnPrev;
        private ButtonExtend btnNext;
        private Label lblFoot;
        private GroupBox groupBox2;
        private LeftNav leftNav;
        /// <summary>
        /// The top row is the header banner area and the bottom row holds bodySpliter; ShowHeader
        /// and HeaderHeight work through its collapsed state and SplitterDistance.
        /// </summary>
        protected SplitContainer mainSpliter;
        /// <summary>
        /// The left panel holds leftNav and the right panel holds only the current page; the setter
        /// and Finish treat Controls[0] of the right panel as the page being shown.
        /// </summary>
        protected SplitContainer bodySpliter;

        /// <summary>
        /// 初始化Wizard类的实例。
        /// </summary>
        public Wizard()
        {
            InitializeComponent();
            _steps = new List<IWizard>();
            // -1 means no page is shown yet, so a first assignment of 0 is not skipped as
            // unchanged and counts as a forward move from the previous step.
            _currentStepIndex = -1;
            Load += (s, e) => //初始化应用左上角文本
            {
                // The title is read from AppText at load time, so AppText may be set any time
                // after construction.
                this.Text = AppText;
                // 当当前步骤索引没有初始化，且当前有多步骤的情况下，直接显示第一步。
                if (this.bodySpliter.Panel2.Controls.Count == 0
                    && _steps.Count > 0)
                {
                    // Shows the first page on load when none was put in place before the form
                    // appeared; setting CurrentStepIndex earlier fills the panel and skips this
                    // branch.
                    this.CurrentStepIndex = 0;
                }
                else if (_steps.Count == 0)
                {
                    this.btnCancel.Enabled = this.btnNext.Enabled = this.btnPrev.Enabled = false;
                }
            };
            this.btnCancel.Click += (s, e) => Cancel();
            // There is no bounds check here, but the setter ignores negative values, so pressing
            // back on the first page does nothing.
            this.btnPrev.Click += (s, e) => CurrentStepIndex--;
            this.btnNext.Click += (s, e) =>
            {
                // On the last page the next button finishes instead: with three steps, index 2 is
                // not below 2, so Finish runs.
                if (CurrentStepIndex < _steps.Count - 1)
                {
                    CurrentStepIndex++;
                }
                else
                {
                    Finish();
                }
            };
        }
        /// <summary>
        /// 左侧背景图像
        /// </summary>
        [Description("左侧背景图像"), DisplayName("左侧背景图像")]
        public Image LeftImage
        {
            get { return leftNav.BackgroundImage; }
            set { leftNav.BackgroundImage = value; }
        }
        /// <summary>
        /// 左侧背景图像布局方式
        /// </summary>
        [Description("左侧背景图像布局方式"), DisplayName("左侧背景图像布局方式")]
        public ImageLayout LeftImageLayout
        {
            get { return leftNav.BackgroundImageLayout; }
            set { leftNav.BackgroundImageLayout = value; }
        }
        /// <summary>
        /// 标题信息
        /// </summary>
        [Description("标题信息"), DisplayName("标题信息")]
        public string AppText { get; set; }

        /// <summary>
        /// 获取或设置是否显示横幅
        /// </summary> 
        [Description("切换是否显示头部横幅"), DisplayName("是否显示头部横幅")]
        public virtual bool ShowHeader
        {
            get
            {
                return !mainSpliter.Panel1Collapsed;
            }
            set
            {
                // Returning early when nothing changes keeps the form from being resized twice by
                // the same height.
                if (mainSpliter.Panel1Collapsed == !value)
                {
                    return;
                }
                mainSpliter.Panel1Collapsed = !value;
                //根据控制头部横幅的显示状态来调整窗体的大小。
                if (value)
                {
                    // Grows or shrinks the window by the banner height so the body area keeps its
                    // size; with SplitterDistance 55, showing the header adds 55 pixels to the
                    // window height.
                    this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + mainSpliter.SplitterDistance);
                }
                else
                {
                    this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - mainSpliter.SplitterDistance);
                }
            }
        }
        /// <summary>
        /// 获取或设置横幅的高度
        /// </summary> 
        [Description("获得或设置横幅的高度"), DisplayName("横幅的高度")]
        public int HeaderHeight
        {
            get
            {
                return mainSpliter.SplitterDistance;
            }
            set
            {
                int oldHeight = mainSpliter.SplitterDistance;
                if (oldHeight == value)
                {
                    return;
                }
                mainSpliter.SplitterDistance = value;
                //调整窗体的大小
                this.Size = new Size(Width, Height + value - oldHeight);
            }
        }
        /// <summary>
        /// 获取或设置是否显示左侧导航
        /// </summary> 
        [Description("切换是否显示左侧导航"), DisplayName("是否显示左侧导航")]
        public bool ShowNavigation
        {
            get
            {
                return !this.bodySpliter.Panel1Collapsed;
            }
            set
            {
                this.bodySpliter.Panel1Collapsed = !value;
            }
        }
        /// <summary>
        /// 标题文字
        /// </summary> 
        [Description("标题文字"), DisplayName("标题文字")]
        public virtual string HeaderText { get; set; }
        /// <summary>
        /// 右下角文字
        /// </summary> 
        [Description("右下角文字"), DisplayName("右下角文字")]
        public virtual string FooterText
        {
            get
            {
                return lblFoot.Text;
            }
            set
            {
                lblFoot.Text = value;
            }
        }
        /// <summary>
        /// 横幅图像
        /// </summary> 
        [Description("横幅图像"), DisplayName("横幅图像")]
        public virtual Image HeaderImage { get; set; }
        /// <summary>
        /// 副标题
        /// </summary> 
        [Description("副标题"), DisplayName("副标题")]
        public virtual string StepDescription { get; set; }
        /// <summary>
        /// 当前的导航对象
        /// </summary>
        [Description("当前的导航对象"), DisplayName("当前的导航对象")]
        public VerticalNavigation Nav
        {
            get { return leftNav.Nav; }
        }
        /// <summary>
        /// 获得一个集合类，其中包含了当前向导对象所有的步骤
        /// </summary>
        protected List<IWizard> StepManager
        {
            get
            {
                // Returns the live list, so derived classes can index it by CurrentStepIndex, and
                // Finish and Cancel walk it directly.
                return _steps;
            }
        }
        /// <summary>
        /// 添加一个对象到当前的对象实例中
        /// </summary>
        /// <param name="page"></param>
        public void AddStep(IWizard page)
        {
            // Rejects null, a page already added, and a page that is not a control, because the
            // setter adds the page to a panel as a Control.
            if (page == null)
            {
                throw new ArgumentNullException();
            }

            if (_steps.Contains(page))
            {
                throw new ArgumentException("添加的已经在集合中");
            }
            if (!(page is Control))
            {
                throw new ArgumentException("要添加的控件必须是UI控件");
            }
            this._steps.Add(page);
            // Pages without StepInfo still take part in navigation but get no entry in the left
            // step list.
            if (page.StepInfo != null)
            {
                leftNav.Nav.Steps.Add(page.StepInfo);
            }
            (page as Control).Dock = DockStyle.Fill;
            // Pages that raise events get the buttons' behaviour: enable-state events make the
            // wizard ask the page again, and request events move, finish or cancel as the buttons
            // do.
            if (page is IWizardWithEvents)
            {
                IWizardWithEvents p = page as IWizardWithEvents;
                p.CancelEnabledChagned += new EventHandler(page_CancelEnabledChagned);
                p.NextEnabledChanged += new EventHandler(page_NextEnabledChanged);
                p.PrevEnabledChanged += new EventHandler(page_PrevEnabledChanged);
                p.RequestCancel += new EventHandler(page_RequestCancel);
                p.RequestGoNext += new EventHandler(page_RequestGoNext);
                p.RequestGoPrev += new EventHandler(page_RequestGoPrev);
                p.RequestJumpPage += new EventHandler<PageJumpEventArgs>(page_RequestJumpPage);
            }
        }
        private void page_RequestJumpPage(object sender, PageJumpEventArgs e)
        {
            // Goes straight to the given index through the setter, which ignores out-of-range
            // values and only asks for permission when the move is exactly one step.
            CurrentStepIndex = e.DestinationPageIndex;
        }
        private void page_RequestGoPrev(object sender, EventArgs e)
        {
            // Unlike the back button, this handler checks the lower bound itself.
            if (CurrentStepIndex > 0)
            {
                CurrentStepIndex--;
            }
        }
        private void page_RequestGoNext(object sender, EventArgs e)
        {
            if (CurrentStepIndex < _steps.Count - 1)
            {
                CurrentStepIndex++;
                return;
            }
            Finish();
        }
        private void page_RequestCancel(object sender, EventArgs e)
        {
            Cancel();
        }

        private void page_PrevEnabledChanged(object sender, EventArgs e)
        {
            IWizard step = sender as IWizard;
            // Asks the sending page instead of reading event data, so the page's CheckCanPrev
            // result decides the button state.
            this.btnPrev.Enabled = step.CheckCanPrev();
        }

        private void page_NextEnabledChanged(object sender, EventArgs e)
        {
            IWizard step = sender as IWizard;
            this.btnNext.Enabled = step.CheckCanNext();
        }

        private void page_CancelEnabledChagned(object sender, EventArgs e)
        {
            IWizard step = sender as IWizard;
            this.btnCancel.Enabled = step.CheckCanCancel();
        }

        /// <summary>
        /// 向导中所有的步骤对象
        /// </summary>
        public IWizard[] Steps
        {
            // Returns a copy, so changing the array does not add or remove steps.
            get { return _steps.ToArray(); }
        }

        /// <summary>
        /// 获得或设置两个向导步骤之间互相传递的数据
        /// </summary>
        public object PageData
        {
            get;
            set;
        }
        /// <summary>
        /// Backing value for CurrentStepIndex; it changes only at the end of the setter, after the
        /// new page is shown.
        /// </summary>
        private int _currentStepIndex;
        /// <summary>
        /// 获得或设置当前向导的步骤的索引(从0开始）
        /// </summary>
        [Browsable(false)]
        public int CurrentStepIndex
        {
            get
            {
                return _currentStepIndex;
            }
            set
            {
                // Ignores negative indexes and, when steps exist, indexes past the last one.
                if (value < 0
                    || (_steps.Count != 0 && value > _steps.Count - 1))
                {
                    return;
                }
                // Setting the index already shown does nothing, so the leaving page's GoNext or
                // GoPrev is not called twice.
                if (value == _currentStepIndex)
                {
                    return;
                }
                IWizard old;
                //如果当前已经有步骤页，应该在切换之前隐藏
                if (bodySpliter.Panel2.Controls.Count > 0)
                {
                    old = bodySpliter.Panel2.Controls[0] as IWizard;
                    if (old != null)
                    {
                        // Only single-step moves ask the leaving page: a move from 1 to 2 stops
                        // when CheckCanNext is false, while a jump from 1 to 3 is not checked.
                        if ((value == _currentStepIndex - 1 && !old.CheckCanPrev())
                            || (value == _currentStepIndex + 1 && !old.CheckCanNext()))
                        {
                            return;
                        }
                        // Any move to a lower index calls GoPrev and any move to a higher one
                        // calls GoNext; the result replaces PageData and is passed to the arriving
                        // page.
                        PageData = value < _currentStepIndex ? old.GoPrev() : old.GoNext();
                    }
                    // Removing the old page before adding the new one keeps the new page at
                    // Controls[0], where later moves and Finish look for it.
                    bodySpliter.Panel2.Controls.Clear();
                }
                //显示指定的步骤页
                IWizard current = _steps[value];
                bodySpliter.Panel2.Controls.Add(current as Control);
                // Picks the entry point by direction: 2 to 1 calls ShowFromNext, 1 to 2 calls
                // ShowFromPrev, and anything else calls ShowFromJump. The first display, from -1
                // to 0, counts as coming from the previous step.
                if (_currentStepIndex - 1 == value)
                {
                    current.ShowFromNext(PageData);
                }
                else if (_currentStepIndex + 1 == value)
                {
                    current.ShowFromPrev(PageData);
                }
                else
                {
                    current.ShowFromJump(PageData);
                }
                btnCancel.Enabled = current.CheckCanCancel();
                btnNext.Enabled = current.CheckCanNext();
                // Back is never enabled on the first page, whatever the page reports.
                btnPrev.Enabled = value > 0 && current.CheckCanPrev();
                // The next button finishes on the last page, so its caption and image switch
                // there.
                if (value < _steps.Count - 1)
                {
                    this.btnNext.Text = "前进";
                    this.btnNext.ButtonImage = ImageType.Right;
                }
                else
                {
                    this.btnNext.Text = "完成";
                    this.btnNext.ButtonImage = ImageType.Success;
                }
                // A page without footer text clears the label, so footer text set on the form is
                // replaced on every move.
                if (!string.IsNullOrEmpty(current.FooterText))
                {
                    lblFoot.Text = current.FooterText;
                }
                else
                {
                    lblFoot.Text = "";
                }
                //组装窗口左上角标题文本
                if (current.StepInfo != null && !string.IsNullOrEmpty(current.StepInfo.Name))
                {
                    // The window title becomes AppText followed by " - " and the step name;
                    // without a step name it is AppText alone.
                    this.Text = string.Format("{0} - {1}", AppText, current.StepInfo.Name);
                }
                else
                {
                    this.Text = AppText;
                }
                // The index and the left navigation are updated before the event, so handlers read
                // the new CurrentStepIndex. The navigation lists only pages with StepInfo, so it is
                // moved to the page's own entry, and stays put for a page without one.
                _currentStepIndex = value;
                if (current.StepInfo != null)
                {
                    leftNav.Nav.CurrentStep = current.StepInfo;
                }
                OnWizardPageIndexChanged();
            }
        }
        //最终操作
        private void Finish()
        {
            // Collects the last page's result into PageData before each step's Finish runs, in the
            // order the steps were added.
            PageData = (bodySpliter.Panel2.Controls[0] as IWizard).GoNext();
            foreach (var item in StepManager)
            {
                item.Finish();
            }
            // DialogResult is set before Close so ShowDialog returns OK; Cancel does the same with
            // Cancel.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }
        //取消操作
        private void Cancel()
        {
            // Every step is told to cancel, including pages that were never shown.
            foreach (var item in StepManager)
            {
                item.Cancel();
            }
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 当向导提示的步骤发生变化时触发。
        /// </summary>
        public event EventHandler WizardPageIndexChanged;
        /// <summary>
        /// 引发 <see cref="WizardPageIndexChanged" /> 事件。
        /// </summary>
        protected virtual void OnWizardPageIndexChanged()
        {
            if (this.WizardPageIndexChanged != null)
            {
                this.WizardPageIndexChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Only components created by the designer are disposed here; the base Form disposes
            // the controls that are still children of the form.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Wizard));
            this.pBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new ButtonExtend();
            this.btnPrev = new ButtonExtend();
            this.btnNext = new ButtonExtend();
            this.lblFoot = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.mainSpliter = new System.Windows.Forms.SplitContainer();
            this.bodySpliter = new System.Windows.Forms.SplitContainer();
            this.leftNav = new LeftNav();
            this.pBottom.SuspendLayout();
            this.mainSpliter.Panel2.SuspendLayout();
            this.mainSpliter.SuspendLayout();
            this.bodySpliter.Panel1.SuspendLayout();
            this.bodySpliter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.btnCancel);
            this.pBottom.Controls.Add(this.btnPrev);
            this.pBottom.Controls.Add(this.btnNext);
            this.pBottom.Controls.Add(this.lblFoot);
            this.pBottom.Controls.Add(this.groupBox2);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 355);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(571, 41);
            this.pBottom.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonImage = ImageType.Error;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(493, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.ShowShield = false;
            this.btnCancel.Size = new System.Drawing.Size(69, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = " 取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnPrev
            // 
            this.btnPrev.ButtonImage = ImageType.Left;
            this.btnPrev.Enabled = false;
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.Location = new System.Drawing.Point(343, 11);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.ShowShield = false;
            this.btnPrev.Size = new System.Drawing.Size(69, 24);
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Text = " 后退";
            this.btnPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrev.UseVisualStyleBackColor = true;
            // 
            // btnNext
            // 
            this.btnNext.ButtonImage = ImageType.Right;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.Location = new System.Drawing.Point(418, 11);
            this.btnNext.Name = "btnNext";
            this.btnNext.ShowShield = false;
            this.btnNext.Size = new System.Drawing.Size(69, 24);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "继续";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnNext.UseVisualStyleBackColor = true;
            // 
            // lblFoot
            // 
            this.lblFoot.AutoSize = true;
            this.lblFoot.Location = new System.Drawing.Point(12, 17);
            this.lblFoot.Name = "lblFoot";
            this.lblFoot.Size = new System.Drawing.Size(0, 12);
            this.lblFoot.TabIndex = 4;
            // 
            // groupBox2
            // 
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(571, 3);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // mainSpliter
            // 
            this.mainSpliter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSpliter.IsSplitterFixed = true;
            this.mainSpliter.Location = new System.Drawing.Point(0, 0);
            this.mainSpliter.Name = "mainSpliter";
            this.mainSpliter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.mainSpliter.Panel2.Controls.Add(this.bodySpliter);
            this.mainSpliter.Size = new System.Drawing.Size(571, 355);
            this.mainSpliter.SplitterDistance = 55;
            this.mainSpliter.SplitterWidth = 1;
            this.mainSpliter.TabIndex = 7;
            // 
            // bodySpliter
            // 
            this.bodySpliter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodySpliter.Location = new System.Drawing.Point(0, 0);
            this.bodySpliter.Name = "bodySpliter";
            this.bodySpliter.Panel1.Controls.Add(this.leftNav);
            this.bodySpliter.Size = new System.Drawing.Size(571, 299);
            this.bodySpliter.SplitterDistance = 140;
            this.bodySpliter.SplitterWidth = 1;
            this.bodySpliter.TabIndex = 0;
            // 
            // leftNav
            // 
            this.leftNav.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftNav.BackgroundImage")));
            this.leftNav.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftNav.Location = new System.Drawing.Point(0, 0);
            this.leftNav.Name = "leftNav";
            this.leftNav.NavigationLocation = new System.Drawing.Point(25, 30);
            this.leftNav.Size = new System.Drawing.Size(140, 299);
            this.leftNav.TabIndex = 7;
            // 
            // Wizard
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(571, 396);
            this.Controls.Add(this.mainSpliter);
            this.Controls.Add(this.pBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Wizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wizard";
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            this.mainSpliter.Panel2.ResumeLayout(false);
            this.mainSpliter.ResumeLayout(false);
            this.bodySpliter.Panel1.ResumeLayout(false);
            this.bodySpliter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
