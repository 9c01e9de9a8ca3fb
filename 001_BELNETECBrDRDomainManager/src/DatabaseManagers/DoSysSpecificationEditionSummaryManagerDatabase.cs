/*
 * Reads SysSpecificationEdition records by GUID directly from the database repository, bypassing
 * the cache and the Pre/Post hooks. It returns either summary objects built by the base class or
 * the raw payloads. The constructor wraps the system database connection in a BrContext, and
 * GetRepository builds the repository over that context once and reuses it for every call on this
 * instance.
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
    internal class DoSysSpecificationEditionSummaryManagerDatabase : BaseManagers.DoSysSpecificationEditionSummaryManager
    {
        private BrContext m_BrContext = null;
        private AbwSysSpecificationEditionRepository m_AbwSysSpecificationEditionRepository = null;

        private object m_RepoLock = new object(); // to make instance thread safe

        public DoSysSpecificationEditionSummaryManagerDatabase()
        {
            // The context is created at construction time, so the repository built later in
            // GetRepository always has a connection to use.
            DbConnection connection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(connection);
        }

        public override DoSysSpecificationEditionSummary Retrieve(string sSpecificationEditionGuid)
        {
            // The payload read by GUID goes straight to CreateDomainSummaryFromPayload; there is
            // no hook or cache lookup first.
            AbwSysSpecificationEditionPayload payload = GetRepository().Read(sSpecificationEditionGuid);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoSysSpecificationEditionSummary> RetrieveAll()
        {
            IReadOnlyList<AbwSysSpecificationEditionPayload> payloads = GetRepository().ReadAll();
            List<DoSysSpecificationEditionSummary> domains = new List<DoSysSpecificationEditionSummary>();

            // Each payload becomes one summary with none filtered out, so the count and order
            // match ReadAll.
            foreach (AbwSysSpecificationEditionPayload payload in payloads)
            {
                DoSysSpecificationEditionSummary domain = CreateDomainSummaryFromPayload(payload);
                domains.Add(domain);
            }

            return domains.AsReadOnly();
        }

        public override AbwSysSpecificationEditionPayload RetrievePayload(string sSpecificationEditionGuid)
        {
            // Returns the stored payload unconverted, for callers that work with payload fields
            // rather than a summary.
            return GetRepository().Read(sSpecificationEditionGuid);
        }

        public override IReadOnlyList<AbwSysSpecificationEditionPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        private AbwSysSpecificationEditionRepository GetRepository()
        {
            // First use creates the repository under m_RepoLock with the shared context and the
            // base class's OnRepositoryErrorAction, and later calls return that same instance.
            lock (m_RepoLock)
            {
                if (m_AbwSysSpecificationEditionRepository != null)
                {
                    return m_AbwSysSpecificationEditionRepository;
                }

                m_AbwSysSpecificationEditionRepository = new AbwSysSpecificationEditionRepository(m_BrContext, this.OnRepositoryErrorAction);
                return m_AbwSysSpecificationEditionRepository;
            }
        }
    }
}
