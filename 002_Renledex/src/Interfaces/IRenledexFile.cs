using System;
using System.Collections.Generic;
using System.IO;

namespace Renledex.Interfaces
{
    /// <summary>
    /// Binary file access through RenledexWriter, with shared objects written once and referred
    /// to by id afterwards.
    /// </summary>
    public interface IRenledexWrite
    {
        void WriteFile(ref RenledexWriter writer, ref Dictionary<object, int> references, bool checkReferences = true);
    }

    public interface IRenledexRead<T>
    {
        T ReadFile(ref BinaryReader reader, ref Dictionary<int, object> references, bool checkReferences = true);
    }

    /// <summary>
    /// A window that shows a design's text report (the strip-footing design): the design marks
    /// it out of date, with the error it met, or has it refreshed.
    /// </summary>
    public interface ITextReport
    {
        void InvalidateReport(Exception ex = null);
        void RefreshReport();
    }
}
