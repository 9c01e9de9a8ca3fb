// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ElreFen
{
  [Guid("8F3AA235-192C-476E-8B80-F6AAA5305C8E")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoCulvertBarMarkDefList
  {
    /// <summary>
    /// Returns the created bar mark definition already typed, unlike the Add(int) of the definition
    /// and segment lists.
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoCulvertBarMarkDef Add();
  }
}
