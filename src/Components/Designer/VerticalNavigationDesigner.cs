/*
 * Design-time designer for the vertical navigation control. Its constructor adds an "edit step
 * list" command to the designer verbs, handled by EditSteps.
 */
using System;
using System.ComponentModel.Design;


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

        }

    }
}
