/*
 * Holds the outcome of a system import: a settable count of imported items and a warning list that
 * callers can add to but cannot replace.
 */
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport
{
   public class SystemImportResult
   {
      private int m_iImportCount;
      private List<string> m_WarningMessageList = new List<string>();
      #region Properties
      public int ImportCount { get { return m_iImportCount; } set { m_iImportCount = value; } }
      public IList<string> WarningMessageList { get { return m_WarningMessageList; } }
      #endregion
   }
}
