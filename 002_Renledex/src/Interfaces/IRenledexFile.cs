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
    /// A window that writes a text report (the strip-footing design).
    /// </summary>
    public interface ITextReport
    {
        /// <summary>
        /// Marks the report as valid, or warns that its results are invalid because of ex.
        /// </summary>
        void InvalidateReport(System.Exception ex = null);
        void RefreshReport();
    }
}
