/*
 * Reads existing deck hierarchy view rows through a lazily created repository cache and converts
 * them into DoExistingDeckHierarchyView objects. The two RetrieveBy overloads turn a list of
 * bridge ids, or paired bridge and struct definition ids, into OR-joined filter clauses. These are
 * sent in batches of 20, and all returned payloads are gathered before conversion. If any payload
 * fails to convert, the call returns null. The RetrieveBy overloads convert without calling
 * PostRetrieve, while RetrieveAll runs PostRetrieve on each object.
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
    internal class DoExistingDeckHierarchyViewManagerDatabase : DoExistingDeckHierarchyViewManager
    {
        #region Fields

        /// <summary>
        /// Created on first use by GetRepositoryCache and shared by all later calls on this
        /// instance.
        /// </summary>
        private AbwVExistDeckHierarchyRepositoryCache m_RepoCache;
        private readonly object m_RepoCacheLock = new object();
        #endregion

        #region Public Methods

        public override IReadOnlyList<DoExistingDeckHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable)
        {
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<AbwVExistDeckHierarchyPayloadCache> payloadCacheList = new List<AbwVExistDeckHierarchyPayloadCache>();
            AbwVExistDeckHierarchyRepositoryCache repoCache = GetRepositoryCache();

            // Batches hold up to 20 ids. For example, 45 ids give reads for positions 0–19, 20–39
            // and 40–44. No ids means no read and an empty list.
            int batchSize = 20;
            int count = bridgeIdList.Count;
            // The outer loop has no increment of its own: the inner loop moves i up to max, which
            // is where the next batch starts.
            for (int i = 0; i < count;)
            {
                int max = System.Math.Min(count, i + batchSize);
                StringBuilder whereClause = new StringBuilder();
                for (; i < max; i++)
                {
                    int iBridgeId = bridgeIdList[i];
                    string sClause = GetWhereClause(iBridgeId);
                    // Every clause except the last one in the batch is followed by OR, giving for
                    // example "(bridge_id = 7) OR (bridge_id = 9)".
                    if (i < max - 1)
                        whereClause.Append("(" + sClause + ") OR ");
                    else
                        whereClause.Append("(" + sClause + ")");
                }

                IReadOnlyList<AbwVExistDeckHierarchyPayloadCache> localPayloadCacheList = repoCache.ReadAllWhere(whereClause.ToString());
                // Results of every batch are collected before any conversion starts.
                payloadCacheList.AddRange(localPayloadCacheList);
            }

            List<DoExistingDeckHierarchyView> domainList = new List<DoExistingDeckHierarchyView>();
            foreach (AbwVExistDeckHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoExistingDeckHierarchyView doExistingDeckHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                // A single failed conversion returns null for the whole request.
                if (doExistingDeckHierarchyView == null)
                    return null;

                domainList.Add(doExistingDeckHierarchyView);
            }

            return domainList.AsReadOnly();
        }

        public override IReadOnlyList<DoExistingDeckHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable)
        {
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<int> structDefIdList = new List<int>(structDefIdEnumerable);

            // The two lists are paired by position, so their lengths must match; a mismatch
            // records a SysError and returns null without querying.
            if (bridgeIdList.Count != structDefIdList.Count)
            {
                SysError.Add("Invalid arguments passed into DoExistingMemberAltHierarchyViewManager RetrieveBy");
                return null;
            }

            List<AbwVExistDeckHierarchyPayloadCache> payloadCacheList = new List<AbwVExistDeckHierarchyPayloadCache>();
            AbwVExistDeckHierarchyRepositoryCache repoCache = GetRepositoryCache();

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
                    // Each pair becomes "bridge_id = b AND struct_def_id = s", wrapped in
                    // parentheses and joined with OR to the other pairs of the batch.
                    string sClause = GetWhereClause(iBridgeId, iStructDefId);
                    if (i < max - 1)
                        whereClause.Append("(" + sClause + ") OR ");
                    else
                        whereClause.Append("(" + sClause + ")");
                }

                IReadOnlyList<AbwVExistDeckHierarchyPayloadCache> localPayloadCacheList = repoCache.ReadAllWhere(whereClause.ToString());
                payloadCacheList.AddRange(localPayloadCacheList);
            }

            List<DoExistingDeckHierarchyView> domainList = new List<DoExistingDeckHierarchyView>();
            foreach (AbwVExistDeckHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoExistingDeckHierarchyView doExistingDeckHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                // A single failed conversion returns null, dropping the payloads of all batches.
                if (doExistingDeckHierarchyView == null)
                    return null;

                domainList.Add(doExistingDeckHierarchyView);
            }

            return domainList.AsReadOnly();
        }

        /// <summary>
        /// The single-condition clause used by the overload that takes bridge ids only.
        /// </summary>
        private string GetWhereClause(int iBridgeId)
        {
            return $"bridge_id = {iBridgeId}";
        }

        /// <summary>
        /// The two-condition clause used by the overload that takes paired ids; both values must
        /// match in the same row.
        /// </summary>
        private string GetWhereClause(int iBridgeId, int iStructDefId)
        {
            return $"bridge_id = {iBridgeId} AND struct_def_id = {iStructDefId}";
        }

        #endregion

        #region Internal/Protected Methods

        public override IReadOnlyList<DoExistingDeckHierarchyView> RetrieveAll()
        {
            AbwVExistDeckHierarchyRepositoryCache repositoryCache = GetRepositoryCache();
            IReadOnlyList<AbwVExistDeckHierarchyPayloadCache> payloadCacheList = repositoryCache.ReadAll();
            List<DoExistingDeckHierarchyView> doHierarchyViewList = new List<DoExistingDeckHierarchyView>();
            foreach (AbwVExistDeckHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoExistingDeckHierarchyView doHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                // A failed conversion aborts the call with null; otherwise every object passes
                // through PostRetrieve before it is added.
                if (doHierarchyView == null)
                    return null;
                PostRetrieve(doHierarchyView);

                doHierarchyViewList.Add(doHierarchyView);
            }

            return doHierarchyViewList.AsReadOnly();
        }
        #endregion

        #region Private Methods

        private AbwVExistDeckHierarchyRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls share one cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwVExistDeckHierarchyRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }
        #endregion
    }
}
