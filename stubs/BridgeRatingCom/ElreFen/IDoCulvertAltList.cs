// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ElreFen
{
  /// <summary>
  /// Dispatch interface whose only member, Add, returns the new item already typed as DoCulvertAlt.
  /// </summary>
  [Guid("7C5B32EC-777D-49D2-B4A8-C64FE8BED638")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoCulvertAltList
  {
    [DispId(7)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Interface)]
    DoCulvertAlt Add();
  }
}
