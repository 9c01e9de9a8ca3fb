// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ElreFen
{
  [Guid("43761D01-14FB-4505-B4CA-59AE4C4D3E8D")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoCulvertDefSegmentList
  {
    /// <summary>
    /// The new segment comes back as a plain IDispatch object; cast it to the interface that
    /// matches lType.
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add(int lType);
  }
}
