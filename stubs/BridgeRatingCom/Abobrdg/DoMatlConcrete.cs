// Interop declaration from the bridge-rating system's COM type library Abobrdg, whose server can't be had here (see ../Abobrdg.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
namespace Abobrdg
{
  /// <summary>
  /// Summary description for DoMatlConcrete.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("4B4BE624-9EF1-11D1-B4BA-0060977B16FF")]
  public interface IDoMatlConcrete
  {
    /// <summary>
    /// Every call goes through IDispatch by DispId, not by declaration order, so each DispId must
    /// equal the engine's own number. Renaming a method is harmless, but a changed number silently
    /// reaches a different engine member.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
    int GetObjectId();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeString GetName();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeString GetDescription();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeType GetSiOrUsType();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble Get28DayCompressiveStrength();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetInitialCompressiveStrength();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetCoeffOfThermalExpansion();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetDensityForDL();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetDensityForModulus();

    /// <summary>
    /// The DispIds skip 10, 12 to 14, 16 to 19 and 22 to 24. Only the members this tool reads are
    /// declared, and dispatch needs no placeholders for the gaps.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetPoissonsRatio();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetModulusOfRupture();

    /// <summary>
    /// The composition comes back as a DeType wrapper, like the unit system above, not as a plain
    /// enum value.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(20)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeType GetCompositionType();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(21)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetShearFactor();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(25)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetStandardModulusOfElasticity();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(26)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetStandardInitialModulusOfElasticity();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(27)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLRFDModulusOfElasticity();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(28)]
    [return: MarshalAs(UnmanagedType.Interface)]
    abedata.DeDouble GetLRFDInitialModulusOfElasticity();

  }

  /// <summary>
  /// This Guid must equal the engine's interface ID; with any other value, casting an engine object
  /// to this interface fails.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("4B4BE627-9EF1-11D1-B4BA-0060977B16FF")]
  public interface IDoMatlConcreteList
  {
    /// <summary>
    /// Add is the only member declared here. DispId 3 is the engine's number for it, so it cannot
    /// be renumbered to 1 just because nothing else is declared.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoMatlConcrete Add();

  }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
