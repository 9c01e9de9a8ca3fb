// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using abedata;

namespace ElreFen
{
    /// <summary>
    /// Dispatch interface for a box segment of a culvert definition. Calls bind by DispId, so
    /// numbers must match the host's and the Guid must stay fixed.
    /// </summary>
    [Guid("58CF353A-1FFE-404A-9106-FE4D4A82AE0F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IDoCulvertDefRcBoxSeg
    {
        /// <summary>
        /// Thicknesses are not on the segment itself; they are read from the cell set and wall set
        /// child objects returned here and below.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DoCulvertDefRcboxSegCellSet GsolmeVanDefRcboxSegCellSet();

        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DoCulvertDefRcboxSegWallSet GsolmeVanDefRcboxSegWallSet();

        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeString GetName();

        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetSegmentLength();

        /// <summary>
        /// Fill depth is read separately at the start and end edges, so the two ends can differ.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetDepthFillStartEdge();

        [DispId(20)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetDepthFillEndEdge();

        [DispId(21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWearingSurfaceUnitLoad();

        [DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWearingSurfaceThickness();

        /// <summary>
        /// Surcharge heights are kept separately for Lrfd and Lfd; neither getter derives one from
        /// the other.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetLrfdLLSurchargeHeight();

        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetLfdLLSurchargeHeight();

        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWaterHeight();

        /// <summary>
        /// Concrete is linked by an int object id, not by an object reference.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetSegmentConcreteId(int lConcreteObjectId);

        [DispId(29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DoCulvdefRcboxSegReinprofList GsolmeVanDefRcboxSegReinfProfList();

        /// <summary>
        /// Live load distribution factors are likewise kept separately for Std and Lrfd.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetStdLiveLoadDistributionFactor();

        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetLrfdLiveLoadDistributionFactor();
    }

}
