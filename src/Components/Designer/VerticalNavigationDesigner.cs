/*
 * Design-time designer for the vertical navigation control. Its constructor adds an "edit step
 * list" command to the designer verbs, handled by EditSteps.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;


namespace FSLib.Windows.Components.Designer
{
    /// <summary>
    /// 垂直导航条的设计器
    /// </summary>
    public class VerticalNavigationDesigner : ComponentDesigner
    {
        public VerticalNavigationDesigner()
            : base()
        {
            // Verbs added here show up in the designer's context menu for the component.
            Verbs.Add(new DesignerVerb("编辑步骤列表", EditSteps));
        }

        private void EditSteps(object sender, EventArgs e)
        {
            VerticalNavigation nav = this.Component as VerticalNavigation;
            // The collection editor writes the edited steps back into nav.Steps when the user
            // presses OK.
            EditorService service = new EditorService(nav);
            new CollectionEditor(typeof(StepCollection)).EditValue(service, service, nav.Steps);
            if (nav.AttachedControl != null)
            {
                nav.AttachedControl.Invalidate();
            }
        }

        /// <summary>
        /// Lets the collection editor show its form as a modal dialog outside a property grid.
        /// </summary>
        private class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public EditorService(object instance)
            {
                Instance = instance;
            }

            public IContainer Container { get { return null; } }
            public object Instance { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get { return TypeDescriptor.GetProperties(Instance)["Steps"]; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public DialogResult ShowDialog(Form dialog) { return dialog.ShowDialog(); }
            public void DropDownControl(Control control) { }
            public void CloseDropDown() { }
        }

    }
}
