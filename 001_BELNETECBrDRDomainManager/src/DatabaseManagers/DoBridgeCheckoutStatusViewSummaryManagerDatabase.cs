/*
 * Lists the rows of a bridge checkout status view, either as summary domain objects or as raw
 * payloads. The constructor gets a connection from SysDatabase and wraps it in a BrContext. The
 * repository, made on first use, reads through that context. Only whole-list reads are offered,
 * with no id lookup and no save or delete.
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
    internal class DoBridgeCheckoutStatusViewSummaryManagerDatabase : DoBridgeCheckoutStatusViewSummaryManager
    {
        #region Methods
        BrContext m_BrContext;
        AbwVBridgeCheckoutStatusRepository m_AbwVBridgeCheckoutStatusRepository;
        public DoBridgeCheckoutStatusViewSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override IReadOnlyList<DoBridgeCheckoutStatusViewSummary> RetrieveAll()
        {
            // Each payload in turn becomes one summary, keeping the order ReadAll returns; this
            // loop has no null check.
            var payloads = GetRepository().ReadAll();
            var returnList = new List<DoBridgeCheckoutStatusViewSummary>();
            foreach (var abwVBridgeCheckoutStatusPayload in payloads)
            {
                var domainObj = CreateDomainSummaryFromPayload(abwVBridgeCheckoutStatusPayload);
                returnList.Add(domainObj);
            }
            return returnList.AsReadOnly();
        }

        public override IReadOnlyList<AbwVBridgeCheckoutStatusPayload> RetrieveAllPayloads()
        {
            // The raw payload list from the repository is returned without conversion.
            return GetRepository().ReadAll();
        }

        object m_RepoLock = new object();
        /// <summary>
        /// m_RepoLock makes the creation happen once, so every caller shares one repository built
        /// on the constructor's BrContext.
        /// </summary>
        private AbwVBridgeCheckoutStatusRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwVBridgeCheckoutStatusRepository == null)
                {
                    m_AbwVBridgeCheckoutStatusRepository = new AbwVBridgeCheckoutStatusRepository(m_BrContext, OnRepositoryErrorAction);
                }
                return m_AbwVBridgeCheckoutStatusRepository;
            }
        }

        #endregion
    }
}
