/*
 * Holds one item for a dialog surface, either a bitmap or a line of text with its font and brush,
 * together with the vertical size it takes up. The bitmap constructors set IsBitmap and take the
 * height from the image or from an argument, and the text constructors take it from the font's
 * line height. The caller sets DisplayYOffset and HorizontalAlignment to place the item; nothing
 * here draws it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Dialogs
{
    /// <summary>
    ///   用于表示一个可显示在指定表面上的对象。此类支持文本或者位图。
    /// </summary>
    public class clsDisplayObject
    {
        /// <summary>
        /// 初始化新的对象
        /// </summary>
        /// <param name="fileName">位图文件名</param>
        /// <param name="bmpWidth">位图显示宽度</param>
        /// <param name="bmpHeight">位图显示高度</param>
        public clsDisplayObject(string fileName, int bmpWidth, int bmpHeight)
        {
            // The bitmap is loaded from the file, and the display height comes from the bmpHeight
            // argument rather than from the image.
            _bitmap = new Bitmap(fileName);
            _displayHeight = bmpHeight;
            _isBitMap = true;
        }

        /// <summary>
        /// 初始化新的对象，以位图方式创建
        /// </summary>
        /// <param name="bmp">位图</param>
        public clsDisplayObject(Bitmap bmp)
        {
            _bitmap = bmp;
            // Display height is the bitmap's own pixel height.
            _displayHeight = bmp.Height;
            _isBitMap = true;
        }

        /// <summary>
        /// 初始化新的对象，以位图方式创建
        /// </summary>
        /// <param name="bmp">位图</param>
        /// <param name="hAlign">位图对齐方式</param>
        public clsDisplayObject(Bitmap bmp, HorizontalAlignment hAlign)
            : this(bmp)
        {
            this._horizAlign = hAlign;
        }


        /// <summary>
        /// 初始化新的对象，以文本方式创建
        /// </summary>
        public clsDisplayObject(string text, Font font, Brush textColor)
        {
            this._displayText = text;
            this._textColor = textColor;
            if (_objFont != null) _objFont.Dispose();
            _objFont = font;
            // Line height of the font, truncated to whole pixels, becomes the item's height.
            _displayHeight = (int)_objFont.GetHeight();
        }

        /// <summary>
        /// 初始化新的对象，以文本方式创建
        /// </summary>
        /// <param name="hAlign">文字对齐方式</param>
        public clsDisplayObject(string text, Font objFont, Brush textColor, HorizontalAlignment hAlign)
            : this(text, objFont, textColor)
        {
            _horizAlign = hAlign;
        }

        /// <summary>
        /// 初始化新的对象，以文本方式创建
        /// </summary>
        public clsDisplayObject(string text, string fontName, int fontSize, FontStyle fontStyle, Brush textColor)
            : this(text, new Font(fontName, fontSize, fontStyle), textColor)
        {
        }

        /// <summary>
        /// 初始化新的对象，以文本方式创建
        /// </summary>
        /// <param name="hAlign">文字对齐方式</param>
        public clsDisplayObject(string text, string fontName, int fontSize, FontStyle fontStyle, Brush textColor, HorizontalAlignment hAlign)
            : this(text, fontName, fontSize, fontStyle, textColor)
        {
            _horizAlign = hAlign;
        }

        private String _displayText = "";
        private Font _objFont;
        /// <summary>
        /// Text defaults to a white brush and left alignment, the first HorizontalAlignment value,
        /// until a constructor or setter changes them.
        /// </summary>
        private Brush _textColor = Brushes.White;
        private HorizontalAlignment _horizAlign;
        private bool _isBitMap;
        private int _displayHeight;
        /// <summary>
        /// Offset set by the consumer; this class only stores it.
        /// </summary>
        private int _displayYOffset;
        private Bitmap _bitmap;

        /// <summary>
        /// 获取或设置要显示的字体
        /// </summary>
        public Font DisplayFont
        {
            get
            {
                return _objFont;
            }
            set
            {
                _objFont = value;
                // Changing the font recomputes the display height, so a null font throws here.
                _displayHeight = (int)_objFont.GetHeight();
            }
        }

        /// <summary>
        /// 获取要显示的位图
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                return _bitmap;
            }
        }

        /// <summary>
        /// 获取或设置要显示的文本
        /// </summary>
        public string Text
        {
            get
            {
                return this._displayText;
            }
            set
            {
                _displayText = value;
            }
        }

        /// <summary>
        /// 获取文本显示的高度
        /// </summary>
        public int DisplayHeight
        {
            get
            {
                return _displayHeight;
            }
        }

        /// <summary>
        /// 获取或设置文本或位图相对表面的偏移位置坐标
        /// </summary>
        public int DisplayYOffset
        {
            get
            {
                return _displayYOffset;
            }
            set
            {
                _displayYOffset = value;
            }
        }

        /// <summary>
        /// 获取或设置文本的颜色
        /// </summary>
        public Brush TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        /// <summary>
        /// 获取一个值，指示此对象是否为位图
        /// </summary>
        public bool IsBitmap
        {
            get
            {
                return _isBitMap;
            }
        }

        /// <summary>
        /// 获取或设置文本或位图的对齐方式
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return _horizAlign; }
            set { _horizAlign = value; }
        }
    }
}
