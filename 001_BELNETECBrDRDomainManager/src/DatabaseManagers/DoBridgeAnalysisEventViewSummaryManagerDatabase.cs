/*
 * Lists the rows of a bridge analysis events view, either turned into summary domain objects or as
 * raw payloads. The constructor opens a connection through SysDatabase and wraps it in a
 * BrContext. The repository, built on first use, reads through that context. Only whole-list reads
 * exist, with no lookup by id and no writes.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Domain.Manager.DatabaseManagers;

using BELNETEC.BrDR.Sys.Database;

using BELNETEC.BrDR.Repository.General;

using BELNETEC.BrDR.Repository;


using BELNETEC.BrDR.Payload.General;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoBridgeAnalysisEventViewSummaryManagerDatabase : DoBridgeAnalysisEventViewSummaryManager
    {
        #region Methods
        BrContext m_BrContext;
        AbwVBridgeAnalysisEventsRepository m_AbwVBridgeAnalysisEventsRepository;
        public DoBridgeAnalysisEventViewSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override IReadOnlyList<DoBridgeAnalysisEventViewSummary> RetrieveAll()
        {
            // Every payload is converted and added in the order ReadAll returns them, so the list
            // has one entry per row.
            var payloads = GetRepository().ReadAll();
            var returnList = new List<DoBridgeAnalysisEventViewSummary>();
            foreach (var abwVBridgeAnalysisEventsPayload in payloads)
            {
                var domainObj = CreateDomainSummaryFromPayload(abwVBridgeAnalysisEventsPayload);
                returnList.Add(domainObj);
            }
            return returnList.AsReadOnly();
        }

        public override IReadOnlyList<AbwVBridgeAnalysisEventsPayload> RetrieveAllPayloads()
        {
            // Returns the view payloads directly, without the summary conversion.
            return GetRepository().ReadAll();
        }

        object m_RepoLock = new object();
        /// <summary>
        /// The lock makes concurrent first calls share one repository on this manager's BrContext.
        /// </summary>
        private AbwVBridgeAnalysisEventsRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwVBridgeAnalysisEventsRepository == null)
                {
                    m_AbwVBridgeAnalysisEventsRepository = new AbwVBridgeAnalysisEventsRepository(m_BrContext, OnRepositoryErrorAction);
                }
                return m_AbwVBridgeAnalysisEventsRepository;
            }
        }

        #endregion
    }
}
