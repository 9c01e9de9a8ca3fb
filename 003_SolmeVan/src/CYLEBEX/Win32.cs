// P/Invoke declarations of the system's GDI (gdi32.dll) and user (user32.dll) libraries: the
// pixel format, font and window calls the scene makes.
using System;
using System.Runtime.InteropServices;

namespace CYLEBEX
{
    /// <summary>
    /// Fields follow the native order, so the structs can be passed by pointer;
    /// PIXELFORMATDESCRIPTOR needs nSize set to its own size and nVersion to 1 before
    /// ChoosePixelFormat.
    /// </summary>
    public static class GDI
    {
        const string Lib = "gdi32.dll";

        public const uint PFD_DOUBLEBUFFER = 0x01, PFD_DRAW_TO_WINDOW = 0x04, PFD_SUPPORT_OPENGL = 0x20;

        [StructLayout(LayoutKind.Sequential)]
        public struct PIXELFORMATDESCRIPTOR
        {
            public ushort nSize, nVersion;
            public uint dwFlags;
            public byte iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift,
                cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits, cAccumAlphaBits,
                cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
            public uint dwLayerMask, dwVisibleMask, dwDamageMask;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct GLYPHMETRICSFLOAT
        {
            /// <summary>
            /// The native glyph origin is a pair of floats, laid out here as two fields of the same
            /// order and size.
            /// </summary>
            public float gmfBlackBoxX, gmfBlackBoxY, gmfptGlyphOriginX, gmfptGlyphOriginY, gmfCellIncX, gmfCellIncY;
        }

        /// <summary>
        /// Returns the best matching format's index, counting from 1, or zero on failure; a
        /// window's pixel format can be set once only.
        /// </summary>
        [DllImport(Lib, SetLastError = true)] public static extern unsafe int ChoosePixelFormat(IntPtr hdc, PIXELFORMATDESCRIPTOR* ppfd);
        [DllImport(Lib, SetLastError = true)] public static extern unsafe int SetPixelFormat(IntPtr hdc, int format, PIXELFORMATDESCRIPTOR* ppfd);
        [DllImport(Lib)] public static extern IntPtr SelectObject(IntPtr hdc, IntPtr h);
    }

    public static class USER
    {
        const string Lib = "user32.dll";

        [DllImport(Lib)] public static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport(Lib, CharSet = CharSet.Auto)] public static extern int MessageBox(IntPtr hWnd, string text, string caption, uint type);

        /// <summary>
        /// The error code that the last of these calls declared with SetLastError left.
        /// </summary>
        public static uint GetLastError()
        {
            // The runtime saves the error right after each such call, so this reads it rather than
            // a value later calls may have overwritten.
            return (uint)Marshal.GetLastWin32Error();
        }
    }
}
