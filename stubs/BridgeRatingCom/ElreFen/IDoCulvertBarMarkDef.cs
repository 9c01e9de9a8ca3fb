// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using abedata;

namespace ElreFen
{
    /// <summary>
    /// Dispatch interface for a culvert bar mark definition. Members bind by DispId, so each number
    /// must stay as the host defines it, and the Guid must not change or type equivalence fails.
    /// </summary>
    [Guid("6D16C1A3-4015-4EF6-9913-D59179225EBC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IDoCulvertBarMarkDef
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeString GetName();

        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetBarShapeType();

        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetDimA();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetDimB();

        /// <summary>
        /// This setter and SetRebarId link other data by plain int ids, not object references.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetStlReinfId(int lStlReinfObjectId);

        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetObjectId();

        [DispId(21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetRebarId(int lRebarId);

        /// <summary>
        /// DispIds 31 to 36 group the Wwr override values; each is read through its own getter.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeBool GetWwrOverrideInd();

        [DispId(32)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetWwrOverrideWireType();

        [DispId(33)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWwrOverrideNominalDiameter();

        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWwrOverrideNominalArea();

        [DispId(35)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWwrOverrideNominalLoad();

        [DispId(36)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWwrOverrideCenterToCenterSpacing();
    }

}
