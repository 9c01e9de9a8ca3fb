using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.LibraryImportExport
{
    /// <summary>
    /// The Import Results
    /// </summary>
    public class LibraryImportResult
    {
        private int m_iImportCount;
        /// <summary>
        /// The number of database items imported
        /// </summary>
        public int ImportCount
        {
            // The count is settable so the importer can record how many items were actually
            // stored.
            get { return m_iImportCount; }
            set { m_iImportCount = value; }
        }

        /// <summary>
        /// The list is created once and exposed only by a getter, so callers add warnings to it
        /// rather than replacing it.
        /// </summary>
        private List<string> m_WarningMessageList = new List<string>();
        /// <summary>
        /// The the warning messages
        /// </summary>
        public IList<string> WarningMessageList
        {
            get { return m_WarningMessageList; }
        }
    }
}
