/*
 * Column header for Windows Forms lists whose constructors set the header text, and optionally the
 * width, in a single call.
 */
namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 扩展ColumnHeader，提供实用构造方式
    /// </summary>
    public class EXColumnHeader : System.Windows.Forms.ColumnHeader
    {
        public EXColumnHeader()
        {

        }
        public EXColumnHeader(string text)
        {
            this.Text = text;
        }
        public EXColumnHeader(string text, int width)
        {
            this.Text = text;
            this.Width = width;
        }
    }
}
