/*
 * Paints a banner by filling the whole control with a two-colour linear gradient, then drawing a
 * title and an optional description as one block placed by a nine-way alignment, an optional
 * picture on the side opposite the text, and an optional solid strip along the bottom edge. Every
 * look setting is a field behind a property whose setter calls Invalidate, so any change leads to
 * a repaint. OnPaint reads all fields again on each paint and keeps no cached layout. The
 * two-colour constructor sets the defaults that the parameterless constructor and the designer
 * start from, and GetDefaultCaptionFont supplies both the shared static caption font and each
 * instance's first title font.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 渐变横幅
    /// </summary>
    [DesignerCategory("自定义控件库")]
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(GradientBanner))]
    public class GradientBanner : Control
    {
        /// <summary>
        /// 默认的标题字体
        /// </summary>
        public static readonly Font DefaultFont = GetDefaultCaptionFont();

        /// <summary>
        /// 创建渐变横幅的实例
        /// </summary>
        public GradientBanner() : this(Color.RoyalBlue, Color.White) { }

        /// <summary>
        /// The strip is drawn only when this is true and BottomBorderHeight is above zero.
        /// </summary>
        private bool m_ShowBottomBorder;
        /// <summary>
        /// 获得或设置是否绘制底部的边框
        /// </summary>
        [Category("横幅外观"), Description("是否显示底部的边框"), DisplayName("是否显示底框"), DefaultValue(false)]
        public bool ShowBottomBorder
        {
            get { return m_ShowBottomBorder; }
            set { m_ShowBottomBorder = value; this.Invalidate(); }
        }

        /// <summary>
        /// Height of the strip in pixels, measured upward from the bottom edge; zero or a negative
        /// value stops it being drawn even when ShowBottomBorder is true.
        /// </summary>
        private int m_BottomBorderHeight;
        /// <summary>
        /// 获得或设置底部边框的高度
        /// </summary>
        [Category("横幅外观"), Description("显示在底部的边框的高度"), DisplayName("底框高度"), DefaultValue(1)]
        public int BottomBorderHeight
        {
            get { return m_BottomBorderHeight; }
            set { m_BottomBorderHeight = value; this.Invalidate(); }
        }

        /// <summary>
        /// When true, OnPaint measures and draws the title with the static DefaultFont and ignores
        /// TextFont; the constructor sets this to true, so TextFont has an effect only after this
        /// is cleared.
        /// </summary>
        private bool _UseDefaultCaptionFont;
        /// <summary>
        /// 获取或设置是否强制使用默认字体作为标题字体
        /// </summary>
        [Category("横幅外观"), DefaultValue(true)]
        [DisplayName("只使用默认的标题字体")]
        [Description("获得或设置是否只使用默认的标题字体")]
        public bool UseDefaultCaptionFont
        {
            get { return _UseDefaultCaptionFont; }
            set { _UseDefaultCaptionFont = value; this.Invalidate(); }
        }

        /// <summary>
        /// Holds designer components; InitializeComponent creates it and Dispose(true) releases it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The container is released only on explicit disposal; the finaliser path
                // (disposing false) leaves managed objects alone.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                // Placed in finally so the base Control is disposed even if releasing the
                // container throws.
                base.Dispose(disposing);
            }
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// The constructor starts this at SystemColors.ControlDark.
        /// </summary>
        private Color m_BottomBorderColor;
        /// <summary>
        /// 获得或设置底部边框的颜色
        /// </summary>
        [Category("横幅外观"), Description("显示底框的颜色"), DisplayName("底框颜色")]
        public Color BottomBorderColor
        {
            get { return m_BottomBorderColor; }
            set { m_BottomBorderColor = value; this.Invalidate(); }
        }
        /// <summary>
        /// 绘制控件
        /// </summary>
        /// <param name="e">参数</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Paint event subscribers run here, before the gradient is filled, so anything they
            // draw is then covered by the banner.
            base.OnPaint(e);

            Graphics g = e.Graphics;

            Rectangle winRect = new Rectangle(0, 0, Width, Height);
            // The gradient spans the whole control from StartColor to EndColor in the DrawType
            // direction.
            LinearGradientBrush brush = new LinearGradientBrush(winRect, _startColor, _endColor, _drawType);

            g.FillRectangle(brush, winRect);
            brush.Dispose();

            SolidBrush textbrush = new SolidBrush(_textColor);
            // The title is measured with the same font choice used to draw it, so the computed
            // position matches the drawn text.
            SizeF textsize = g.MeasureString(DisplayTitle, UseDefaultCaptionFont ? DefaultFont : _textFont);

            // Null or empty brief text gives a zero size and no line spacing, so the title alone
            // is positioned.
            bool hasBrief = !string.IsNullOrEmpty(BriefText);

            SizeF briefsize = hasBrief ? g.MeasureString(BriefText, BriefTextFont) : new SizeF(0, 0);

            float textX;
            // Horizontal placement, for example with Width 400, padding 5 and title width 120:
            // left gives x=5, right gives 400-5-120=275, and centre gives (400-120)/2=140, which
            // ignores padding.
            if (_textAlignType == TextAlignType.TopLeft || _textAlignType == TextAlignType.MiddleLeft || _textAlignType == TextAlignType.BottomLeft)
            {
                textX = _displayPadding;
            }
            else if (_textAlignType == TextAlignType.TopRight || _textAlignType == TextAlignType.MiddleRight || _textAlignType == TextAlignType.BottomRight)
            {
                textX = Width - _displayPadding - textsize.Width;
            }
            else
            {
                textX = (Width - textsize.Width) / 2;
            }

            float textY;
            // Title, line space and brief are placed as one block; with Height 60, padding 5,
            // title 25, brief 12 and space 0, top gives y=5, bottom gives 60-5-25-12=18, and
            // middle gives (60-25-12)/2=11.5.
            if (_textAlignType == TextAlignType.TopLeft || _textAlignType == TextAlignType.TopCenter || _textAlignType == TextAlignType.TopRight)
            {
                textY = _displayPadding;
            }
            else if (_textAlignType == TextAlignType.BottomRight || _textAlignType == TextAlignType.BottomLeft || _textAlignType == TextAlignType.BottomCenter)
            {
                textY = Height - _displayPadding - textsize.Height - briefsize.Height - (hasBrief ? this.BriefLineSpace : 0);
            }
            else
            {
                textY = (Height - textsize.Height - (hasBrief ? this.BriefLineSpace : 0) - briefsize.Height) / 2;
            }

            g.DrawString(DisplayTitle,
                UseDefaultCaptionFont ? DefaultFont : TextFont,
                textbrush,
                textX,
                textY
            );
            textbrush.Dispose();

            if (hasBrief)
            {
                SolidBrush brieftextbrush = new SolidBrush(BriefTextColor);
                // The brief starts at the title's left x plus BriefTextIndent, whatever the
                // alignment, so with right alignment it begins at the title's left edge rather
                // than lining up on the right.
                g.DrawString(BriefText,
                    BriefTextFont,
                    brieftextbrush,
                    textX + this.BriefTextIndent,
                    textY + textsize.Height + this.BriefLineSpace
                );
                brieftextbrush.Dispose();
            }

            // The picture is drawn after the text, so where the two overlap the picture covers the
            // text.
            if (_image != null)
            {
                float imgheight = _image.Height;
                float imgwidth = _image.Width;

                // Only a dimension larger than the control is shrunk, to the control size minus
                // padding on both sides, and the other keeps its natural size; a 100x80 picture in
                // a 400x60 banner with padding 5 becomes 100x50.
                if (imgheight > Height)
                {
                    imgheight = Height - _displayPadding * 2;
                }
                if (imgwidth > Width)
                {
                    imgwidth = Width - _displayPadding * 2;
                }


                float imgx;
                // The picture goes opposite the text: left-aligned text puts it on the right at
                // Width minus twice the padding minus its width (400-10-100=290), and every other
                // alignment, including centred ones, puts it on the left at the padding.
                if (_textAlignType == TextAlignType.TopLeft || _textAlignType == TextAlignType.MiddleLeft || _textAlignType == TextAlignType.BottomLeft)
                {
                    imgx = Width - _displayPadding * 2 - imgwidth;
                }
                else
                {
                    imgx = _displayPadding;
                }

                // Centred vertically inside the padded area; for the 50-high picture above,
                // 5+(60-10-50)/2=5.
                float imgy = _displayPadding + (Height - _displayPadding * 2 - imgheight) / 2;
                g.DrawImage(_image, imgx, imgy, imgwidth, imgheight);
            }

            // Drawn last, so the strip paints over the gradient, the text and the picture.
            if (ShowBottomBorder && BottomBorderHeight > 0)
            {
                using (SolidBrush borderbrush = new SolidBrush(BottomBorderColor))
                {
                    g.FillRectangle(borderbrush, new Rectangle(0, Height - BottomBorderHeight, Width, BottomBorderHeight));
                }
            }
        }
        #endregion

        #region 属性
        #region 开始颜色
        /// <summary>
        /// Has no DefaultValue attribute; its starting value comes from the constructor argument.
        /// </summary>
        private Color _startColor;

        /// <summary>
        /// 背景颜色的起始颜色
        /// </summary>
        [Category("横幅外观"), Description("背景颜色的起始颜色"), DisplayName("背景渐变起始色")]
        public Color StartColor
        {
            get { return _startColor; }
            set { _startColor = value; this.Invalidate(); }
        }

        #endregion

        #region 标题字体
        /// <summary>
        /// Used for the title only while UseDefaultCaptionFont is false.
        /// </summary>
        private Font _textFont;
        /// <summary>
        /// 获取或设置标题文字的字体
        /// </summary>
        [Category("横幅外观"), DisplayName("标题文字的字体")]
        public Font TextFont
        {
            get { return _textFont; }
            set { _textFont = value; this.Invalidate(); }
        }
        #endregion

        #region 结束颜色
        private Color _endColor;
        /// <summary>
        /// 背景颜色的结束颜色
        /// </summary>
        [Category("横幅外观"), Description("背景颜色的终止颜色"), DisplayName("背景渐变终止色")]
        public Color EndColor
        {
            get { return _endColor; }
            set { _endColor = value; this.Invalidate(); }
        }
        #endregion

        #region 标题颜色
        private Color _textColor;
        /// <summary>
        /// 标题文字的颜色
        /// </summary>
        [Category("横幅外观"), DisplayName("标题字体颜色"), Description("标题字体颜色")]
        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; this.Invalidate(); }
        }
        #endregion

        #region 绘制类型
        /// <summary>
        /// Passed as the direction argument of the LinearGradientBrush in OnPaint.
        /// </summary>
        private LinearGradientMode _drawType;
        /// <summary>
        /// 背景颜色的绘制方向
        /// </summary>
        [Category("横幅外观"), Description("背景颜色的绘制方向")]
        [DefaultValue(LinearGradientMode.Horizontal)]
        [DisplayName("背景颜色的绘制方向")]
        public LinearGradientMode DrawType
        {
            get { return _drawType; }
            set { _drawType = value; this.Invalidate(); }
        }
        #endregion

        /// <summary>
        /// 获得或设置绘制的标题文字
        /// </summary>
        [Description("要显示的标题"), DisplayName("要显示的标题"), DefaultValue("显示标题")]
        [Category("横幅外观")]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string DisplayTitle
        {
            // Reads and writes Control.Text; it is hidden from designer serialization, so Text is
            // the value that gets stored.
            get { return this.Text; }
            set { this.Text = value; this.Invalidate(); }
        }

        #region 文字距离边缘的距离
        /// <summary>
        /// Inset in pixels used for text and picture positions; the picture's clamping and vertical
        /// centring subtract it on both sides.
        /// </summary>
        private float _displayPadding;
        /// <summary>
        /// 获得或设置内容距离边缘的距离
        /// </summary>
        [Category("横幅外观"), Description("显示内容的内边距"), DisplayName("显示内容的内边距"), DefaultValue(0d)]
        public float DisplayPadding
        {
            get { return _displayPadding; }
            set { _displayPadding = value; this.Invalidate(); }
        }
        #endregion

        #region 对齐方式
        /// <summary>
        /// 获得或设置标签文本的对齐方式
        /// </summary>
        public enum TextAlignType
        {
            /// <summary>
            /// 顶部左对齐
            /// </summary>
            TopLeft,
            /// <summary>
            /// 顶部居中
            /// </summary>
            TopCenter,
            /// <summary>
            /// 顶部右对齐
            /// </summary>
            TopRight,
            /// <summary>
            /// 垂直居中左对齐
            /// </summary>
            MiddleLeft,
            /// <summary>
            /// 垂直水平居中对齐
            /// </summary>
            MiddleCenter,
            /// <summary>
            /// 垂直居中右对齐
            /// </summary>
            MiddleRight,
            /// <summary>
            /// 底部左对齐
            /// </summary>
            BottomLeft,
            /// <summary>
            /// 底部居中
            /// </summary>
            BottomCenter,
            /// <summary>
            /// 底部右对齐
            /// </summary>
            BottomRight
        }
        /// <summary>
        /// Decides both where the title block goes and which side the picture is drawn on.
        /// </summary>
        private TextAlignType _textAlignType;

        /// <summary>
        /// 获得或设置标签文本的对齐方式
        /// </summary>
        [Category("横幅外观"), DefaultValue(TextAlignType.MiddleLeft), Description("标签文本的对齐方式"), DisplayName("标签文本的对齐方式")]
        public TextAlignType TextAlign
        {
            get { return _textAlignType; }
            set { _textAlignType = value; this.Invalidate(); }
        }
        #endregion

        #region image
        /// <summary>
        /// Drawn at its natural size unless larger than the control; Dispose does not release it,
        /// so whoever assigns it keeps ownership.
        /// </summary>
        private Image _image;
        /// <summary>
        /// 获得或设置要显示的Image对象
        /// </summary>
        [Category("横幅外观"), DisplayName("要显示的Image对象"), Description("要显示在横幅上的Image对象,会显示在文字的对称位置,始终垂直居中并且不会自动调整大小的.")]
        public Image HeadImage
        {
            get { return _image; }
            set { _image = value; this.Invalidate(); }
        }
        #endregion
      
        #endregion


        /// <summary>
        ///  获取系统默认的标题字体
        /// </summary>
        /// <returns></returns>
        public static Font GetDefaultCaptionFont()
        {
            // Candidate family names are tried in order; the FontFamily constructor throws when a
            // family is not installed, and the catch lets the loop go on to the next name.
            FontFamily fam = null;
            string[] familyNames = new string[] { "微软雅黑", "Microsoft YaHei" };
            for (int i = 0; i < familyNames.Length; i++)
            {
                try
                {
                    fam = new FontFamily(familyNames[i]);
                }
                catch (Exception)
                {
                    
                }
                if (fam != null)
                {
                    break;
                }
            }
            // Prefers 14-point bold, then 14-point regular; when no candidate is found or neither
            // style is available, it falls back to SystemFonts.CaptionFont.
            if (fam != null)
            {
                if (fam.IsStyleAvailable(FontStyle.Bold))
                {
                    return new Font(fam.Name, 14, FontStyle.Bold);
                }
                else
                {
                    if (fam.IsStyleAvailable(FontStyle.Regular))
                    {
                        return new Font(fam.Name, 14, FontStyle.Regular);
                    }
                }
            }
            return SystemFonts.CaptionFont;
        }

        #region 简要说明的文字相关属性
        /// <summary>
        /// Null until set, so no description line is drawn by default.
        /// </summary>
        private string m_BriefText;
        /// <summary>
        /// 获得或设置一个介绍性的文字
        /// </summary>
        [Category("横幅外观")]
        [DisplayName("简要说明的文字")]
        [Localizable(true)]
        public string BriefText
        {
            get { return m_BriefText; }
            set { m_BriefText = value; this.Invalidate(); }
        }
       
        /// <summary>
        /// The constructor starts this at 9-pixel Arial.
        /// </summary>
        private Font m_BriefTextFont;
        /// <summary>
        /// 获得或设置简要说明的文字字体
        /// </summary>
        [Category("横幅外观")]
        [DisplayName("简要说明文字的字体")]
        [Localizable(true)]
        public Font BriefTextFont
        {
            get { return m_BriefTextFont; }
            set { m_BriefTextFont = value; this.Invalidate(); }
        }

        /// <summary>
        /// 初始化一个渐变色横幅
        /// </summary>
        /// <param name="startColor">渐变的起始颜色</param>
        /// <param name="endColor">渐变的结束颜色</param>
        public GradientBanner(Color startColor, Color endColor)
        {
            // Some defaults go straight into fields and others through property setters;
            // BriefTextColor copies _textColor, so it must follow that assignment.
            this._startColor = startColor;
            this._endColor = endColor;
            this._textColor = Color.White;
            this.BriefTextColor = _textColor;
            this._drawType = LinearGradientMode.Horizontal;
            this._textFont = GetDefaultCaptionFont();
            this.BriefTextFont = new Font("Arial", 9, GraphicsUnit.Pixel);
            this.BriefTextIndent = 20;
            this.BriefLineSpace = 0;
            // Set through Text rather than DisplayTitle, since DisplayTitle only forwards to Text.
            this.Text = "横幅标题";
            this._textAlignType = TextAlignType.MiddleLeft;
            this._displayPadding = 5;
            // Docked to the top by default, so the banner stretches across the top of its parent.
            this.Dock = DockStyle.Top;
            this.BottomBorderColor = SystemColors.ControlDark;
            this.BottomBorderHeight = 1;
            this.UseDefaultCaptionFont = true;
            InitializeComponent();
            // Repaints when the title changes through Control.Text directly, a path that skips the
            // DisplayTitle setter.
            this.TextChanged += (sender, e) => { this.Invalidate(); };
        }

        /// <summary>
        /// Pixel offset added to the title's x position to place the description.
        /// </summary>
        private int m_BriefTextIndent;
        /// <summary>
        /// 获得或设置简要说明文字的缩进
        /// </summary>
        [Category("横幅外观"), DisplayName("简要说明文字的缩进"), DefaultValue(20)]
        public int BriefTextIndent
        {
            get { return m_BriefTextIndent; }
            set { m_BriefTextIndent = value; this.Invalidate(); }
        }

        private Color m_BriefTextColor;
        /// <summary>
        /// 获得或设置简要说明的文字颜色
        /// </summary>
        [Category("横幅外观"), DisplayName("简要说明的文字颜色")]
        public Color BriefTextColor
        {
            get { return m_BriefTextColor; }
            set { m_BriefTextColor = value; this.Invalidate(); }
        }

        /// <summary>
        /// Pixels between the bottom of the title and the top of the description; it counts toward
        /// the block height only when there is a description.
        /// </summary>
        private int m_BriefLineSpace;
        /// <summary>
        /// 获得或设置标题与简要说明文字之间的行间距
        /// </summary>
        [Category("横幅外观"), DefaultValue(0), DisplayName("说明与标题之间的间距")]
        public int BriefLineSpace
        {
            get { return m_BriefLineSpace; }
            set { m_BriefLineSpace = value; this.Invalidate(); }
        }
        #endregion

        /// <summary>
        /// Invalidates the control on any event it is attached to.
        /// </summary>
        private void InvalidateHandler(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
