// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using abedata;

namespace ElreFen
{
    /// <summary>
    /// Dispatch interface for a culvert alternative. Calls bind through IDispatch by DispId, so
    /// each number must match the host's member; declaration order does not matter and the gaps in
    /// numbering are expected. The Guid must stay fixed for TypeIdentifier type equivalence.
    /// </summary>
    [Guid("82D477F9-B7B2-4590-A1D8-AE1AA6F14F43")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface IDoCulvertAlt
    {
        /// <summary>
        /// Takes a plain int object id rather than an object reference.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SsolmeVanDefId(int lCulvertDefObjectId);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeString GetName();

        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeString GetDescr();

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetUnitsType();

        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetTopSlabExteriorExposureFactor();

        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetDefaultAnalysisMethodType();

        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetConstructionType();

        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetInstallationMethodType();

        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetSoilEhLoadFactorType();

        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetSoilEarthPressCoeffType();

        [DispId(19)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetObjectId();

        /// <summary>
        /// This getter and SetSpecEditionSysGuid are both keyed by an analysis method type; read
        /// and write with the same value.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetSpecEditionChoiceType(int lAnalysisMethodType);

        /// <summary>
        /// The edition identifier crosses as a BSTR, so a System.Guid must be formatted as a string
        /// before the call.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetSpecEditionSysGuid(int lAnalysisMethodType, [MarshalAs(UnmanagedType.BStr)] string sSpecEditionGuid);

        [DispId(49)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeType GetSideFillConditionType();

        [DispId(51)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetBottomSlabExteriorExposureFactor();

        [DispId(52)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetWallExteriorExposureFactor();

        [DispId(53)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DeDouble GetSurfaceInteriorExposureFactor();
    }

}
