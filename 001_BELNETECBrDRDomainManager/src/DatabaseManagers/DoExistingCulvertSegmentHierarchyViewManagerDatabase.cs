/*
 * Reads rows of the existing culvert segment hierarchy through a repository cache and turns each
 * payload cache into a domain view object. Both public reads take the same path: fetch the payload
 * caches, convert each one with CreateDomainFromPayloadCache, run PostRetrieve on it, and collect
 * the results. A single failed conversion makes the whole call return null. The repository cache
 * is created on first use and shared by every later call on the same manager instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security.Business;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// This manager overrides only retrieval, so no method here creates, saves or deletes rows.
    /// </summary>
    internal class DoExistingCulvertSegmentHierarchyViewManagerDatabase : DoExistingCulvertSegmentHierarchyViewManager
    {
        #region Overrides

        public override IEnumerable<DoExistingCulvertSegmentHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId, int iCluvertDefId, int iCulvertdefSegmentId)
        {
            // All four ids are ints, so the filter holds only numbers; for example (1, 2, 3, 4)
            // gives "bridge_id = 1 AND struct_def_id = 2 AND culvert_def_id = 3 AND
            // culvert_def_segment_id = 4".
            string strWhere = string.Format("bridge_id = {0} AND struct_def_id = {1} AND culvert_def_id = {2} AND culvert_def_segment_id = {3}", iBridgeId, iStructDefId, iCluvertDefId, iCulvertdefSegmentId);

            return RetrieveAllWhere(strWhere);
        }
        
        /// <summary>
        /// Shared worker for the filtered read; the filter text goes to the repository cache
        /// unchanged.
        /// </summary>
        private IEnumerable<DoExistingCulvertSegmentHierarchyView> RetrieveAllWhere(string sWhere)
        {
            IReadOnlyList<AbwVExistCulvSegHierarchyPayloadCache> abwVExistCulvSegHierarchyCaches = GetRepositoryCache().ReadAllWhere(sWhere);

            var doExistingCulvertSegmentHierarchyViews = new List<DoExistingCulvertSegmentHierarchyView>();

            foreach (var abwVExistCulvSegHierarchyPayloadCache in abwVExistCulvSegHierarchyCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoExistingCulvertSegmentHierarchyView doExistingCulvertSegmentHierarchyView = CreateDomainFromPayloadCache(abwVExistCulvSegHierarchyPayloadCache);
                // Stops at the first payload that cannot be converted and returns null rather than
                // a partial list, so callers must check for null as well as for an empty result.
                if (doExistingCulvertSegmentHierarchyView == null)
                    return null;
                
                // PostRetrieve runs on each object before it is added, so only processed objects
                // reach the caller.
                PostRetrieve(doExistingCulvertSegmentHierarchyView);
                doExistingCulvertSegmentHierarchyViews.Add(doExistingCulvertSegmentHierarchyView);
            }
            
            // An empty match gives an empty sequence, not null.
            return doExistingCulvertSegmentHierarchyViews.AsEnumerable();
        }

        /// <summary>
        /// Same loop as the filtered read, over every row the repository cache returns.
        /// </summary>
        public override IReadOnlyList<DoExistingCulvertSegmentHierarchyView> RetrieveAll()
        {
            IReadOnlyList<AbwVExistCulvSegHierarchyPayloadCache> abwVExistCulvSegHierarchyCaches = GetRepositoryCache().ReadAll();

            var doExistingCulvertSegmentHierarchyViews = new List<DoExistingCulvertSegmentHierarchyView>();

            foreach (var abwVExistCulvSegHierarchyPayloadCache in abwVExistCulvSegHierarchyCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoExistingCulvertSegmentHierarchyView doExistingCulvertSegmentHierarchyView = CreateDomainFromPayloadCache(abwVExistCulvSegHierarchyPayloadCache);
                if (doExistingCulvertSegmentHierarchyView == null)
                    return null;
                
                PostRetrieve(doExistingCulvertSegmentHierarchyView);
                doExistingCulvertSegmentHierarchyViews.Add(doExistingCulvertSegmentHierarchyView);
            }
            
            // Wraps the list read-only, so callers cannot add or remove entries.
            return doExistingCulvertSegmentHierarchyViews.AsReadOnly();
        }
        #endregion

        private AbwVExistCulvSegHierarchyRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls see one instance, so each manager builds at
            // most one repository cache.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    // The repository cache reports its errors through the inherited
                    // OnRepositoryErrorAction callback.
                    m_RepoCache = new AbwVExistCulvSegHierarchyRepositoryCache(OnRepositoryErrorAction);
                }

                return m_RepoCache;
            }
        }
        /// <summary>
        /// Created on first use; read only through GetRepositoryCache.
        /// </summary>
        private AbwVExistCulvSegHierarchyRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the creation of m_RepoCache.
        /// </summary>
        private Object m_RepoCacheLock = new Object();
    }
}
