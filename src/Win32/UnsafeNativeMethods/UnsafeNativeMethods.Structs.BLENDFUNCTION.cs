/*
 * Managed copy of the Win32 BLENDFUNCTION used by alpha-blending calls. Sequential layout with
 * one-byte packing keeps it at exactly four bytes, in field order.
 */
using System.Runtime.InteropServices;

namespace FSLib.Windows.Win32.UnsafeNativeMethods
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BLENDFUNCTION
    {
        public byte BlendOp;
        public byte BlendFlags;
        public byte SourceConstantAlpha;
        public byte AlphaFormat;

        public BLENDFUNCTION(byte blendOp, byte blendFlags, byte sourceConstantAlpha, byte alphaFormat)
        {
            BlendOp = blendOp;
            BlendFlags = blendFlags;
            SourceConstantAlpha = sourceConstantAlpha;
            AlphaFormat = alphaFormat;
        }
    }
}
