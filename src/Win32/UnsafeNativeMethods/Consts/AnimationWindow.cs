/*
 * Flag constants for the Win32 AnimateWindow call, combined with bitwise OR: horizontal and
 * vertical direction bits, center, slide or blend effect, and hide or activate.
 */
using System.Diagnostics.CodeAnalysis;

namespace FSLib.Windows.Win32.UnsafeNativeMethods.Consts
{
    public class AnimationWindow
    {
        public const int AW_HOR_POSITIVE = 0x00000001;
        public const int AW_HOR_NEGATIVE = 0x00000002;
        public const int AW_VER_POSITIVE = 0x00000004;
        public const int AW_VER_NEGATIVE = 0x00000008;
        public const int AW_CENTER = 0x00000010;
        public const int AW_HIDE = 0x00010000;
        public const int AW_ACTIVATE = 0x00020000;
        public const int AW_SLIDE = 0x00040000;
        public const int AW_BLEND = 0x00080000;
    }
}
