/*
 * Reads existing member alternative hierarchy view rows through a lazily created repository cache
 * and converts them into DoExistingMemberAltHierarchyView objects. The two RetrieveBy overloads
 * build filter clauses from bridge ids alone or from paired bridge and struct definition ids. The
 * clauses are joined with OR, sent in batches of 20, and all results are collected before
 * conversion. If any payload fails to convert, the call returns null. The RetrieveBy overloads
 * skip PostRetrieve, while RetrieveAll runs PostRetrieve on each converted object.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.Interfaces;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using System.Collections.Generic;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoExistingMemberAltHierarchyViewManagerDatabase : DoExistingMemberAltHierarchyViewManager
    {
        #region Fields

        /// <summary>
        /// Created on first use by GetRepositoryCache and shared by all later calls on this
        /// instance.
        /// </summary>
        private AbwVExistMbrAltHierarchyRepositoryCache m_RepoCache;
        private readonly object m_RepoCacheLock = new object();
        #endregion

        #region Public Methods

        public override IReadOnlyList<DoExistingMemberAltHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable)
        {
            // The ids are copied once so they can be indexed by position while batches are built.
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<AbwVExistMbrAltHierarchyPayloadCache> payloadCacheList = new List<AbwVExistMbrAltHierarchyPayloadCache>();
            AbwVExistMbrAltHierarchyRepositoryCache repoCache = GetRepositoryCache();

            // At most 20 ids per read. For example, 25 ids give one read for positions 0–19 and
            // one for 20–24. An empty input sends no read and yields an empty list.
            int batchSize = 20;
            int count = bridgeIdList.Count;
            // i is advanced only by the inner loop, which stops at max; that value becomes the
            // start of the next batch.
            for (int i = 0; i < count;)
            {
                int max = System.Math.Min(count, i + batchSize);
                StringBuilder whereClause = new StringBuilder();
                for (; i < max; i++)
                {
                    int iBridgeId = bridgeIdList[i];
                    string sClause = GetWhereClause(iBridgeId);
                    // OR follows each clause except the batch's last, so three ids give
                    // "(bridge_id = 1) OR (bridge_id = 2) OR (bridge_id = 3)".
                    if (i < max - 1)
                        whereClause.Append("(" + sClause + ") OR ");
                    else
                        whereClause.Append("(" + sClause + ")");
                }

                IReadOnlyList<AbwVExistMbrAltHierarchyPayloadCache> localPayloadCacheList = repoCache.ReadAllWhere(whereClause.ToString());
                // Payloads from all batches are gathered first, and conversion happens once after
                // the loop.
                payloadCacheList.AddRange(localPayloadCacheList);
            }

            List<DoExistingMemberAltHierarchyView> domainList = new List<DoExistingMemberAltHierarchyView>();
            foreach (AbwVExistMbrAltHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoExistingMemberAltHierarchyView doExistingMemberAltHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                // Any failed conversion returns null instead of a partial list.
                if (doExistingMemberAltHierarchyView == null)
                    return null;

                domainList.Add(doExistingMemberAltHierarchyView);
            }

            return domainList.AsReadOnly();
        }

        public override IReadOnlyList<DoExistingMemberAltHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable)
        {
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<int> structDefIdList = new List<int>(structDefIdEnumerable);

            // Bridge and struct definition ids are paired by index, so unequal counts record a
            // SysError and return null before any read.
            if (bridgeIdList.Count != structDefIdList.Count)
            {
                SysError.Add("Invalid arguments passed into DoExistingMemberAltHierarchyViewManager RetrieveBy");
                return null;
            }

            List<AbwVExistMbrAltHierarchyPayloadCache> payloadCacheList = new List<AbwVExistMbrAltHierarchyPayloadCache>();
            AbwVExistMbrAltHierarchyRepositoryCache repoCache = GetRepositoryCache();

            int batchSize = 20;
            int count = bridgeIdList.Count;
            for (int i = 0; i < count;)
            {
                int max = System.Math.Min(count, i + batchSize);
                StringBuilder whereClause = new StringBuilder();
                for (; i < max; i++)
                {
                    int iBridgeId = bridgeIdList[i];
                    int iStructDefId = structDefIdList[i];
                    // Each index yields "bridge_id = b AND struct_def_id = s"; the pairs are
                    // parenthesized and joined with OR inside the batch.
                    string sClause = GetWhereClause(iBridgeId, iStructDefId);
                    if (i < max - 1)
                        whereClause.Append("(" + sClause + ") OR ");
                    else
                        whereClause.Append("(" + sClause + ")");
                }

                IReadOnlyList<AbwVExistMbrAltHierarchyPayloadCache> localPayloadCacheList = repoCache.ReadAllWhere(whereClause.ToString());
                payloadCacheList.AddRange(localPayloadCacheList);
            }

            List<DoExistingMemberAltHierarchyView> domainList = new List<DoExistingMemberAltHierarchyView>();
            foreach (AbwVExistMbrAltHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoExistingMemberAltHierarchyView doExistingMemberAltHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                // Any failed conversion returns null, discarding the payloads already read in
                // every batch.
                if (doExistingMemberAltHierarchyView == null)
                    return null;

                domainList.Add(doExistingMemberAltHierarchyView);
            }

            return domainList.AsReadOnly();
        }

        /// <summary>
        /// The filter used by the overload that takes bridge ids only.
        /// </summary>
        private string GetWhereClause(int iBridgeId)
        {
            return $"bridge_id = {iBridgeId}";
        }

        /// <summary>
        /// The filter used by the paired-id overload; a row must match both ids.
        /// </summary>
        private string GetWhereClause(int iBridgeId, int iStructDefId)
        {
            return $"bridge_id = {iBridgeId} AND struct_def_id = {iStructDefId}";
        }

        #endregion

        #region Internal/Protected Methods

        public override IReadOnlyList<DoExistingMemberAltHierarchyView> RetrieveAll()
        {
            AbwVExistMbrAltHierarchyRepositoryCache repositoryCache = GetRepositoryCache();
            IReadOnlyList<AbwVExistMbrAltHierarchyPayloadCache> payloadCacheList = repositoryCache.ReadAll();
            List<DoExistingMemberAltHierarchyView> doHierarchyViewList = new List<DoExistingMemberAltHierarchyView>();
            foreach (AbwVExistMbrAltHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoExistingMemberAltHierarchyView doHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                // A failed conversion returns null; each successful object passes through
                // PostRetrieve before it is added.
                if (doHierarchyView == null)
                    return null;
                PostRetrieve(doHierarchyView);

                doHierarchyViewList.Add(doHierarchyView);
            }

            return doHierarchyViewList.AsReadOnly();
        }
        #endregion

        #region Private Methods

        private AbwVExistMbrAltHierarchyRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls share one cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwVExistMbrAltHierarchyRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }
        #endregion
    }
}
