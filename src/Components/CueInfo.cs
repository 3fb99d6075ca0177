/*
 * Shows a placeholder hint, optionally with an image, on one attached input control, either
 * natively or by painting it itself. In native mode the hint text goes to the control's window as
 * a single message. In owner-draw mode the window handle is registered with
 * CueOwnerDrawMessageFilter, and DrawWaterMark paints the text and image onto the client area.
 * Every appearance setter ends in OnCueInfoChanged, which reapplies the hint only once both a
 * control and a Provider are set. Measured sizes and the prepared image are cached and cleared by
 * the setters that affect them, then rebuilt on the next draw. The ICustomTypeDescriptor members
 * hide the appearance properties whenever native mode is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using FSLib.Windows.Win32.UnsafeNativeMethods;

namespace FSLib.Windows.Components
{
    [DebuggerDisplay("{DebuggerView}")]
    [TypeConverter(typeof(CueInfoTypeConvertor))]
    public partial class CueInfo : ICustomTypeDescriptor
    {
        /// <summary>
        /// A static handler shared by every instance, invoked after a change has been applied, with
        /// the changed instance as sender.
        /// </summary>
        public static EventHandler CueInfoChanged;
        /// <summary>
        /// Returns without applying or notifying while no control or Provider is attached, so
        /// settings made earlier take effect only through the ApplyCueInfo calls in the Control
        /// setter and in Control_HandleCreated.
        /// </summary>
        protected virtual void OnCueInfoChanged()
        {
            if (_control == null || this.Provider==null) // 目标控件为空或无Provider则不显示Cue消息
            {
                return;
            }

            ApplyCueInfo();
            if (CueInfoChanged != null)
            {
                CueInfoChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 在每次绘制之前，决定是否显示水印信息。
        /// </summary>
        public event EventHandler<CheckShouldBeDisplayEventArgs> CheckShouldDisplay;
        /// <summary>
        /// With no subscriber it answers false, so the hint is not shown; otherwise subscribers get
        /// the focus state and set ShouldDisplay, which starts out false.
        /// </summary>
        internal virtual bool OnCheckShouldDisplay(bool isFocused)
        {
            if (CheckShouldDisplay == null) return false;

            CheckShouldBeDisplayEventArgs e = new CheckShouldBeDisplayEventArgs();
            e.IsFocused = isFocused;

            CheckShouldDisplay(this, e);
            return e.ShouldDisplay;
        }

        /// <summary>
        /// Mirrors Multiline of an attached TextBox; it is set on attach, kept current by
        /// Control_MultilineChanged, and read by Control_LostFocus.
        /// </summary>
        private bool _isMultiLineTextBox = false;

        [Browsable(false)]
        public bool IsMultiLineTextBox
        {
            get { return _isMultiLineTextBox; }
        }

        private bool _hideOnFocus = true;
        [SRDescription("CueInfo_HideOnFocus")]
        [SRDisplayName("CueInfo_HideOnFocus")]
        [DefaultValue(true)]
        public bool HideOnFocus
        {
            get { return _hideOnFocus; }
            set
            {
                _hideOnFocus = value;
                OnCueInfoChanged();
            }
        }

        private string _text;
        [SRDescription("CueInfo_Text")]
        [DefaultValue(false)]
        [Localizable(true)]
        [SRDisplayName("CueInfo_Text")]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        [SettingsBindable(true)]
        [NotifyParentProperty(true)]
        public string Text
        {
            get { return _text; }
            set
            {
                // Clearing both cached sizes makes DrawWaterMark measure again, because it
                // recomputes them whenever they equal Size.Empty.
                _textSize = Size.Empty;
                _drawingSize = Size.Empty;
                _text = value;
                OnCueInfoChanged();
            }
        }

        private string DebuggerView
        {
            get
            {
                return string.Format("{0}{1}", Text, HideOnFocus ? " (auto hide)" : "");
            }
        }

        /// <summary>
        /// 获取此属性所在的CueProvider
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CueProvider Provider { get; set; }


        /// <summary>
        /// _control keeps the object exactly as assigned, while _editControl holds the Control that
        /// CueProvider.GetEditControl resolves from it and that all drawing and handle work uses.
        /// </summary>
        private object _control;
        private Control _editControl;
        /// <summary>
        /// 获取此属性关联的目标Control
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Control EditControl
        {
            get { return _editControl; }
        }


        /// <summary>
        /// 关联的控件
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Control
        {
            get { return _control; }
            set
            {
                Control control = CueProvider.GetEditControl(value) as Control;
                // Assigning the object that is already attached does nothing, and assigning a
                // different one while attached throws, so switching controls takes a null
                // assignment first.
                if (control != null && control == _control) return;
                if (control != null && _control != null) throw new InvalidOperationException();
                // Unhooks the previous control with the same handlers and conditions used when it
                // was attached, including the LostFocus hook that exists only when
                // OS.OSMajorVersion is below 6, and drops its handle from the owner-draw filter.
                Control prevControl = CueProvider.GetEditControl(_control) as Control;
                if (prevControl != null)
                {
                    prevControl.HandleCreated -= new EventHandler(Control_HandleCreated);
                    prevControl.HandleDestroyed -= new EventHandler(Control_HandleDestroyed);
                    prevControl.Disposed -= new EventHandler(Control_Disposed);
                    if (_control is TextBox)
                    {
                        TextBox textBox = _control as TextBox;
                        textBox.MultilineChanged -= new EventHandler(Control_MultilineChanged);
                        if (OS.OSMajorVersion < 6) textBox.LostFocus -= new EventHandler(Control_LostFocus);
                    }
                    CueOwnerDrawMessageFilter.RemoveHandleFromFilter(CueProvider.GetWindowHandle(prevControl));
                }
                _control = value;
                if (control != null)
                {
                    control.HandleCreated += new EventHandler(Control_HandleCreated);
                    control.HandleDestroyed += new EventHandler(Control_HandleDestroyed);
                    control.Disposed += new EventHandler(Control_Disposed);
                    if (control is TextBox)
                    {
                        TextBox textBox = control as TextBox;
                        textBox.MultilineChanged += new EventHandler(Control_MultilineChanged);
                        _isMultiLineTextBox = textBox.Multiline;
                        if (OS.OSMajorVersion < 6) textBox.LostFocus += new EventHandler(Control_LostFocus);
                    }
                    // List boxes, checked list boxes and list views are always drawn by this
                    // class, never natively.
                    if (control is ListBox || control is CheckedListBox || control is ListView)
                    {
                        UseWin32Behavior = false;
                    }
                    _editControl = control;
                    // When the handle does not exist yet, Control_HandleCreated registers the
                    // control and applies the hint later; an existing handle gets both now.
                    if (control.IsHandleCreated) Control_HandleCreated(control, EventArgs.Empty);
                }
                else
                {
                    _editControl = null;
                }
            }
        }


        /// <summary>
        /// Paints directly after focus loss, but only in owner-draw mode, only for a multi-line
        /// TextBox, and only while it holds no text.
        /// </summary>
        void Control_LostFocus(object sender, EventArgs e)
        {
            if (_useWin32Behavior || !_isMultiLineTextBox || _editControl.Text.Length > 0) return;
            RECT rect = new RECT();
            User32.GetClientRect(_editControl.Handle, ref rect);
            DrawWaterMark(_editControl.Handle, rect);
        }

        void Control_MultilineChanged(object sender, EventArgs e)
        {
            _isMultiLineTextBox = (_control as TextBox).Multiline;
        }

        void Control_HandleCreated(object sender, EventArgs e)
        {
            // The native message and filter registration both need a live window, so registration
            // and application wait for the handle to exist.
            if (!UseWin32Behavior) CueOwnerDrawMessageFilter.AddHandleToFilter(CueProvider.GetWindowHandle(_control), this);
            ApplyCueInfo();
        }

        /// <summary>
        /// The handle is still valid while HandleDestroyed runs, but gone once Disposed is raised,
        /// so the filter entry is dropped here.
        /// </summary>
        void Control_HandleDestroyed(object sender, EventArgs e)
        {
            CueOwnerDrawMessageFilter.RemoveHandleFromFilter(CueProvider.GetWindowHandle(_editControl));
        }

        /// <summary>
        /// Setting Control to null unhooks the events, the filter entry having gone with the
        /// handle, and clearing Provider keeps later setter calls from applying anything.
        /// </summary>
        private void Control_Disposed(object sender, EventArgs e)
        {
            this.Control = null;
            this.Provider = null;
        }

        private bool _useWin32Behavior = true;
        [SRDisplayName("CueInfo_UseWin32Behavior")]
        [SRDescription("CueInfo_UseWin32Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool UseWin32Behavior
        {
            get { return _useWin32Behavior; }
            // The old hint is cleared before the field changes, so ClearCueInfo still works in the
            // previous mode; list controls are forced to owner-draw, and filter registration is
            // swapped only if the handle already exists, otherwise Control_HandleCreated handles
            // it.
            set
            {
                if (_editControl != null && (_editControl is ListBox || _editControl is CheckedListBox || _editControl is ListView))
                {
                    value = false;
                }
                this.ClearCueInfo();
                _useWin32Behavior = value;
                if (_editControl != null && _editControl.IsHandleCreated)
                {
                    if (_useWin32Behavior)
                    {
                        CueOwnerDrawMessageFilter.RemoveHandleFromFilter(CueProvider.GetWindowHandle(_editControl));
                    }
                    else
                    {
                        CueOwnerDrawMessageFilter.AddHandleToFilter(CueProvider.GetWindowHandle(_editControl), this);
                    }
                }
                OnCueInfoChanged();
            }
        }

        /// <summary>
        /// A null font makes drawing fall back to the edit control's own font.
        /// </summary>
        private Font _waterMarkFont;
        [Category("Appearance")]
        [SRDisplayName("CueInfo_WaterMarkFont")]
        [SRDescription("CueInfo_WaterMarkFont")]
        public Font WaterMarkFont
        {
            get { return _waterMarkFont; }
            set
            {
                _textSize = Size.Empty;
                _drawingSize = Size.Empty;
                _waterMarkFont = value;
                OnCueInfoChanged();
            }
        }


        private Color _waterMarkColor;
        [SRDescription("CueInfo_WaterMarkColor")]
        [SRDisplayName("CueInfo_WaterMarkColor")]
        [Category("Appearance")]
        public Color WaterMarkColor
        {
            get { return _waterMarkColor; }
            set
            {
                _waterMarkColor = value;
                OnCueInfoChanged();
            }
        }

        private ContentAlignment _alignment;
        [SRDescription("CueInfo_Alignment")]
        [SRDisplayName("CueInfo_Alignment")]
        [Category("Appearance")]
        public ContentAlignment Alignment
        {
            get { return _alignment; }
            set
            {
                _alignment = value;
                OnCueInfoChanged();
            }
        }


        private Padding _padding;
        [Category("Appearance")]
        [SRDisplayName("CueInfo_Padding")]
        [SRDescription("CueInfo_Padding")]
        public Padding Padding
        {
            get { return _padding; }
            set
            {
                _padding = value;
                OnCueInfoChanged();
            }
        }


        private Image _waterMarkImage;
        [SRDisplayName("CueInfo_WaterMarkImage")]
        [Category("Appearance")]
        [SRDescription("CueInfo_WaterMarkImage")]
        public Image WaterMarkImage
        {
            get { return _waterMarkImage; }
            set
            {
                // Dropping the prepared image and the cached sizes makes DrawWaterMark call
                // CreateDrawImage and measure again before the next paint.
                _textSize = Size.Empty;
                _drawingSize = Size.Empty;
                _drawingImg = null;
                _waterMarkImage = value;
                OnCueInfoChanged();
            }
        }

        private int _imageTextSpace;
        [SRDescription("CueInfo_ImageTextSpace")]
        [DefaultValue(5)]
        [Category("Appearance")]
        [SRDisplayName("CueInfo_ImageTextSpace")]
        public int ImageTextSpace
        {
            get { return _imageTextSpace; }
            set
            {
                _textSize = Size.Empty;
                _drawingSize = Size.Empty;
                _imageTextSpace = value;
                OnCueInfoChanged();
            }
        }

        private Size _waterMarkImageSize;
        [SRDisplayName("CueInfo_WaterMarkImageSize")]
        [SRDescription("CueInfo_WaterMarkImageSize")]
        [Category("Appearance")]
        public Size WaterMarkImageSize
        {
            get { return _waterMarkImageSize; }
            set
            {
                _textSize = Size.Empty;
                _drawingSize = Size.Empty;
                _drawingImg = null;
                _waterMarkImageSize = value;
                OnCueInfoChanged();
            }
        }


        private TextImageRelation _textImageAlign;
        [Category("Appearance")]
        [SRDisplayName("CueInfo_TextImageAlign")]
        [SRDescription("CueInfo_TextImageAlign")]
        public TextImageRelation TextImageAlign
        {
            get { return _textImageAlign; }
            set
            {
                // Overlay and the stacked layouts throw, so the text and image always sit side by
                // side on one row.
                if (value == TextImageRelation.Overlay || value == TextImageRelation.ImageAboveText || value == TextImageRelation.TextAboveImage)
                {
                    throw new InvalidOperationException(SR.CueInfo_TextImageAlignInvalid);
                }
                _textImageAlign = value;
                OnCueInfoChanged();
            }
        }


        /// <summary>
        /// Percentage from 0 to 100 that DrawWaterMark turns into brush alpha; 80 gives 255 * 80 /
        /// 100 = 204.
        /// </summary>
        private int _opacity = 80;
        [Category("Appearance")]
        [SRDisplayName("CueInfo_Opacity")]
        [SRDescription("CueInfo_Opacity")]
        [DefaultValue(80)]
        public int Opacity
        {
            get { return _opacity; }
            set
            {
                if (value < 0 || value > 100) throw new ArgumentOutOfRangeException();
                _opacity = value;
                OnCueInfoChanged();
            }
        }

        /// <summary>
        /// Draw-time caches: the image CreateDrawImage prepares, where null means rebuild, the
        /// measured text size, and the combined text-and-image size, where Size.Empty means
        /// recompute.
        /// </summary>
        private Image _drawingImg;
        private SizeF _textSize;
        private SizeF _drawingSize;

        /// <summary>
        /// Native mode, default font, GrayText colour, MiddleLeft alignment, no padding, no image,
        /// 5 pixels of spacing, image before text and opacity 80.
        /// </summary>
        public CueInfo(bool hideOnFocus, string text)
            : this(hideOnFocus, text, true, null, SystemColors.GrayText, ContentAlignment.MiddleLeft, Padding.Empty, null, 5, Size.Empty, TextImageRelation.ImageBeforeText, 80)
        {
        }

        /// <summary>
        /// Empty text that hides on focus, with the same appearance defaults and the given mode.
        /// </summary>
        public CueInfo(bool useWin32Behavior)
            : this(true, string.Empty, useWin32Behavior, null, SystemColors.GrayText, ContentAlignment.MiddleLeft, Padding.Empty, null, 5, Size.Empty, TextImageRelation.ImageBeforeText, 80)
        {
        }

        public CueInfo(bool hideOnFocus, string text, bool useWin32Behavior, Font waterMarkFont, Color waterMarkColor, ContentAlignment alignment, Padding padding, Image waterMarkImage, int imageTextSpace, Size waterMarkImageSize, TextImageRelation textImageAlign, int opacity)
        {
            // Fields are set directly and no setter runs, so nothing is applied or raised until a
            // control is attached.
            _hideOnFocus = hideOnFocus;
            _text = text;
            _useWin32Behavior = useWin32Behavior;
            _waterMarkFont = waterMarkFont;
            _waterMarkColor = waterMarkColor;
            _alignment = alignment;
            _padding = padding;
            _waterMarkImage = waterMarkImage;
            _imageTextSpace = imageTextSpace;
            _waterMarkImageSize = waterMarkImageSize;
            _textImageAlign = textImageAlign;
            _opacity = opacity;
        }

        /// <summary>
        /// Needs a live handle. In native mode a null or empty Text clears the hint and any other
        /// text sends it; in owner-draw mode the control is refreshed so its paint path draws the
        /// watermark again.
        /// </summary>
        internal void ApplyCueInfo()
        {
            if (_editControl == null || !_editControl.IsHandleCreated)
            {
                return;
            }

            if (UseWin32Behavior)
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    ApplyCueInfoWin32();
                }
                else
                {
                    ClearCueInfoWin32();
                }
            }
            else
            {
                ApplyCueInfoOwnerDraw();
            }

        }

        internal void ClearCueInfo()
        {
            if (_editControl == null || !_editControl.IsHandleCreated)
            {
                return;
            }
            // Only native mode has a hint to withdraw by message; the refresh always follows so
            // that any self-drawn watermark is erased.
            if (UseWin32Behavior)
            {
                ClearCueInfoWin32();
            }
            _editControl.Refresh();

        }

        private void ApplyCueInfoOwnerDraw()
        {
            if (_editControl == null) return;
            _editControl.Refresh();
        }

        private void ClearCueInfoWin32()
        {
            IntPtr handle = CueProvider.GetWindowHandle(_editControl);
            if (handle == IntPtr.Zero) return;
            // A single space with an explicit terminator is sent in place of the text; the array
            // is pinned with fixed so the pointer stays valid during the synchronous SendMessage.
            byte[] strBytes = Encoding.Unicode.GetBytes(" \0");
            unsafe
            {
                fixed (byte* p = &strBytes[0])
                {
                    // HideOnFocus true sends 0 as wParam and false sends 1.
                    User32.SendMessage(handle, 0x1501, HideOnFocus ? 0 : 1, (IntPtr)p);
                }
            }

        }

        private void ApplyCueInfoWin32()
        {
            IntPtr handle = CueProvider.GetWindowHandle(_editControl);
            if (handle == IntPtr.Zero) return;
            // While the provider reports itself disabled an empty string is sent, which withdraws
            // the hint without detaching anything.
            string cueText = this.Provider.EnabledInternal ? _text : string.Empty;
            // The appended terminator ends the UTF-16 string and keeps the array non-empty, so
            // &strBytes[0] is valid even for empty text.
            byte[] strBytes = Encoding.Unicode.GetBytes(cueText + "\0");
            unsafe
            {
                fixed (byte* p = &strBytes[0])
                {
                    User32.SendMessage(handle, 0x1501, HideOnFocus ? 0 : 1, (IntPtr)p);
                }
            }
        }

        /// <summary>
        /// Paints one watermark onto the window's client area: it builds the prepared image, the
        /// text size and the total size in that order, finds the start point, then draws the parts
        /// left to right.
        /// </summary>
        internal void DrawWaterMark(IntPtr handle, RECT rect)
        {
            Graphics g = Graphics.FromHwnd(handle);
            // Alpha comes from Opacity, so 80 gives 204 out of 255, laid over WaterMarkColor.
            SolidBrush sb = new SolidBrush(Color.FromArgb((255 * _opacity) / 100, WaterMarkColor));
            var rectSize = rect.Size;
            /* 绘制的对象需要先计算绘制的尺寸*/
            if (_waterMarkImage != null && _drawingImg == null) CreateDrawImage(rect);
            if (_textSize == Size.Empty) EnsureTextSize(g, rectSize);
            if (_drawingSize == Size.Empty) EnsureDrawingSize();
            /*绘制偏移的起点*/
            PointF start = GetStartPoint(rect);

            // Centres the text vertically inside the block; with a block 20 high and text 14 high
            // it starts 3 pixels down. When text comes first it moves start past its width plus
            // the spacing.
            Action DrawTextAction = () =>
            {
                float x = start.X;
                float y = start.Y + (_drawingSize.Height - _textSize.Height) / 2;

                g.DrawString(Text, WaterMarkFont ?? _editControl.Font, sb, new RectangleF(x, y, _textSize.Width, _textSize.Height));

                if (_textImageAlign == TextImageRelation.TextBeforeImage) start = new PointF(start.X + _textSize.Width + _imageTextSpace, start.Y);
            };

            // Centres the image vertically the same way; when the image comes first it moves start
            // past its width plus the spacing so the text follows.
            Action DrawImageAction = () =>
            {
                if (_waterMarkImage == null) return;

                float x = start.X;
                float y = start.Y + (_drawingSize.Height - _drawingImg.Height) / 2;
                g.DrawImage(_drawingImg, new PointF(x, y));

                if (_textImageAlign == TextImageRelation.ImageBeforeText) start = new PointF(start.X + _drawingImg.Width + _imageTextSpace, start.Y);
            };

            // The draw order decides which action moves start; any layout other than the two
            // side-by-side ones draws text first.
            switch (_textImageAlign)
            {
                case TextImageRelation.ImageBeforeText:
                    DrawImageAction();
                    DrawTextAction();
                    break;
                case TextImageRelation.TextBeforeImage:
                    DrawTextAction();
                    DrawImageAction();
                    break;
                default:
                    DrawTextAction();
                    DrawImageAction();
                    break;
            }
            sb.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// 确保文本的大小被正确计算
        /// </summary>
        private void EnsureTextSize(Graphics g, Size size)
        {
            // Without an image the text is measured against the whole client size; with one the
            // available width shrinks, so 200 wide with a 16-pixel image and spacing 5 leaves 179.
            if (_waterMarkImage == null)
            {
                _textSize = g.MeasureString(Text, WaterMarkFont ?? _editControl.Font, size);
                return;
            }

            SizeF drawingSize = new SizeF(size.Width - _drawingImg.Width - _imageTextSpace, size.Height);
            _textSize = g.MeasureString(Text, WaterMarkFont ?? _editControl.Font, drawingSize);
        }

        /// <summary>
        /// 确保绘制的大小已经正确计算
        /// </summary>
        private void EnsureDrawingSize()
        {
            // Total block size: the widths add up and the taller part sets the height, so a 16x16
            // image, spacing 5 and 80x14 text give 101x16.
            if (_waterMarkImage == null)
            {
                _drawingSize = new SizeF(_textSize.Width, _textSize.Height);
                return;
            }
            _drawingSize = new SizeF(_drawingImg.Width + _imageTextSpace + _textSize.Width, Math.Max(_drawingImg.Height, _textSize.Height));
        }

        /// <summary>
        /// Returns the block's top-left corner in client coordinates from the client size, the
        /// cached block size and the padding. For MiddleLeft with client height 24, block height
        /// 16, Vertical padding 4 and Top 2, y = (24 - 16 - 4) / 2 + 2 = 4. Right alignments
        /// subtract Right padding and the block width from the client width, and bottom ones come
        /// to client height minus the block height minus Bottom.
        /// </summary>
        private PointF GetStartPoint(RECT rect)
        {
            /*计算起始位置*/
            switch (_alignment)
            {
                case ContentAlignment.BottomCenter:
                    return new PointF((rect.right - rect.left - _drawingSize.Width - _padding.Horizontal) / 2 + _padding.Left, rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical + _padding.Top);
                case ContentAlignment.BottomLeft:
                    return new PointF(_padding.Left, rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical + _padding.Top);
                case ContentAlignment.BottomRight:
                    return new PointF(rect.right - rect.left - (_padding.Right + _drawingSize.Width), rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical + _padding.Top);
                case ContentAlignment.MiddleCenter:
                    return new PointF((rect.right - rect.left - _drawingSize.Width - _padding.Horizontal) / 2 + _padding.Left, (rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical) / 2 + _padding.Top);
                case ContentAlignment.MiddleLeft:
                    return new PointF(_padding.Left, (rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical) / 2 + _padding.Top);
                case ContentAlignment.MiddleRight:
                    return new PointF(rect.right - rect.left - (_padding.Right + _drawingSize.Width), (rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical) / 2 + _padding.Top);
                case ContentAlignment.TopCenter:
                    return new PointF((rect.right - rect.left - _drawingSize.Width - _padding.Horizontal) / 2 + _padding.Left, _padding.Top);
                case ContentAlignment.TopLeft:
                    return new PointF(_padding.Left, _padding.Top);
                case ContentAlignment.TopRight:
                    return new PointF(rect.right - rect.left - (_padding.Right + _drawingSize.Width), _padding.Top);
                default:
                    return new PointF(_padding.Left, (rect.bottom - rect.top - _drawingSize.Height - _padding.Vertical) / 2 + _padding.Top);
            }
        }

        #region 内部的ICustomTypeDescriptor

        /// <summary>
        /// Carries the focus state to CheckShouldDisplay subscribers; ShouldDisplay starts false,
        /// so the hint stays hidden unless a handler opts in.
        /// </summary>
        public class CheckShouldBeDisplayEventArgs : EventArgs
        {
            public CheckShouldBeDisplayEventArgs()
            {
                this.ShouldDisplay = false;
            }
            /// <summary>
            /// 返回水印是否应该显示
            /// </summary>
            public bool ShouldDisplay { get; set; }
            public bool IsFocused { get; set; }
        }

        /// <summary>
        /// These members pass true for noCustomTypeDesc so TypeDescriptor reads the class's own
        /// metadata and does not call back into this descriptor.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Both GetProperties overloads pass through FilterProperties, so designers and grids
            // see only the properties that matter in the current mode.
            return FilterProperties(TypeDescriptor.GetProperties(this, attributes, true));
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return FilterProperties(TypeDescriptor.GetProperties(this, true));
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// In native mode only Text, HideOnFocus and UseWin32Behavior are kept, the only settings
        /// the message path reads; owner-draw mode returns the full collection unchanged.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection coll)
        {
            if (UseWin32Behavior)
            {
                var wantedProps = new String[] { "Text", "HideOnFocus", "UseWin32Behavior" };

                var filtered = new List<PropertyDescriptor>();
                foreach (var item in coll)
                {
                    var prop = item as PropertyDescriptor;
                    if (wantedProps.Contains(prop.Name)) filtered.Add(prop);
                }
                return new PropertyDescriptorCollection(filtered.ToArray());
            }
            return coll;
        }
        #endregion
    }

}
