/*
 * Serves template summaries either one at a time by id or all at once, as domain summary objects
 * or as raw payloads. Every call goes through one repository, built lazily over a database context
 * that the constructor creates. Retrieve and RetrievePayload share the same single-row read, and
 * RetrieveAll and RetrieveAllPayloads share the same full read. The summary methods differ only in
 * passing each payload through CreateDomainSummaryFromPayload.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;

using BELNETEC.BrDR.Repository.General;

using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoGeneralPreferenceTemplateSummaryManagerDatabase : DoGeneralPreferenceTemplateSummaryManager
    {
        private BrContext m_BrContext;
        private AbwGenprefTemplateRepository m_AbwGenprefTemplateRepository;
        /// <summary>
        /// Locks the creation in GetRepository so that concurrent first calls do not build two
        /// repositories.
        /// </summary>
        private object m_RepoLock = new object();

        public DoGeneralPreferenceTemplateSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        /// <summary>
        /// Whatever Read returns for the id, including when no row matches, is passed straight to
        /// CreateDomainSummaryFromPayload, so the result for an unknown id is decided there.
        /// </summary>
        public override DoGeneralPreferenceTemplateSummary Retrieve(int iGenprefTemplateId)
        {
            AbwGenprefTemplatePayload pay = GetRepository().Read(iGenprefTemplateId);
            return CreateDomainSummaryFromPayload(pay);
        }

        /// <summary>
        /// Maps each payload in read order. An empty read yields an empty read-only list.
        /// </summary>
        public override IReadOnlyList<DoGeneralPreferenceTemplateSummary> RetrieveAll()
        {
            IReadOnlyList<AbwGenprefTemplatePayload> lstpay = GetRepository().ReadAll();
            var dosumlist = new List<DoGeneralPreferenceTemplateSummary>();
            foreach (AbwGenprefTemplatePayload pay in lstpay)
            {
                DoGeneralPreferenceTemplateSummary dosum = CreateDomainSummaryFromPayload(pay);
                dosumlist.Add(dosum);
            }

            return dosumlist.AsReadOnly();
        }

        /// <summary>
        /// Returns the payload from the same read that Retrieve uses, without building a summary.
        /// </summary>
        public override AbwGenprefTemplatePayload RetrievePayload(int iGenprefTemplateId)
        {
            return GetRepository().Read(iGenprefTemplateId);
        }

        public override IReadOnlyList<AbwGenprefTemplatePayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        private AbwGenprefTemplateRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwGenprefTemplateRepository != null)
                    return m_AbwGenprefTemplateRepository;
                // Later calls return this same instance, because the field is checked inside the
                // lock first.
                m_AbwGenprefTemplateRepository = new AbwGenprefTemplateRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwGenprefTemplateRepository;
            }
        }

    }
}
