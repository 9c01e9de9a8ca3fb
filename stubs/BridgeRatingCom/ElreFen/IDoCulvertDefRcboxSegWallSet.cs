// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using abedata;

namespace ElreFen
{
    /// <summary>
    /// Dispatch interface for a segment's wall set; wall thickness is read here.
    /// </summary>
    [Guid("A0316F4A-8F4D-4FF6-982C-4BD70A896045")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IDoCulvertDefRcboxSegWallSet
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetThick();

        /// <summary>
        /// Add returns an int rather than the new object.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Add();
    }

}
