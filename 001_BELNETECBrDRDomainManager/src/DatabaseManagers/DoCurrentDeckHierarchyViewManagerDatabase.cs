/*
 * Reads rows of the current deck hierarchy view through a lazily created repository cache and
 * turns each row into a DoCurrentDeckHierarchyView. Both retrieval paths follow the same steps:
 * read the payloads, convert each one with CreateDomainFromPayloadCache, run PostRetrieve on it
 * and collect the result. If any single conversion fails, the call returns null instead of a
 * partial list. The repository cache is built on first use and then shared by every call on the
 * same manager instance.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.Interfaces;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;
using System.Linq;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoCurrentDeckHierarchyViewManagerDatabase : DoCurrentDeckHierarchyViewManager
    {
        #region Fields

        /// <summary>
        /// Created on first use by GetRepositoryCache and reused afterwards; go through that method
        /// so creation stays under the lock.
        /// </summary>
        private AbwVCurDeckHierarchyRepositoryCache m_RepoCache;
        private readonly object m_RepoCacheLock = new object();
        #endregion

        #region Public Methods

        public override IEnumerable<DoCurrentDeckHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId, int iDeckPanelId)
        {
            // All three conditions are ANDed, so ids 5, 2 and 1 select only rows whose bridge,
            // struct definition and deck panel ids are exactly 5, 2 and 1.
            string whereClause = $"bridge_id = {iBridgeId} AND struct_def_id = {iStructDefId} AND deck_panel_id  = {iDeckPanelId}";
            return RetrieveAllWhere(whereClause);
        }

        private IEnumerable<DoCurrentDeckHierarchyView> RetrieveAllWhere(string sWhere)
        {
            IReadOnlyList<AbwVCurDeckHierarchyPayloadCache> payloadCache = GetRepositoryCache().ReadAllWhere(sWhere);
            List<DoCurrentDeckHierarchyView> hvList = new List<DoCurrentDeckHierarchyView>();
            foreach (AbwVCurDeckHierarchyPayloadCache payload in payloadCache)
            {
                DoCurrentDeckHierarchyView hv = CreateDomainFromPayloadCache(payload);
                // A null conversion aborts the whole call with null, discarding the objects
                // already built in this loop.
                if (hv == null)
                    return null;
                PostRetrieve(hv);

                hvList.Add(hv);
            }

            // An empty read gives an empty sequence, not null.
            return hvList.AsEnumerable();
        }
        #endregion

        #region Internal/Protected Methods

        public override IReadOnlyList<DoCurrentDeckHierarchyView> RetrieveAll()
        {
            AbwVCurDeckHierarchyRepositoryCache repositoryCache = GetRepositoryCache();
            IReadOnlyList<AbwVCurDeckHierarchyPayloadCache> payloadCacheList = repositoryCache.ReadAll();
            List<DoCurrentDeckHierarchyView> doHierarchyViewList = new List<DoCurrentDeckHierarchyView>();
            foreach (AbwVCurDeckHierarchyPayloadCache payloadCache in payloadCacheList)
            {
                DoCurrentDeckHierarchyView doHierarchyView = CreateDomainFromPayloadCache(payloadCache);
                if (doHierarchyView == null)
                    return null;
                PostRetrieve(doHierarchyView);

                doHierarchyViewList.Add(doHierarchyView);
            }

            return doHierarchyViewList.AsReadOnly();
        }
        #endregion

        #region Private Methods

        private AbwVCurDeckHierarchyRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls share one cache rather than each creating its
            // own.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new AbwVCurDeckHierarchyRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }
        #endregion
    }
}
