/*
 * Win32 SIZE and RECT layouts. RECT keeps edges rather than width and height, and converts to and
 * from the Drawing types.
 */
using System.Drawing;

namespace FSLib.Windows.Win32.UnsafeNativeMethods
{
    public struct SIZE
    {
        public int cx;
        public int cy;


        public SIZE(int cx, int cy)
        {
            this.cx = cx;
            this.cy = cy;
        }
    }


    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;


        public RECT(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }


        public static RECT FromXYWH(int x, int y, int width, int height)
        {
            // For example, x 10, y 20, width 30 and height 40 give right 40 and bottom 60.
            return new RECT(x, y, (x + width), (y + height));
        }


        public Size Size
        {
            get
            {
                // Width or height comes out negative when right or bottom lies before left or top;
                // no normalising is done.
                return new Size((this.right - this.left), (this.bottom - this.top));
            }
        }


        public override string ToString()
        {
            // Prints left, top, width and height, so the rectangle above shows as 10,20,30,40
            // rather than its right and bottom edges.
            return (this.left + "," + this.top + "," + (this.right - this.left) + "," + (this.bottom - this.top));
        }


        public Rectangle ToRectangle()
        {
            return new Rectangle(new Point(this.left, this.top), this.Size);
        }
    }
}
