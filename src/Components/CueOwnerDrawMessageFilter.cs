/*
 * Draws cue text over empty edit, list and list-view windows through one application-wide message
 * filter. Handles are registered with their CueInfo in a static map, and the filter is added to
 * Application while that map is non-empty and removed once it empties. On WM_PAINT for a
 * registered handle, the filter lets the control paint itself first. It then draws the watermark
 * over the client area and consumes the message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FSLib.Windows.Win32.UnsafeNativeMethods;


namespace FSLib.Windows.Components
{
    internal class CueOwnerDrawMessageFilter : IMessageFilter
    {
        /// <summary>
        /// Single shared instance, created lazily by MessageFilter.
        /// </summary>
        private static CueOwnerDrawMessageFilter _messageFilter;
        /// <summary>
        /// Window handle to cue settings; membership here is what PreFilterMessage checks.
        /// </summary>
        private static Dictionary<IntPtr, CueInfo> _managedHandles = new Dictionary<IntPtr, CueInfo>();
        // 为锁定静态变量而定义的参考对象。 
        private static object lockObject = new object();

        private CueOwnerDrawMessageFilter()
        {
        }

        /// <summary>
        /// Creation happens under lockObject so concurrent first reads still get one instance.
        /// </summary>
        public static CueOwnerDrawMessageFilter MessageFilter
        {
            get
            {
                lock (lockObject)
                {
                    if (_messageFilter == null)
                    {
                        _messageFilter = new CueOwnerDrawMessageFilter();
                    }
                }

                return _messageFilter;
            }
        }

        /// <summary>
        /// Zero or already-present handles are ignored, so the first CueInfo added for a handle is
        /// kept.
        /// </summary>
        public static void AddHandleToFilter(IntPtr handle, CueInfo cue)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }
            if (_managedHandles.ContainsKey(handle))
            {
                return;
            }

            _managedHandles.Add(handle, cue);
            EnsureFilterRegistered();
        }

        /// <summary>
        /// Zero or unknown handles are ignored; removing the last entry unregisters the filter.
        /// </summary>
        public static void RemoveHandleFromFilter(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return;
            }
            if (!_managedHandles.ContainsKey(handle))
            {
                return;
            }

            _managedHandles.Remove(handle);
            EnsureFilterRegistered();
        }

        /// <summary>
        /// IsRegistered makes registration change only on transitions: a count going from 0 to 1
        /// adds the filter, and 1 to 0 removes it.
        /// </summary>
        private static void EnsureFilterRegistered()
        {
            if (_managedHandles.Count > 0 && !MessageFilter.IsRegistered)
            {
                MessageFilter.IsRegistered = true;
                Application.AddMessageFilter(MessageFilter);
                
            }
            else if (_managedHandles.Count == 0 && MessageFilter.IsRegistered)
            {
                MessageFilter.IsRegistered = false;
                Application.RemoveMessageFilter(MessageFilter);
                
            }
        }

        public bool IsRegistered { get; private set; }

        public bool PreFilterMessage(ref Message m)
        {
            IntPtr handle = m.HWnd;
            // Returning false passes every other message on for normal dispatch.
            if (WM.PAINT != m.Msg || !_managedHandles.ContainsKey(handle))
            {
                return false;
            }

            CueInfo cue = _managedHandles[handle];
            bool hasFocus = (User32.GetFocus() == handle);
            Control owner = cue.EditControl;
            bool hasItems = false;
            if (owner is ListBox)
            {
                hasItems = (owner as ListBox).Items.Count > 0;
            }
            else if (owner is CheckedListBox)
            {
                hasItems = (owner as CheckedListBox).Items.Count > 0;
            }
            else if (owner is ListView)
            {
                hasItems = (owner as ListView).Items.Count > 0;
            }
            else
            {
                // With HideOnFocus, a focused but empty control counts as having content, so the
                // cue disappears while typing.
                hasItems = !string.IsNullOrEmpty(owner.Text) ||
                    (cue.HideOnFocus ? hasFocus : false);
            }

            // For example, with non-empty text and OnCheckShouldDisplay returning false, the
            // control paints normally without a cue.
            if (cue.UseWin32Behavior || (hasItems && !cue.OnCheckShouldDisplay(hasFocus)))
            {
                return false;
            }

            // Call windows procedure so the underlying control can process the message
            MSG msg = MSG.Create(m);
            // Painting the control first lets the watermark be drawn on top of its own output.
            User32.DispatchMessage(ref msg);

            RECT rt = new RECT();
            // A nonzero return means success; on failure no cue is drawn, but the message is still
            // consumed.
            if (User32.GetClientRect(handle, ref rt) != 0)
            {
                cue.DrawWaterMark(handle, rt);
            }

            // True stops Application from dispatching this paint message a second time.
            return true;
        }
    }
}
