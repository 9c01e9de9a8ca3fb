/*
 * Turns the rows read through a lazily built view repository into a read-only list of summary
 * domain objects, or returns the raw payloads unchanged. The constructor creates the database
 * context. GetRepository builds the repository on that context the first time a read needs it,
 * then reuses that one instance.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.General;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoExistingDeckHierarchyViewSummaryManagerDatabase : DoExistingDeckHierarchyViewSummaryManager
    {
        private BrContext m_BrContext;
        private AbwVExistDeckHierarchyRepository m_AbwVExistDeckHierarchyRepository;
        /// <summary>
        /// Makes the one-time repository creation atomic, so threads that call at the same moment
        /// share one instance.
        /// </summary>
        private object m_RepoLock = new object();

        public DoExistingDeckHierarchyViewSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        /// <summary>
        /// Maps payloads one to one, in the order the repository returns them, with no PreRetrieve
        /// or PostRetrieve step. An empty read gives an empty list.
        /// </summary>
        public override IReadOnlyList<DoExistingDeckHierarchyViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVExistDeckHierarchyPayload> lstpay = GetRepository().ReadAll();
            var dosumlist = new List<DoExistingDeckHierarchyViewSummary>();
            foreach (AbwVExistDeckHierarchyPayload pay in lstpay)
            {
                DoExistingDeckHierarchyViewSummary dosum = CreateDomainSummaryFromPayload(pay);
                dosumlist.Add(dosum);
            }

            return dosumlist.AsReadOnly();
        }

        public override IReadOnlyList<AbwVExistDeckHierarchyPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        private AbwVExistDeckHierarchyRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwVExistDeckHierarchyRepository != null)
                    return m_AbwVExistDeckHierarchyRepository;
                // Built on the context from the constructor and the inherited
                // OnRepositoryErrorAction, so every later read by this manager goes through that
                // same context.
                m_AbwVExistDeckHierarchyRepository = new AbwVExistDeckHierarchyRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwVExistDeckHierarchyRepository;
            }
        }
    }
}
