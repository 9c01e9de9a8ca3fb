// Interop declaration from the bridge-rating system's COM type library Abobrdg, whose server can't be had here (see ../Abobrdg.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace Abobrdg
{
  /// <summary>
  /// Summary description for DoCulvertStructDef.
  /// </summary>
  [ComImport, Guid("EA78514F-4FCB-485A-92AC-CE31CCD26391"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoCulvertStructDef
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeString GetName();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeType GetUnitsType();

    /// <summary>
    /// Each Set method takes the int object ID of another engine object and reports the outcome
    /// only through its bool result, so callers need to check that result.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
    bool SetDefaultConcId(int lConcreteObjectId);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)]
    bool SetDefaultStlReinfId(int lStlReinfObjectId);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(14)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetSkewAngle();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLeftOpeningRotation();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(16)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetRightOpeningRotation();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(17)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetBoxLenStructDefRefLen();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(19)]
    bool SetSoilId(int lSoilObjectId);

    /// <summary>
    /// This result is marshalled as a bare IDispatch and typed as object. The caller must cast it
    /// to the interface it expects or bind late, and a wrong guess only shows up at run time.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(33)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GsolmeVanDefList();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(34)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object GsolmeVanAltList();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(36)]
    bool SetCurrentCulvertAltId(int lCulvertAltObjectId);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(38)]
    bool SetAsBuiltCulvertAltId(int lCulvertAltObjectId);
  }

  /// <summary>
  /// This Guid must equal the engine's interface ID for the list; a mismatch makes the cast fail.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("45E29E38-587E-42EE-AE2A-CDFDE9EC7883")]
  public interface IDoCulvertStructDefList
  {
    /// <summary>
    /// Add here is DispId 4, while the concrete list uses 3, so one list interface cannot stand in
    /// for another.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoCulvertStructDef Add();
  }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
