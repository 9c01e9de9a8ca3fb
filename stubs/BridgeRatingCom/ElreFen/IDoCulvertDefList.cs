// Interop declaration from the bridge-rating system's COM type library ElreFen, whose server can't be had here (see ../ElreFen.cs).
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ElreFen
{
  [Guid("64099A58-8AD2-4F2B-8107-74D3DFACF1B8")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IDoCulvertDefList
  {
    /// <summary>
    /// The new definition comes back as a plain IDispatch object; the caller casts it to the
    /// interface that matches lType.
    /// </summary>
    [DispId(7)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.IDispatch)]
    object Add(int lType);
  }
}
