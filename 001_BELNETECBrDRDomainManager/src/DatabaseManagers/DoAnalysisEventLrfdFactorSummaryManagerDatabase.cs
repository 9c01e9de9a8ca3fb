/*
 * Gives read-only access to analysis event LRFD factor rows, either as summary domain objects or
 * as raw payloads, and reads through a repository rather than a repository cache. The constructor
 * opens a connection with SysDatabase.GetConnection and wraps it in a BrContext. The repository,
 * created on first use, keeps that context. There is no in-memory lookup, no Pre or Post hook, and
 * no save or delete.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Domain.Manager.DatabaseManagers;

using BELNETEC.BrDR.Sys.Database;

using BELNETEC.BrDR.Repository.BridgeResults;

using BELNETEC.BrDR.Repository;


using BELNETEC.BrDR.Payload.BridgeResults;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoAnalysisEventLrfdFactorSummaryManagerDatabase : DoAnalysisEventLrfdFactorSummaryManager
    {
        #region Methods
        BrContext m_BrContext;
        AbwEventLrfdFactorRepository m_AbwEventLrfdFactorRepository;
        public DoAnalysisEventLrfdFactorSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override DoAnalysisEventLrfdFactorSummary Retrieve(int iEventLrfdFactorId)
        {
            // The payload from Read goes straight to CreateDomainSummaryFromPayload, with no null
            // check in this method.
            var payload = GetRepository().Read(iEventLrfdFactorId);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoAnalysisEventLrfdFactorSummary> RetrieveAll()
        {
            var payloads = GetRepository().ReadAll();
            var returnList = new List<DoAnalysisEventLrfdFactorSummary>();
            // Each payload becomes one summary in the same order, with no step that skips or stops
            // on a null.
            foreach (var abwEventLrfdFactorPayload in payloads)
            {
                var domainObj = CreateDomainSummaryFromPayload(abwEventLrfdFactorPayload);
                returnList.Add(domainObj);
            }
            return returnList.AsReadOnly();
        }

        public override AbwEventLrfdFactorPayload RetrievePayload(int iEventLrfdFactorId)
        {
            // Returns the repository payload itself and skips the summary conversion.
            return GetRepository().Read(iEventLrfdFactorId);
        }

        public override IReadOnlyList<AbwEventLrfdFactorPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        object m_RepoLock = new object();
        /// <summary>
        /// The repository is created once under m_RepoLock and reuses the BrContext made in the
        /// constructor.
        /// </summary>
        private AbwEventLrfdFactorRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwEventLrfdFactorRepository == null)
                {
                    m_AbwEventLrfdFactorRepository = new AbwEventLrfdFactorRepository(m_BrContext, OnRepositoryErrorAction);
                }
                return m_AbwEventLrfdFactorRepository;
            }
        }

        #endregion

    }
}
