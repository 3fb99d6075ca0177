/*
 * Button-control message numbers, with the shield message derived from the base.
 */
using System;

namespace FSLib.Windows.Win32.UnsafeNativeMethods.Consts
{
    public class BCM
    {
        public const Int32 BCM_FIRST = 0x1600;
        public const Int32 BCM_SETSHIELD = (BCM_FIRST + 0x0C);
    }
}
