/*
 * Gives read-only access to analysis event template rows, as summary domain objects or as raw
 * payloads, through a repository rather than a repository cache. The constructor gets a connection
 * from SysDatabase.GetConnection and wraps it in a BrContext. The repository, made on first use,
 * keeps that context. None of these reads checks memory first or runs a Pre or Post hook.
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
    internal class DoAnalysisEventTemplateSummaryManagerDatabase : DoAnalysisEventTemplateSummaryManager
    {
        #region Methods
        BrContext m_BrContext;
        AbwAnalysisEventTemplateRepository m_AbwAnalysisEventTemplateRepository;
        public DoAnalysisEventTemplateSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override DoAnalysisEventTemplateSummary Retrieve(int iTemplateId)
        {
            // Whatever Read returns is handed to CreateDomainSummaryFromPayload unchanged; this
            // method adds no null check.
            var payload = GetRepository().Read(iTemplateId);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoAnalysisEventTemplateSummary> RetrieveAll()
        {
            var payloads = GetRepository().ReadAll();
            var returnList = new List<DoAnalysisEventTemplateSummary>();
            // The result holds one summary per payload, in the order ReadAll returns them.
            foreach (var abwAnalysisEventTemplatePayload in payloads)
            {
                var domainObj = CreateDomainSummaryFromPayload(abwAnalysisEventTemplatePayload);
                returnList.Add(domainObj);
            }
            return returnList.AsReadOnly();
        }

        public override AbwAnalysisEventTemplatePayload RetrievePayload(int iTemplateId)
        {
            // Returns the repository payload directly, without building a summary.
            return GetRepository().Read(iTemplateId);
        }

        public override IReadOnlyList<AbwAnalysisEventTemplatePayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        object m_RepoLock = new object();
        /// <summary>
        /// m_RepoLock ensures that only one repository is built on the shared BrContext, even when
        /// first calls race.
        /// </summary>
        private AbwAnalysisEventTemplateRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwAnalysisEventTemplateRepository == null)
                {
                    m_AbwAnalysisEventTemplateRepository = new AbwAnalysisEventTemplateRepository(m_BrContext, OnRepositoryErrorAction);
                }
                return m_AbwAnalysisEventTemplateRepository;
            }
        }

        #endregion

    }
}
