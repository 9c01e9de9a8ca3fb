/*
 * Reads every row of a view through a repository and either wraps each row as a summary domain
 * object in a read-only list or hands the payload list back as is. The database context is opened
 * once when the manager is constructed. The repository is created on first use over that context
 * and then kept for all later calls.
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
    internal class DoExistingMemberAltHierarchyViewSummaryManagerDatabase : DoExistingMemberAltHierarchyViewSummaryManager
    {
        private BrContext m_BrContext;
        private AbwVExistMbrAltHierarchyRepository m_AbwVExistMbrAltHierarchyRepository;
        /// <summary>
        /// Guards the null check and assignment in GetRepository together, so that only one
        /// repository is ever stored.
        /// </summary>
        private object m_RepoLock = new object();

        public DoExistingMemberAltHierarchyViewSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        /// <summary>
        /// Builds one summary per payload, in repository order, and skips the retrieve hooks the
        /// cached managers use. The list is wrapped by AsReadOnly, so callers cannot add or remove
        /// entries.
        /// </summary>
        public override IReadOnlyList<DoExistingMemberAltHierarchyViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVExistMbrAltHierarchyPayload> lstpay = GetRepository().ReadAll();
            var dosumlist = new List<DoExistingMemberAltHierarchyViewSummary>();
            foreach (AbwVExistMbrAltHierarchyPayload pay in lstpay)
            {
                DoExistingMemberAltHierarchyViewSummary dosum = CreateDomainSummaryFromPayload(pay);
                dosumlist.Add(dosum);
            }

            return dosumlist.AsReadOnly();
        }

        /// <summary>
        /// Returns the repository's list directly, with no domain mapping.
        /// </summary>
        public override IReadOnlyList<AbwVExistMbrAltHierarchyPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        private AbwVExistMbrAltHierarchyRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                // Once set, the field is never reset, so every later call returns this instance.
                if (m_AbwVExistMbrAltHierarchyRepository != null)
                    return m_AbwVExistMbrAltHierarchyRepository;
                m_AbwVExistMbrAltHierarchyRepository = new AbwVExistMbrAltHierarchyRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwVExistMbrAltHierarchyRepository;
            }
        }
    }
}
