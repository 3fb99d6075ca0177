/*
 * Draws an image inside a square control that a timer animates: entering the mouse grows it step
 * by step to AlterSize, leaving shrinks it back to InitlizeSize, and a click first runs a pulse to
 * AlterSize + HoverImageResize and back before raising IconClick. The mouse and click handlers
 * only set _state (plus the pulse fields) and start the timer. Each tick then moves the size one
 * step on the UI thread, and ends with State.Stop, which stops the timer. Every resize repositions
 * the control from the location recorded on the first tick, so that the side or corner chosen by
 * ImageAnchor stays fixed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Timers;

namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 停靠图标
    /// </summary>    
    [ToolboxBitmap(typeof(DockIcon))]        
    [DefaultEvent("IconClick")]
    [DesignerCategory("自定义控件库")]
    [ToolboxItem(true)]
    public partial class DockIcon : Control
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The animation timer and the objects in the components container are disposed here,
        /// before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                _timer.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region designer
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// InitializeComponent must run before Init, because Init sets properties on a fully
        /// created container and timer.
        /// </summary>
        public DockIcon()
        {
            InitializeComponent();

            Init();
        }

        /// <summary>
        /// 图标点击事件
        /// </summary>
        public event IconClickEventHandler IconClick;
        public delegate void IconClickEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 要显示的图形
        /// </summary>
        [Description("要显示的图像")]
        [DisplayName("显示的图像")]
        [Bindable(true)]
        public Image Image { get; set; }

        private int _initlizesize;
        /// <summary>
        /// 初始大小
        /// </summary>
        [Bindable(true)]
        [Description("动画的最初大小")]
        [DisplayName("动画的最初大小")]
        public int InitlizeSize
        {
            get
            {
                return _initlizesize;
            }
            set
            {
                _initlizesize = value;
                // Setting the start size also resizes the control at once, so Init's value of 48
                // gives a 48x48 control before any animation.
                Size = new Size(value, value);
            }
        }

        /// <summary>
        /// 最末大小
        /// </summary>
        [Bindable(true)]
        [Description("动画的最终大小")]
        [DisplayName("动画的最终大小")]
        public int AlterSize { get; set; }

        /// <summary>
        /// 动画重复周期
        /// </summary>
        [DisplayName("动画的重复周期")]
        [Description("动画的重复周期")]
        [Bindable(true)]
        public int TimerInterval
        {
            // The timer keeps its interval as a double in milliseconds, so the getter truncates it
            // to an int.
            get { return (int)_timer.Interval; }
            set { _timer.Interval = value; }
        }

        /// <summary>
        /// 大小的步进 
        /// </summary>
        [Bindable(true)]
        [Description("大小的步进")]
        [DisplayName("大小的步进")]
        public int SizeStep { get; set; }


        /// <summary>
        /// 图标的绑定，图是否靠右
        /// </summary>
        [Bindable(true)]
        [Description("图标的绑定")]
        [DisplayName("图标的绑定")]
        public AnchorStyles ImageAnchor { get; set; }

        /// <summary>
        /// 当鼠标点击时候大小的变化
        /// </summary>
        [DisplayName("鼠标点击的时候图形大小变化")]
        [Description("鼠标点击的时候图形大小变化")]
        [Bindable(true)]
        public int HoverImageResize { get; set; }

        /// <summary>
        /// 当鼠标点击时候大小的变化量
        /// </summary>
        [Bindable(true)]
        [Description("鼠标点击的时候图形大小变化量")]
        [DisplayName("鼠标点击的时候图形大小变化量")]
        public int HoverImageResizeStep { get; set; }


        /// <summary>
        /// 动作重复周期
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// 当前状态，进行大小变化，鼠标离开恢复大小，鼠标不动
        /// </summary>
        private State _state;
        /// <summary>
        /// 最初始的位置
        /// </summary>
        private Point _orgLocation;
        /// <summary>
        /// 是否已经初始化
        /// </summary>
        private bool _init;
        /// <summary>
        /// 动画大小
        /// </summary>
        private int _animationsize;
        /// <summary>
        /// 已经完成一次动画效果
        /// </summary>
        private bool _animated;
        /// <summary>
        /// Set by a click and cleared when the animation reaches Stop, so IconClick fires once per
        /// completed click animation and not after plain hover animations.
        /// </summary>
        private bool _isclick;

        private void Init()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            BackColor = Color.Transparent;
            // A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the
            // resize methods marshal back with Invoke.
            _timer = new System.Timers.Timer()
                {
                    AutoReset = true,
                    Interval = 15
                };
            _timer.Elapsed += _timer_Elapsed;
            InitlizeSize = 48;
            AlterSize = 64;
            SizeStep = 2;
            HoverImageResize = -10;
            HoverImageResizeStep = 2;
            MouseEnter += DockIcon_MouseEnter;
            MouseLeave += DockIcon_MouseLeave;
            Click += DockIcon_Click;
            _isclick = false;
        }

        void DockIcon_Click(object sender, EventArgs e)
        {
            // A zero change would give no pulse, so the click is dropped and IconClick is never
            // raised for it.
            if (HoverImageResize == 0)
            {
                return;
            }
            _isclick = true;

            // With the defaults (AlterSize 64, HoverImageResize -10), the pulse target is 54, and
            // the icon first shrinks because the change is negative.
            _animationsize = AlterSize + HoverImageResize;
            if (HoverImageResize > 0)
            {
                _state = State.SizeAdd;
            }
            else {
                _state = State.SizeMinus;
            }
            // Clearing this flag makes the first arrival at the pulse target turn the animation
            // back toward AlterSize, instead of ending the pulse.
            _animated = false;
            _timer.Enabled = true;
        }

        void DockIcon_MouseLeave(object sender, EventArgs e)
        {
            _state = State.SizeMinus;
            _timer.Enabled = true;
        }

        void DockIcon_MouseEnter(object sender, EventArgs e)
        {
            _state = State.SizeAdd;
            _timer.Enabled = true;
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The original location is captured on the first tick, after layout has placed the
            // control, and every later position is computed from it.
            if (!_init)
            {
                _orgLocation = this.Location;
                this.BackColor = Color.Transparent;
                _init = true;
            }
            switch (_state)
            {
                case State.Stop:
                    // Stop only reaches this case after the UI-thread resize set it, but the event
                    // is raised here on the timer thread, so handlers that touch controls need
                    // their own Invoke.
                    if (_isclick)
                    {
                        _isclick = false;
                        if (IconClick != null)
                        {
                            IconClick(this, new EventArgs());
                        }
                    }
                    _timer.Enabled = false;
                    break;
                case State.SizeAdd:
                    EnlargeSize();
                    break;
                case State.SizeMinus:
                    MinusSize();
                    break;
            }

        }

        private void MinusSize()
        {
            if (InvokeRequired)
            {
                // Invoke blocks the timer thread until the UI thread has applied this step, so
                // ticks do not pile up resizes.
                Invoke(new MethodInvoker(MinusSize));
                return;
            }
            int size = this.Size.Height;
            // A non-zero _animationsize means a click pulse is running; it uses
            // HoverImageResizeStep, while plain hover animation uses SizeStep.
            if (_animationsize != 0)
            {
                if (size > _animationsize)
                {
                    size -= HoverImageResizeStep;
                }
                // Trace with the defaults: 64 shrinks by 2 per tick to 54, then the target becomes
                // 64 and the state becomes SizeAdd; on the way back EnlargeSize reaches 64 and
                // clears the target to 0; one more tick sees size >= AlterSize and sets Stop; the
                // tick after that raises IconClick.
                if (size <= _animationsize)
                {
                    // Clamping keeps the size from passing the target when the distance is not a
                    // multiple of the step.
                    size = _animationsize;
                    if (!_animated)
                    {
                        _animated = true;
                        _animationsize = AlterSize;
                        _state = State.SizeAdd;
                    }
                    else
                    {
                        _animationsize = 0;
                        _state = State.Stop;
                    }
                }
            }
            else
            {
                // Hover shrink stops at InitlizeSize, and the last step is clamped to it.
                if (size > InitlizeSize)
                {
                    size -= SizeStep;
                }
                if (size <= InitlizeSize)
                {
                    size = InitlizeSize;
                    _state = State.Stop;
                }
            }
            this.Size = new Size(size, size);
            SetWindowPosition();
            Invalidate();
        }

        private void EnlargeSize()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(EnlargeSize));
                return;
            }
            int size = this.Size.Height;
            if (_animationsize != 0)
            {
                // This mirrors MinusSize for a positive HoverImageResize: the pulse grows to
                // AlterSize + HoverImageResize, then returns to AlterSize with SizeMinus.
                if (size < _animationsize)
                {
                    size += HoverImageResizeStep;
                }

                if (size >= _animationsize)
                {
                    size = _animationsize;
                    if (!_animated)
                    {
                        _animated = true;
                        _animationsize = AlterSize;
                        _state = State.SizeMinus;
                    }
                    else
                    {
                        _animationsize = 0;
                    }
                }
            }
            else
            {
                // Hover growth stops at AlterSize, and the last step is clamped to it, so an
                // AlterSize below the current size snaps straight to AlterSize.
                if (size < AlterSize)
                {
                    size += SizeStep;
                }
                if (size >= AlterSize)
                {
                    size = AlterSize;
                    _state = State.Stop;
                }
            }
            this.Size = new Size(size, size);
            SetWindowPosition();
            Invalidate();
        }

        private void SetWindowPosition()
        {
            int size = this.Height;
            int position_left = _orgLocation.X;
            int position_top = _orgLocation.Y;
            // The offset is the growth over the start size, for example 64 - 48 = 16.
            int growth = size - InitlizeSize;
            // With a Right anchor the control moves left by the growth, so its right edge stays
            // put; Bottom does the same for the bottom edge.
            if ((ImageAnchor & AnchorStyles.Right) == AnchorStyles.Right)
            {
                position_left -= growth;
            }
            if ((ImageAnchor & AnchorStyles.Bottom) == AnchorStyles.Bottom)
            {
                position_top -= growth;
            }
            // With no anchor the control moves by half the growth on each axis (8 and 8 for 16),
            // which keeps its centre roughly in place; Left or Top alone leaves the top-left
            // corner fixed.
            if (ImageAnchor == AnchorStyles.None)
            {
                position_left -= growth / 2;
                position_top -= growth / 2;
            }
            this.Location = new Point(position_left, position_top);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (Image != null)
            {
                Graphics g = pe.Graphics;
                // The image is stretched to a square of the current height, so it scales with the
                // animation.
                g.DrawImage(Image, 0, 0, this.Size.Height, this.Size.Height);
            }
        }
        private enum State
        {
            Stop,
            SizeAdd,
            SizeMinus
        }
    }
}
