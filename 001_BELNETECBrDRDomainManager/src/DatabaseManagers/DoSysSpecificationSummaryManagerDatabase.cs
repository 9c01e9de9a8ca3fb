/*
 * Reads SysSpecification records by GUID directly from the database repository, without the cache
 * layer or the Pre/Post hooks. It returns either summary objects built by the base class or the
 * raw payloads. The constructor wraps the system database connection in a BrContext, and the
 * repository is created lazily over that context and then reused for the life of the instance.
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
    internal class DoSysSpecificationSummaryManagerDatabase : BaseManagers.DoSysSpecificationSummaryManager
    {
        private BrContext m_BrContext = null;
        private AbwSysSpecificationRepository m_AbwSysSpecificationRepository = null;

        private object m_RepoLock = new object(); // to make instance thread safe

        public DoSysSpecificationSummaryManagerDatabase()
        {
            // The connection and context exist from construction onward, so GetRepository can
            // build its repository at any later call.
            DbConnection connection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(connection);
        }

        public override DoSysSpecificationSummary Retrieve(string sSpecificationGuid)
        {
            // The payload from Read is handed directly to CreateDomainSummaryFromPayload; no hook
            // or cache is consulted first.
            AbwSysSpecificationPayload payload = GetRepository().Read(sSpecificationGuid);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoSysSpecificationSummary> RetrieveAll()
        {
            IReadOnlyList<AbwSysSpecificationPayload> payloads = GetRepository().ReadAll();
            List<DoSysSpecificationSummary> domains = new List<DoSysSpecificationSummary>();

            // Each payload maps to exactly one summary, so the list keeps the count and order
            // returned by ReadAll.
            foreach (AbwSysSpecificationPayload payload in payloads)
            {
                DoSysSpecificationSummary domain = CreateDomainSummaryFromPayload(payload);
                domains.Add(domain);
            }

            return domains.AsReadOnly();
        }

        public override AbwSysSpecificationPayload RetrievePayload(string sSpecificationGuid)
        {
            // Returns the payload exactly as read, with no summary conversion.
            return GetRepository().Read(sSpecificationGuid);
        }

        public override IReadOnlyList<AbwSysSpecificationPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        private AbwSysSpecificationRepository GetRepository()
        {
            // First use creates the repository under m_RepoLock with the shared context and the
            // inherited OnRepositoryErrorAction, and later calls return that same instance.
            lock (m_RepoLock)
            {
                if (m_AbwSysSpecificationRepository != null)
                {
                    return m_AbwSysSpecificationRepository;
                }

                m_AbwSysSpecificationRepository = new AbwSysSpecificationRepository(m_BrContext, this.OnRepositoryErrorAction);
                return m_AbwSysSpecificationRepository;
            }
        }
    }
}
