/*
 * A folder picker built from a text box and a browse button. The button opens a folder dialog, and
 * the chosen path passes through the SelectedPathChanged event before it reaches the text box. A
 * handler can reject the choice by clearing Valid, or put a different path in its place. The
 * control keeps a fixed height, and its text box keeps window colours even while read-only.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;


namespace FSLib.Windows.Controls
{
    /// <summary>
    /// 文件夹路径选择
    /// </summary>
    [ToolboxItem(true)]
    [DesignerCategory("常用控件库")]
    [DefaultEvent("SelectedPathChanged")]
    public partial class FolderSelector : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 构造
        /// </summary>
        public FolderSelector()
        {
            InitializeComponent();
            // The text box starts read-only, so a path normally arrives only through the dialog.
            // DisableManualInput reads and writes this same flag.
            txtUrl.ReadOnly = true;

            // A read-only text box takes the grey control colour by default. Forcing the window
            // colour keeps an enabled picker looking like a normal input.
            txtUrl.BackColor = SystemColors.Window;

            // Holds the height at 21 pixels, which is the inner text box's height, whatever size a
            // layout or the designer asks for. The width stays free.
            SizeChanged += (sender, e) => { this.Size = new Size(this.Width, 21); };
            EnabledChanged += (sender, e) =>
            {
                // Because read-only alone no longer turns the box grey, grey appears only when the
                // whole control is disabled.
                txtUrl.BackColor = (this.Enabled ? SystemColors.Window : SystemColors.Control);
            };
        }

        /// <summary>
        /// 浏览按钮文本
        /// </summary>
        [Localizable(true)]
        public string BrowserButtonText
        {
            get
            {
                return btnBrowser.Text;
            }
            set
            {
                btnBrowser.Text = value;
            }
        }

        /// <summary>
        /// 浏览文本框显示文字
        /// </summary>
        [Localizable(true)]
        public string BrowserDescription
        {
            get { return fbd.Description; }
            set { fbd.Description = value; }
        }

        /// <summary>
        /// 显示新建按钮
        /// </summary>
        public bool ShowNewFolderButton
        {
            get { return fbd.ShowNewFolderButton; }
            set { fbd.ShowNewFolderButton = value; }
        }

        /// <summary>
        /// 目录地址
        /// </summary>
        public string SelectedPath
        {
            // Setting the path from code writes the text box directly and raises no
            // SelectedPathChanged.
            get { return txtUrl.Text; }
            set { txtUrl.Text = value; }
        }

        /// <summary>
        /// 禁用直接输入文件夹路径
        /// </summary>
        [DefaultValue(true)]
        public bool DisableManualInput
        {
            get
            {
                return txtUrl.ReadOnly;
            }
            set
            {
                txtUrl.ReadOnly = value;
            }
        }


        /// <summary>
        /// Selected Path Changed
        /// </summary>
        public class SelectedPathChangedEventArgs : EventArgs
        {
            private string _selectedpath;
            /// <summary>
            /// Selected Path (valid if Valid is set to true)
            /// </summary>
            public string SelectedPath
            {
                get { return _selectedpath; }
                set { _selectedpath = value; }
            }

            /// <summary>
            /// Is Path Valid,Set to true will change the path else path not updated
            /// </summary>
			public bool Valid { get; set; }
        }

        /// <summary>
        /// delegate for SelectedPathChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void SelectedPathChangedHandler(object sender, SelectedPathChangedEventArgs e);

        /// <summary>
        /// Occurs when Selected Path Changed
        /// </summary>
        public event SelectedPathChangedHandler SelectedPathChanged;


        private void btnBrowser_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the path as it was and raises nothing.
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                // Valid starts true, so the dialog's path is accepted when there is no handler or
                // when no handler changes it.
                SelectedPathChangedEventArgs evt = new SelectedPathChangedEventArgs
                {
                    SelectedPath = fbd.SelectedPath,
                    Valid = true
                };

                if (null != SelectedPathChanged)
                {
                    SelectedPathChanged(this, evt);
                }

                if (evt.Valid)
                {
                    // Uses the event's SelectedPath, which a handler may have replaced with
                    // something other than the dialog's choice.
                    txtUrl.Text = evt.SelectedPath;
                }
            }
        }
    }

}
