/*
 * Reads SysReport records directly from the database repository, without the repository cache, and
 * either turns them into summary objects or returns the raw payloads. The constructor wraps the
 * system database connection in a BrContext. The repository, built lazily in GetRepository, reuses
 * that one context for every call on this instance. No Pre/Post hooks are involved in any of these
 * reads.
 */
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoSysReportSummaryManagerDatabase : BaseManagers.DoSysReportSummaryManager
    {
        private BrContext m_BrContext = null;
        private AbwSysReportRepository m_AbwSysReportRepository = null;

        private object m_RepoLock = new object(); // to make instance thread safe

        public DoSysReportSummaryManagerDatabase()
        {
            // The connection is obtained when the manager is constructed, before any repository
            // exists, so the context is ready for GetRepository.
            DbConnection connection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(connection);
        }

        public override DoSysReportSummary Retrieve(int iSysReportId)
        {
            // Whatever Read returns is passed straight to CreateDomainSummaryFromPayload; no hook
            // or cache is consulted first.
            AbwSysReportPayload payload = GetRepository().Read(iSysReportId);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoSysReportSummary> RetrieveAll()
        {
            IReadOnlyList<AbwSysReportPayload> payloads = GetRepository().ReadAll();
            List<DoSysReportSummary> domains = new List<DoSysReportSummary>();

            // Every payload yields one summary and nothing is skipped, so the result has the same
            // count and order as ReadAll.
            foreach (AbwSysReportPayload payload in payloads)
            {
                DoSysReportSummary domain = CreateDomainSummaryFromPayload(payload);
                domains.Add(domain);
            }

            return domains.AsReadOnly();
        }

        public override AbwSysReportPayload RetrievePayload(int iSysReportId)
        {
            // Returns the payload as read, with no summary conversion.
            return GetRepository().Read(iSysReportId);
        }

        public override IReadOnlyList<AbwSysReportPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        private AbwSysReportRepository GetRepository()
        {
            // The repository is created once under m_RepoLock, with the shared context and the
            // base class's OnRepositoryErrorAction.
            lock (m_RepoLock)
            {
                if (m_AbwSysReportRepository != null)
                {
                    return m_AbwSysReportRepository;
                }

                m_AbwSysReportRepository = new AbwSysReportRepository(m_BrContext, this.OnRepositoryErrorAction);
                return m_AbwSysReportRepository;
            }
        }
    }
}
