// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace ElreFen
{
  /// <summary>
  /// Summary description for DoRcBoxCulvertDef.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("E2834B56-1BB8-44FB-AA8D-589F9DAFD17C")]
  public interface IDoRcBoxCulvertDef
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetCellHeight();

    /// <summary>
    /// The indicator getters return DeBool wrappers, so the flag must be read through the wrapper,
    /// not tested directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeBool GetHasBottomSlabInd();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeBool GetHasHaunchInd();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetTopHaunchWidth();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetTopHaunchDepth();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetBottomHaunchWidth();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetBottomHaunchDepth();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeBool GetFemMomReleaseTopWallInd();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(10)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeBool GetFemMomReleaseBotWallInd();

    /// <summary>
    /// Unlike the getters above, the object ID comes back as a plain int rather than a De* wrapper.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14)]
    int GetObjectId();

    /// <summary>
    /// These three results are typed interfaces, so the runtime casts them on return. The three
    /// option getters after them return untyped IDispatch objects instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(24)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoRcBoxCulvertDefCellSet GetRcBoxCulvertDefCellSet();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(25)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoCulvertDefSegmentList GsolmeVanDefSegmentList();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(26)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoCulvertBarMarkDefList GsolmeVanBarMarkDefList();

    /// <summary>
    /// The LRFD, LRFR and LFD option values use DispIds 27, 28 and 29. Each returns a bare object
    /// that the caller must cast or bind late.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(27)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetLrfdControlOptionValues();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(28)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetLrfrControlOptionValues();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(29)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GetLfdControlOptionValues();

  }

  /// <summary>
  /// This Guid must equal the engine's cell-set interface ID, or casting the object from
  /// GetRcBoxCulvertDefCellSet fails.
  /// </summary>
  [ComImport, Guid("3C86C2FD-F72F-488E-B821-B11831559171"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoRcBoxCulvertDefCellSet
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetCellWidth();

    /// <summary>
    /// This Add returns an int, unlike the list Add methods here, which return the new object.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
    int Add();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(22)]
    bool AddUpdateSegments();
  }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
