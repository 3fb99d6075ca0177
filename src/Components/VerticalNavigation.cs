/*
 * Draws a vertical list of steps onto another control's surface by hooking that control's Paint
 * event, so the component has no window of its own. Steps before CurrentStepIndex are drawn as
 * done, the step at it as current, and the rest as pending, each as a square box, an optional
 * image and the step name. Color properties build their brushes when set, and the Paint handler
 * reads those brushes plus the size properties to lay out rows. Changing the current step through
 * CurrentStepIndex or CurrentStep invalidates the attached control, which repaints through the
 * hooked handler.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;

namespace FSLib.Windows.Components
{
    /// <summary>
    /// 垂直导航控件
    /// </summary>
    [Designer(typeof(FSLib.Windows.Components.Designer.VerticalNavigationDesigner))]
    public class VerticalNavigation : Component
    {
        /// <summary>
        /// Chains to the other constructor with no control, so nothing is painted until
        /// AttachedControl is set.
        /// </summary>
        public VerticalNavigation()
            : this(null)
        {
        }
        public VerticalNavigation(Control control)
        {
            // The setter hooks Paint only for a non-null control, so passing null here is allowed.
            AttachedControl = control;

            // Each color setter also creates its SolidBrush, so every brush the Paint handler
            // reads exists once the constructor has run; pending steps need no box brush because
            // their box is never filled.
            CurrentTextColor = Color.White;
            PostedTextColor = Color.FromArgb(240, 240, 240, 240);
            ScheduleTextColor = Color.FromArgb(200, 200, 200, 200);

            CurrentBoxColor = Color.FromArgb(226, 230, 248);
            PostedBoxColor = Color.FromArgb(163, 176, 234);

            LinkBoxColor = Color.FromArgb(125, 143, 226);

            TextFont = SystemFonts.MenuFont;
            // The bold current-step font is derived once from TextFont here; setting TextFont
            // later does not change it.
            CurrentTextFont = new Font(TextFont, FontStyle.Bold);

            LinkBoxCount = 2;
            BoxSize = 7;
            LinkBoxSize = 5;
            // Steps must exist before CurrentStepIndex is set below, because that setter reads
            // Steps.Count; with the list still empty it stores 0 and returns before Invalidate, so
            // a null attached control is never touched.
            Steps = new StepCollection();
            BoxSpacing = 2;
            CurrentStepIndex = 0;
            HorizonSpacing = 5;
        }
        /// <summary>
        /// 作为绘制内容的容器的控件
        /// </summary>
        private Control _attachedControl;
        /// <summary>
        /// 步骤的文本笔刷
        /// </summary>
        private Brush _currentTextBrush;
        /// <summary>
        /// 当前步骤文本颜色
        /// </summary>
        private Color _currentTextColor;
        /// <summary>
        /// 等待执行文本笔刷
        /// </summary>
        private Brush _scheduleTextBrush;
        /// <summary>
        /// 等待执行文本颜色
        /// </summary>
        private Color _scheduleTextColor;
        /// <summary>
        /// 已经完成的文本笔刷
        /// </summary>
        private Brush _postedTextBrush;
        /// <summary>
        /// 已经完成的文本颜色
        /// </summary>
        private Color _postedTextColor;
        /// <summary>
        /// 步骤连接标记框笔刷
        /// </summary>
        private Brush _linkBoxBrush;
        /// <summary>
        /// 步骤连接标记框的颜色
        /// </summary>
        private Color _linkBoxColor;
        /// <summary>
        /// 当前步骤标记框笔刷
        /// </summary>
        private Brush _currentBoxBrush;
        /// <summary>
        /// 当前步骤标记框颜色
        /// </summary>
        private Color _currentBoxColor;
        /// <summary>
        /// 已经完成步骤的标记框的笔刷
        /// </summary>
        private Brush _postedBoxBrush;
        /// <summary>
        /// 已经完成步骤的标记框的颜色
        /// </summary>
        private Color _postedBoxColor;
        /// <summary>
        /// 连接标记框的尺寸
        /// </summary>
        private int _linkBoxSize;
        /// <summary>
        /// 当前步骤的索引
        /// </summary>
        private int _currentStepIndex;

        #region 设计接口
        #region 附加控件
        /// <summary>
        /// 绘制内容的容器的控件
        /// </summary>
        [Description("附加到的控件")]
        [DisplayName("附加到的控件")]
        public Control AttachedControl
        {
            // Unhooks the handler from the previous control before switching, so at most one
            // control paints the steps; the -= works with a fresh delegate because delegates
            // compare equal by target and method.
            set
            {
                if (_attachedControl != null)
                {
                    _attachedControl.Paint -= new PaintEventHandler(_attachedControl_Paint);
                }
                _attachedControl = value;
                if (value != null)
                {
                    _attachedControl.Paint += new PaintEventHandler(_attachedControl_Paint);
                }
            }
            get
            {
                return _attachedControl;
            }
        }
        #endregion

        #region 颜色设计
        /// <summary>
        /// 当前步骤文本颜色
        /// </summary>
        [Description("当前步骤文本颜色")]
        [DisplayName("当前步骤文本颜色")]
        public Color CurrentTextColor
        {
            // Color and brush are kept in step: the getter returns the stored color, while
            // painting only reads the brush.
            set
            {
                //暂存颜色
                _currentTextColor = value;
                //重新生成笔刷
                _currentTextBrush = new SolidBrush(value);
            }
            get { return _currentTextColor; }
        }
        /// <summary>
        /// 等待执行文本颜色
        /// </summary>
        [Description("尚未执行文本颜色")]
        [DisplayName("等待执行文字颜色")]
        public Color ScheduleTextColor
        {
            set
            {
                //暂存颜色
                _scheduleTextColor = value;
                //重新生成笔刷
                _scheduleTextBrush = new SolidBrush(value);
            }
            get { return _scheduleTextColor; }
        }
        /// <summary>
        /// 已经完成的文本颜色
        /// </summary>
        [Description("已经完成的步骤文字颜色")]
        [DisplayName("已完成文字颜色")]
        public Color PostedTextColor
        {
            set
            {
                //暂存颜色
                _postedTextColor = value;
                //重新生成笔刷
                _postedTextBrush = new SolidBrush(value);
            }
            get { return _postedTextColor; }
        }
        /// <summary>
        /// 步骤连接标记框的颜色
        /// </summary>
        [Description("步骤连接线颜色")]
        [DisplayName("步骤连接线颜色")]
        public Color LinkBoxColor
        {
            set
            {
                //暂存颜色
                _linkBoxColor = value;
                //重新生成笔刷
                _linkBoxBrush = new SolidBrush(value);
            }
            get { return _linkBoxColor; }
        }
        /// <summary>
        /// 当前步骤标记框颜色
        /// </summary>
        [Description("当前步骤的框颜色")]
        [DisplayName("当前步骤框颜色")]
        public Color CurrentBoxColor
        {
            set
            {
                //暂存颜色
                _currentBoxColor = value;
                //重新生成笔刷
                _currentBoxBrush = new SolidBrush(value);
            }
            get { return _currentBoxColor; }
        }
        /// <summary>
        /// 已经完成步骤的标记框的颜色
        /// </summary>
        [Description("已完成步骤的框颜色")]
        [DisplayName("已完成步骤框颜色")]
        public Color PostedBoxColor
        {
            set
            {
                //暂存颜色
                _postedBoxColor = value;
                //重新生成笔刷
                _postedBoxBrush = new SolidBrush(value);
            }
            get { return _postedBoxColor; }
        }
        #endregion

        #region 字体设计

        [Description("绘制步骤信息的文字颜色")]
        [DisplayName("文字字体")]
        public Font TextFont { get; set; }
        [Description("绘制当前步骤信息的文字颜色")]
        [DisplayName("当前文字字体")]
        public Font CurrentTextFont { get; set; }
        #endregion

        #region 绘制设计
        [Description("多个步骤之间的连接框数目，默认为2")]
        [DefaultValue(2)]
        [DisplayName("连接框数目")]
        public int LinkBoxCount { get; set; }
        [Description("框尺寸，默认为7")]
        [DefaultValue(7)]
        [DisplayName("框尺寸")]
        public int BoxSize { get; set; }
        [Description("水平方向内容间距，默认为5")]
        [DisplayName("水平方向内容间距")]
        [DefaultValue(5)]
        public int HorizonSpacing { get; set; }
        [Description("框间距，默认为2")]
        [DefaultValue(2)]
        [DisplayName("框间距")]
        public int BoxSpacing { get; set; }
        [Description("连接框尺寸，默认为5")]
        [DefaultValue(5)]
        [DisplayName("连接框尺寸")]
        public int LinkBoxSize
        {
            get
            {
                return _linkBoxSize;
            }
            set
            {
                // Negative sizes are rejected; zero is accepted.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                _linkBoxSize = value;
            }
        }
        #endregion

        /// <summary>
        /// 获取或设置步骤列表
        /// </summary>
        [Description("步骤列表")]
        [DisplayName("步骤列表")]
        public StepCollection Steps
        {
            // The collection instance is fixed after construction; only this component can assign
            // it.
            get;
            private set;
        }
        /// <summary>
        /// 获取或设置列表的起始位置
        /// </summary>
        [Description("步骤列表的起始位置")]
        [DisplayName("起始位置")]
        public Point StartLocation { get; set; }
        /// <summary>
        /// 获取或设置当前步骤的索引
        /// </summary>
        [Description("步骤列表的起始位置")]
        [DisplayName("起始位置")]
        public int CurrentStepIndex
        {
            get
            {
                return _currentStepIndex;
            }
            set
            {
                // An empty list forces the index to 0 whatever value is passed, with no range
                // check and no repaint.
                if (Steps.Count == 0)
                {
                    _currentStepIndex = 0;
                    return;
                }
                // Valid indices run from 0 to Count - 1; with 3 steps, for example, 3 throws.
                if (value < 0 || value > Steps.Count - 1)
                {
                    throw new ArgumentOutOfRangeException();
                }
                _currentStepIndex = value;
                // Invalidate makes the attached control repaint, which redraws through the hooked
                // Paint handler; with no control attached there is nothing to repaint.
                if (_attachedControl != null) _attachedControl.Invalidate();
            }
        }
        /// <summary>
        /// 获取或设置当前步骤，将根据此设置CurrentStepIndex值
        /// </summary>
        [Browsable(false)]
        public StepInfo CurrentStep
        {
            get
            {
                // Null when there are no steps, otherwise the step at the current index.
                if (Steps.Count == 0)
                {
                    return null;
                }
                else
                {
                    return Steps[CurrentStepIndex];
                }
            }
            set
            {
                // Nothing happens while the list is empty, since the getter then returns null.
                if (CurrentStep == null)
                {
                    return;
                }
                // Matches by reference, so an equal but different StepInfo instance is not found
                // and throws below.
                int index = Steps.FindIndex(s => s == value);
                if (index == -1)
                {
                    throw new ArgumentException("未能在步骤列表中找到指定的步骤");
                }
                // Writes the field directly because FindIndex only returns indices inside the
                // list, then repaints any attached control.
                _currentStepIndex = index;
                if (_attachedControl != null) _attachedControl.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// 绘制状态指示
        /// </summary>
        private void _attachedControl_Paint(object sender, PaintEventArgs e)
        {
            // With no steps nothing is drawn, which also guards the Steps[0] read below.
            if (Steps.Count == 0)
            {
                return;
            }
            //获取绘图对象
            Graphics g = e.Graphics;

            //获取行高
            SizeF size = g.MeasureString(Steps[0].Name, TextFont);
            // Every row uses the height of the first step's name in TextFont, truncated to whole
            // pixels, even for the bold current step.
            int lineHeight = (int)size.Height;

            //纠正绘图相关尺寸
            if ((lineHeight - BoxSize) % 2 == 1)
            {
                // These corrections write back to the properties, so they persist across later
                // paints; making lineHeight - BoxSize even lets the halving below centre the box
                // exactly, e.g. lineHeight 16 with BoxSize 7 gives BoxSize 8.
                BoxSize += 1;
            }
            // Same parity rule for the link boxes, so they centre under the box: BoxSize 8 with
            // LinkBoxSize 5 gives LinkBoxSize 4. A zero size draws no link box and stays zero.
            if (LinkBoxSize > 0 && (BoxSize - LinkBoxSize) % 2 == 1)
            {
                LinkBoxSize -= 1;
            }
            // A box never exceeds the row height, and a link box never exceeds the box.
            if (BoxSize > lineHeight)
            {
                BoxSize = lineHeight;
            }
            // Vertical gap that centres the box in its row; lineHeight 15 and BoxSize 7 give 4.
            int framePadding = (lineHeight - BoxSize) / 2;
            if (LinkBoxSize > BoxSize)
            {
                LinkBoxSize = BoxSize;
            }

            //计算每个项垂直间距，计算连接框高度
            int spacing = (LinkBoxCount * LinkBoxSize) + ((LinkBoxCount - 1) * BoxSpacing) + BoxSpacing * 2 - framePadding * 2;

            //开始绘制，x为方框左上角起始坐标，y为最顶端起始坐标
            for (int i = 0; i < Steps.Count; i++)
            {
                var step = Steps[i];
                int x = StartLocation.X;
                // Rows are spacing + lineHeight apart, with spacing chosen so the gap between one
                // box's bottom and the next box's top holds LinkBoxCount link boxes with
                // BoxSpacing around each: with lineHeight 15, BoxSize 7, LinkBoxSize 5, two link
                // boxes and BoxSpacing 2, spacing is 10 + 2 + 4 - 8 = 8, rows are 23 apart, and
                // the box gap of 23 - 7 = 16 equals 2 + 5 + 2 + 5 + 2.
                int y = StartLocation.Y + i * spacing + i * lineHeight;

                // Done rows get the posted box and text brushes, the current row the current ones,
                // and pending rows a null box brush, leaving the box unfilled, plus the schedule
                // text brush.
                DrawStep(step, g, i < _currentStepIndex ? _postedBoxBrush :
                    i == _currentStepIndex ? _currentBoxBrush : null, i < _currentStepIndex ? _postedTextBrush :
                    i == _currentStepIndex ? _currentTextBrush : _scheduleTextBrush, x, y, framePadding, lineHeight, i == _currentStepIndex);
                // Link boxes are drawn only below done rows, so they connect done steps and lead
                // down to the current one, never below the last row.
                if (i < _currentStepIndex && i < Steps.Count - 1)
                {
                    DrawLinkBox(g, x, y, framePadding);
                }
            }
        }
        /// <summary>
        /// 绘制步骤
        /// </summary>
        private void DrawStep(StepInfo step, Graphics g, Brush boxBrush, Brush textBrush, int x, int y, int boxPadding, int lineHeight, bool isCurrent)
        {
            if (boxBrush != null)
            {
                // The box is centred vertically in the row by boxPadding.
                g.FillRectangle(boxBrush, x, y + boxPadding, BoxSize, BoxSize);
            }
            // The image or text starts HorizonSpacing to the right of the box's left edge.
            x += HorizonSpacing;
            if (step.Image != null)
            {
                int imageHeight = step.Image.Height;
                // Tall images are squeezed to the row height while keeping their full width, then
                // centred vertically.
                if (imageHeight > lineHeight)
                {
                    imageHeight = lineHeight;
                }
                int imagePadding = (lineHeight - imageHeight) / 2;

                g.DrawImage(step.Image, x, y + imagePadding, step.Image.Width, imageHeight);
                x += step.Image.Width + HorizonSpacing;
            }
            // Text is drawn from the row top without centring, since lineHeight itself came from
            // measuring text.
            g.DrawString(step.Name, isCurrent ? CurrentTextFont : TextFont, textBrush, x, y);

        }
        /// <summary>
        /// 绘制连接框
        /// </summary>
        private void DrawLinkBox(Graphics g, int x, int y, int boxPadding)
        {
            // Starts BoxSpacing below the bottom of this row's box.
            y += boxPadding + BoxSize + BoxSpacing;
            // Shifts right by half the size difference to centre the link boxes under the box;
            // BoxSize 7 and LinkBoxSize 5 give an offset of 1.
            x += (BoxSize - LinkBoxSize) / 2;
            for (int i = 0; i < LinkBoxCount; i++)
            {
                g.FillRectangle(_linkBoxBrush, x, y, LinkBoxSize, LinkBoxSize);
                // Each link box advances by its own size plus BoxSpacing, ending exactly at the
                // next row's box top.
                y += LinkBoxSize + BoxSpacing;
            }
        }

    }
}
