/*
 * Extends the standard progress bar so it can show a normal, error or paused state by sending the
 * native PBM_SETSTATE message to its window. ProgressState stores the chosen state in
 * _progressState and applies it at once. WndProc applies the stored state again before every
 * WM_PAINT, so the native bar keeps that state whenever it repaints. The window is created with
 * the PBS_SMOOTHREVERSE style through CreateParams.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using FSLib.Windows.Win32.UnsafeNativeMethods;

namespace FSLib.Windows.Controls
{
    [ToolboxBitmap(typeof(ProgressBar))]
    public class ProgressBar : System.Windows.Forms.ProgressBar
    {
        const int PBM_SETSTATE = 0x410;
        const int PBS_SMOOTHREVERSE = 0x10;
        const int WM_PAINT = 0x0F;
        const int PBST_NORMAL = 1;
        const int PBST_ERROR = 2;
        const int PBST_PAUSED = 3;

        /// <summary>
        /// Reading Handle creates the native window if needed, so the bar is in the normal state
        /// from construction.
        /// </summary>
        public ProgressBar()
            : base()
        {
            //******************************
            //* Configure standard control *
            //******************************
            User32.SendMessage(Handle,
                               PBM_SETSTATE,
                               PBST_NORMAL,
                               0);
        }

        /// <summary>
        /// Style bits must be added here because they are read when the native window is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style |= PBS_SMOOTHREVERSE;
                return cp;
            }
        }

        /// <summary>
        /// Holds the last requested state; it starts as Normal, the enum's zero value, which
        /// matches DefaultValue.
        /// </summary>
        private States _progressState;
        /// <summary>
        /// Gets or sets the ProgressBar state.
        /// </summary>
        /// <value>The ProgressBar state.</value>
        [Category("Appearance"), DefaultValue(States.Normal),
        Description("Gets or sets the ProgressBar state.")]
        public States ProgressState
        {
            get { return _progressState; }

            set
            {
                _progressState = value;
                SetState(_progressState);
            }
        }

        /// <summary>
        /// Sets the state of the ProgressBar.
        /// </summary>
        /// <param name="state">ProgressBar state.</param>
        public void SetState(States state)
        {
            // Every call first resets the bar to the normal state and then sends the requested
            // one, so each call sends two messages.
            User32.SendMessage(Handle,
                               PBM_SETSTATE,
                               PBST_NORMAL,
                               0);

            // The enum values differ from the native codes: States.Error is 1 but is sent as
            // PBST_ERROR, which is 2. Any unlisted value falls back to normal.
            switch (state)
            {
                case States.Normal:
                    {
                        User32.SendMessage(Handle,
                                           PBM_SETSTATE,
                                           PBST_NORMAL,
                                           0);
                        break;
                    }

                case States.Error:
                    {
                        User32.SendMessage(Handle,
                                           PBM_SETSTATE,
                                           PBST_ERROR,
                                           0);
                        break;
                    }

                case States.Paused:
                    {
                        User32.SendMessage(Handle,
                                           PBM_SETSTATE,
                                           PBST_PAUSED,
                                           0);
                        break;
                    }

                default:
                    {
                        User32.SendMessage(Handle,
                                           PBM_SETSTATE,
                                           PBST_NORMAL,
                                           0);
                        break;
                    }

            }
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    {
                        // The stored state alone is sent again on every paint, before the base
                        // class handles the message; SetState's reset to normal would change the
                        // bar and ask for another paint each time.
                        User32.SendMessage(Handle,
                                           PBM_SETSTATE,
                                           _progressState == States.Error ? PBST_ERROR : _progressState == States.Paused ? PBST_PAUSED : PBST_NORMAL,
                                           0);
                        break;
                    }
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// These values are used only to choose a case in SetState and are never passed to Windows
        /// directly.
        /// </summary>
        public enum States
        {
            Normal = 0,
            Error = 1,
            Paused = 2
        }

    }
}
