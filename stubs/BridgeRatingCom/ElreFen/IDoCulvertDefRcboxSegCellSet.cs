// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using abedata;

namespace ElreFen
{
    /// <summary>
    /// Dispatch interface for a segment's cell set, which holds the top and bottom slab
    /// thicknesses.
    /// </summary>
    [Guid("3D287BB8-8266-48CD-9102-37456E1DAC96")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IDoCulvertDefRcboxSegCellSet
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetTopSlabThick();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetBottomSlabThick();

        /// <summary>
        /// Add returns an int, not the new object, unlike the Add methods of the list interfaces.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Add();
    }

}
