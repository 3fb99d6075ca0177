/*
 * Design-time file-name editor for animation properties. The property grid runs InitializeDialog
 * before the open-file dialog appears, and this override starts it on the AVI filter, requires an
 * existing file and resolves shortcuts to their targets.
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace FSLib.Windows.Controls.Animation {
    /// <summary>
    /// AVI文件编辑器
    /// </summary>
    public sealed class AVIFileEditor : FileNameEditor {
        /// <summary>
        /// AVI文件编辑器
        /// </summary>
        public AVIFileEditor() {
        }
        /// <summary>
        /// 初始化编辑器
        /// </summary>
        /// <param name="openFileDialog"></param>
        protected override void InitializeDialog(OpenFileDialog openFileDialog) {
            openFileDialog.Title = "打开动画文件";
            openFileDialog.Filter = "AVI Files|*.avi|All Files|*.*";
            openFileDialog.DefaultExt = "*.avi";
            openFileDialog.CheckFileExists = true;
            openFileDialog.DereferenceLinks = true;
        }

    }
}
