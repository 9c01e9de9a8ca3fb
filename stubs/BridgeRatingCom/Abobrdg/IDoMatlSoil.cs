// Interop declaration from the bridge-rating system's COM type library Abobrdg, whose server can't be had here (see ../Abobrdg.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace Abobrdg
{
  /// <summary>
  /// Summary description for DoMatlSoil.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("05F2CBB2-9C90-4CBD-9CE6-B418F683DB55")]
  public interface IDoMatlSoil
  {
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeString GetName();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeString GetDescription();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeType GetSiOrUsType();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetSoilUnitLoad();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetSaturatedSoilUnitLoad();

    /// <summary>
    /// The LRFD/LRFR coefficients take DispIds 6 to 8 and the LFD pressures take 9 and 10. Moving a
    /// declaration is harmless, but each name must keep its number.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLrfdLrfrAtRestLateralEarthPressCoeff();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLrfdLrfrActiveLateralEarthPressCoeff();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLrfdLrfrPassiveLateralEarthPressCoeff();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLfdMaxLateralSoilPressure();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(10)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLfdMinLateralSoilPressure();

    /// <summary>
    /// GetObjectId is DispId 11 here but 1 on IDoMatlConcrete. Each interface numbers its own
    /// members, so DispIds cannot be copied between interfaces.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
    int GetObjectId();
  }

  /// <summary>
  /// This Guid must equal the engine's soil list interface ID; a mismatch makes the cast fail.
  /// </summary>
  [ComImport, Guid("0CBBE192-86C1-4E40-A252-D76599361C80"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoMatlSoilList
  {
    /// <summary>
    /// Add is DispId 7 on this list, again the engine's own number.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoMatlSoil Add();
  }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
