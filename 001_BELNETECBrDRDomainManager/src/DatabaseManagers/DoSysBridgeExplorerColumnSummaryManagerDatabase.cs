/*
 * Serves bridge explorer column records as summary domain objects or raw payloads, reading through
 * a repository built on a database context. The constructor builds the context from SysDatabase's
 * connection, and GetRepository creates the repository from it on first use. One query narrows the
 * rows to a fixed range of column ids. The manager only reads.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Domain.Sys;
    using BELNETEC.BrDR.Payload.Sys;
    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Sys;
    using BELNETEC.BrDR.Sys.Database;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    internal class DoSysBridgeExplorerColumnSummaryManagerDatabase : DoSysBridgeExplorerColumnSummaryManager
    {
        /// <summary>
        /// Built once in the constructor and shared by the repository created later.
        /// </summary>
        private BrContext m_BrContext;
        private object m_RepoLock = new object();
        private AbwSysBridgeExplorerColumnRepository m_AbwSysBridgeExplorerColumnRepository;

        public DoSysBridgeExplorerColumnSummaryManagerDatabase()
        {
            IDbConnection dbConnection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(dbConnection);
        }

        public override DoSysBridgeExplorerColumnSummary Retrieve(int iColumnId)
        {
            AbwSysBridgeExplorerColumnPayload payload = GetRepository().Read(iColumnId);
            // The payload from Read is passed to CreateDomainSummaryFromPayload as is, including
            // when it is null.
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoSysBridgeExplorerColumnSummary> RetrieveAll()
        {
            IReadOnlyList<AbwSysBridgeExplorerColumnPayload> payloads = GetRepository().ReadAll();
            List<DoSysBridgeExplorerColumnSummary> results = new List<DoSysBridgeExplorerColumnSummary>();
            foreach (AbwSysBridgeExplorerColumnPayload payload in payloads)
            {
                DoSysBridgeExplorerColumnSummary doSysBridgeExplorerColumnSummary = CreateDomainSummaryFromPayload(payload);
                // Summaries are added as returned, with no null check, so the list always has one
                // entry per payload.
                results.Add(doSysBridgeExplorerColumnSummary);
            }
            return results.AsReadOnly();
        }
       
        public override AbwSysBridgeExplorerColumnPayload RetrievePayload(int iColumnId)
        {
            return GetRepository().Read(iColumnId);
        }

        public override IReadOnlyList<AbwSysBridgeExplorerColumnPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        public override IReadOnlyList<AbwSysBridgeExplorerColumnPayload> RetrieveAllPayloadsWhereCustomAgencyColumns()
        {
            AbwSysBridgeExplorerColumnRepository sysBridgeExplorerColumnRepository = GetRepository();
            // SQL BETWEEN includes both ends, so the clause selects the ten column ids 51 through
            // 60.
            string whereClause = " column_id BETWEEN 51 AND 60 ";
            return sysBridgeExplorerColumnRepository.ReadAllWhere(whereClause).ToList().AsReadOnly();
        }

        private AbwSysBridgeExplorerColumnRepository GetRepository()
        {
            // The lock ensures that concurrent first calls create only one repository.
            lock(m_RepoLock)
            {
                if (m_AbwSysBridgeExplorerColumnRepository != null)
                {
                    return m_AbwSysBridgeExplorerColumnRepository;
                }

                m_AbwSysBridgeExplorerColumnRepository = new AbwSysBridgeExplorerColumnRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwSysBridgeExplorerColumnRepository;
            }
        }

    }
}
