/*
 * Example: a two-page wizard built from the library's own controls. The first page asks for a
 * folder and a project name (with a cue text), the second edits a list of file names; the result
 * and the data handed on by the last page are printed when the wizard closes.
 */
using System;
using System.Windows.Forms;
using FSLib.Windows.Components;
using FSLib.Windows.Controls;
using FSLib.Windows.Dialogs;

namespace FSLib.Windows.Example
{
    /// <summary>
    /// Filled across the pages: FolderPage's GoNext sets Folder and Name, and FilesPage's GoNext
    /// adds Files.
    /// </summary>
    public class ProjectSettings
    {
        public string Folder { get; set; }
        public string Name { get; set; }
        public string[] Files { get; set; }

        public override string ToString()
        {
            // A null Files prints as nothing after Files=, and the default items print as
            // Files=readme.txt,setup.exe.
            return string.Format("Folder={0}; Name={1}; Files={2}", Folder, Name, Files == null ? "" : string.Join(",", Files));
        }
    }

    public class FolderPage : WizardPageBase
    {
        private readonly FolderSelector _folder = new FolderSelector();
        private readonly TextBox _name = new TextBox();
        private readonly CueProvider _cues = new CueProvider();

        public FolderPage()
        {
            StepInfo = new StepInfo { Name = "选择位置" };
            Controls.Add(new Label { Text = "项目文件夹：", Location = new System.Drawing.Point(20, 20), AutoSize = true });
            _folder.SetBounds(20, 45, 380, 21);
            // The page opens on the process's working directory.
            _folder.SelectedPath = Environment.CurrentDirectory;
            _name.SetBounds(20, 80, 380, 21);
            // SetCue makes _cues this cue's Provider and keeps the cue under _name; the bool is
            // the mode that CueInfoTypeConvertor writes back as UseWin32Behavior.
            _cues.SetCue(_name, new CueInfo(true, "输入项目名称..."));
            Controls.Add(_folder);
            Controls.Add(_name);
        }

        public override object GoNext()
        {
            // Reuses a ProjectSettings already in Data or starts a new one, so on a repeat pass
            // only Folder and Name change on it and Files is kept.
            ProjectSettings settings = Data as ProjectSettings ?? new ProjectSettings();
            settings.Folder = _folder.SelectedPath;
            settings.Name = _name.Text;
            return settings;
        }
    }

    public class FilesPage : WizardPageBase
    {
        private readonly ObjectCollectionEditor _files = new ObjectCollectionEditor();

        public FilesPage()
        {
            StepInfo = new StepInfo { Name = "文件列表" };
            HeaderText = "文件列表";
            StepDescription = "添加、删除或调整项目包含的文件";
            _files.SetBounds(10, 10, 412, 225);
            // The chained assignment turns on all three editing actions.
            _files.EnableAdd = _files.EnableDelete = _files.EnableReorder = true;
            _files.Items = new object[] { "readme.txt", "setup.exe" };
            Controls.Add(_files);
        }

        public override object GoNext()
        {
            // Expects the ProjectSettings from FolderPage's GoNext: a null Data throws on the next
            // line, and any other type throws InvalidCastException here.
            ProjectSettings settings = (ProjectSettings)Data;
            settings.Files = _files.GetItems<string>();
            return settings;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its dialogs.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            WizardWithBanner wizard = new WizardWithBanner();
            wizard.AppText = "FSLib.Windows 示例";
            wizard.HeaderText = "新建项目";
            wizard.StepDescription = "按步骤填写项目信息";
            wizard.AddStep(new FolderPage());
            wizard.AddStep(new FilesPage());
            // Blocks until the wizard closes, and only then does Main print the result and
            // PageData, whose ToString is ProjectSettings' own when it holds one.
            DialogResult result = wizard.ShowDialog();
            Console.WriteLine("DialogResult: " + result);
            Console.WriteLine("PageData: " + wizard.PageData);
        }
    }
}
