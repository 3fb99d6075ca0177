/*
 * Gives input controls a "Cue" property: SetCue keeps one CueInfo for each control, makes itself the
 * cue's Provider and attaches the cue to the control, and a null cue detaches the one there was.
 * Enabled switches every cue it holds on or off. The static helpers resolve the control that takes
 * the input for an assigned object, and its window handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace FSLib.Windows.Components
{
    /// <summary>
    /// 为输入控件提供提示文字（水印）
    /// </summary>
    [ProvideProperty("Cue", typeof(Component))]
    public class CueProvider : Component, IExtenderProvider
    {
        private readonly Dictionary<object, CueInfo> _cues = new Dictionary<object, CueInfo>();

        private bool _enabled = true;
        /// <summary>
        /// 是否显示提示文字
        /// </summary>
        [Description("是否显示提示文字"), DisplayName("启用"), DefaultValue(true)]
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                foreach (CueInfo cue in _cues.Values)
                {
                    cue.ApplyCueInfo();
                }
            }
        }

        internal bool EnabledInternal
        {
            get { return _enabled; }
        }

        public bool CanExtend(object extendee)
        {
            Control control = GetEditControl(extendee);
            return control is TextBox || control is ListBox || control is ListView;
        }

        /// <summary>
        /// 获得控件的提示信息
        /// </summary>
        [Description("控件的提示文字"), DisplayName("提示文字"), DefaultValue(null)]
        public CueInfo GetCue(object control)
        {
            CueInfo cue;
            _cues.TryGetValue(control, out cue);
            return cue;
        }

        /// <summary>
        /// 设置控件的提示信息
        /// </summary>
        public void SetCue(object control, CueInfo cue)
        {
            CueInfo old = GetCue(control);
            if (old == cue) return;
            if (old != null)
            {
                old.ClearCueInfo();
                old.Control = null;
                old.Provider = null;
                _cues.Remove(control);
            }
            if (cue == null) return;
            cue.Provider = this;
            cue.Control = control;
            _cues[control] = cue;
        }

        /// <summary>
        /// 获得接受输入的控件
        /// </summary>
        public static Control GetEditControl(object control)
        {
            ToolStripControlHost host = control as ToolStripControlHost;
            return host != null ? host.Control : control as Control;
        }

        /// <summary>
        /// 获得接受输入的控件的窗口句柄，尚未创建时为 IntPtr.Zero
        /// </summary>
        public static IntPtr GetWindowHandle(object control)
        {
            Control editControl = GetEditControl(control);
            return editControl != null && editControl.IsHandleCreated ? editControl.Handle : IntPtr.Zero;
        }
    }

    /// <summary>
    /// 使设计器可以展开并生成 CueInfo
    /// </summary>
    public class CueInfoTypeConvertor : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            CueInfo cue = value as CueInfo;
            if (cue != null && destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                // Only the mode goes into the constructor; the designer writes the other
                // properties as assignments after it.
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(CueInfo).GetConstructor(new Type[] { typeof(bool) }), new object[] { cue.UseWin32Behavior }, false);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
