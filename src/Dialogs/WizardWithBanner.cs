/*
 * Adds a GradientBanner to the header panel of the base wizard and keeps its title, image and
 * description in step with the page shown. On load, while no page is shown, the banner takes the
 * form-level HeaderText, HeaderImage and StepDescription. After each page change it uses the
 * page's own values, each falling back to the form-level value when the page leaves it empty or
 * null.
 */
using System;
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
    public class WizardWithBanner : Wizard
    {
        private IContainer components = null;
        private GradientBanner gb;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            this.gb = new GradientBanner();
            this.mainSpliter.Panel1.SuspendLayout();
            this.mainSpliter.Panel2.SuspendLayout();
            this.mainSpliter.SuspendLayout();
            this.bodySpliter.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainSpliter
            // 
            this.mainSpliter.Panel1.Controls.Add(this.gb);
            this.mainSpliter.Size = new System.Drawing.Size(571, 362);
            this.mainSpliter.SplitterDistance = 56;
            // 
            // bodySpliter
            // 
            this.bodySpliter.Size = new System.Drawing.Size(571, 305);
            // 
            // gb
            // 
            this.gb.BottomBorderColor = System.Drawing.SystemColors.WindowFrame;
            this.gb.BriefText = null;
            this.gb.BriefTextColor = System.Drawing.Color.White;
            this.gb.BriefTextFont = new System.Drawing.Font("Tahoma", 8F);
            this.gb.DisplayPadding = 5F;
            this.gb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb.EndColor = System.Drawing.Color.White;
            this.gb.HeadImage = null;
            this.gb.Location = new System.Drawing.Point(0, 0);
            this.gb.Name = "gb";
            this.gb.Size = new System.Drawing.Size(571, 56);
            this.gb.StartColor = System.Drawing.Color.RoyalBlue;
            this.gb.TabIndex = 0;
            this.gb.Text = "横幅标题";
            this.gb.TextAlign = GradientBanner.TextAlignType.MiddleLeft;
            this.gb.TextColor = System.Drawing.Color.White;
            this.gb.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            // 
            // WizardWithBanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(571, 403);
            this.HeaderHeight = 56;
            this.Name = "WizardWithBanner";
            this.Text = "";
            this.Load += new System.EventHandler(this.WizardWithBanner_Load);
            this.mainSpliter.Panel1.ResumeLayout(false);
            this.mainSpliter.Panel2.ResumeLayout(false);
            this.mainSpliter.ResumeLayout(false);
            this.bodySpliter.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 初始化WizardWithBanner类的实例。
        /// </summary>
        public WizardWithBanner()
        {
            InitializeComponent();
            // Runs after every page change, when CurrentStepIndex already holds the new index, so
            // StepManager[CurrentStepIndex] is the page just shown.
            this.WizardPageIndexChanged += (s, e) =>
            {
                IWizard step = StepManager[CurrentStepIndex];
                if (!string.IsNullOrEmpty(step.HeaderText))
                {
                    gb.Text = step.HeaderText;
                }
                else
                {
                    gb.Text = HeaderText;
                }
                if (step.HeaderImage != null)
                {
                    gb.HeadImage = step.HeaderImage;
                }
                else
                {
                    gb.HeadImage = HeaderImage;
                }
                if (!string.IsNullOrEmpty(step.StepDescription))
                {
                    gb.BriefText = step.StepDescription;
                }
                else
                {
                    gb.BriefText = StepDescription;
                }
            };
        }

        private void WizardWithBanner_Load(object sender, EventArgs e)
        {
            // A shown page has already set the banner through WizardPageIndexChanged.
            if (CurrentStepIndex >= 0) return;
            this.gb.Text = base.HeaderText;
            this.gb.HeadImage = base.HeaderImage;
            this.gb.BriefText = base.StepDescription;
        }
        /// <summary>
        /// 当前显示的顶部横幅
        /// </summary>
        [Description("当前显示的顶部横幅")]
        public GradientBanner Banner
        {
            get { return gb; }
        }
        /// <summary>
        /// 获取或设置是否显示横幅
        /// </summary> 
        [Description("切换是否显示头部横幅"), DisplayName("是否显示头部横幅")]
        public override bool ShowHeader
        {
            // Only the getter is overridden, and it reports the header panel's real state;
            // setting still goes through the base setter.
            get
            {
                return base.ShowHeader;
            }
        }
    }
}
