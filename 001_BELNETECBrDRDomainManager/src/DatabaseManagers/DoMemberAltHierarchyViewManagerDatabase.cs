/*
 * Reads rows of the DoMemberAltHierarchyView view through a repository cache created on first use
 * and turns each cached payload into a domain object. The filtered RetrieveAll overloads build a
 * SQL where clause from integer keys and share RetrieveAllWhere, which converts the matches and
 * runs PostRetrieve on each one. GetCount asks the cache directly. No save or delete is offered
 * here.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Repository.Cache;
    using System.Collections.Generic;
    using System.Linq;

    internal class DoMemberAltHierarchyViewManagerDatabase : DoMemberAltHierarchyViewManager
    {
        /// <summary>
        /// Created on first use by GetRepositoryCache under m_RepoCacheLock and kept for the life
        /// of the manager.
        /// </summary>
        private AbwVMbrAltHierarchyRepositoryCache m_RepoCache;
        private object m_RepoCacheLock = new object();


        public override IEnumerable<DoMemberAltHierarchyView> RetrieveAll(
            int iBridgeId,
            int iStructDefId,
            int iSuperStructMbrId,
            int iSuperStructSpngMbrAltId)
        {
            // All values are ints, so they are formatted straight into the clause; for example (7,
            // 2, 15, 3) gives bridge_id = 7 AND struct_def_id = 2 AND super_struct_mbr_id = 15 AND
            // super_struct_spng_mbr_alt_id = 3.
            string whereClause = string.Format(
                "bridge_id = {0} AND " +
                "struct_def_id = {1} AND " +
                "super_struct_mbr_id = {2} AND " +
                "super_struct_spng_mbr_alt_id = {3}",
                iBridgeId,
                iStructDefId,
                iSuperStructMbrId,
                iSuperStructSpngMbrAltId);

            return RetrieveAllWhere(whereClause);
        }

        public override IEnumerable<DoMemberAltHierarchyView> RetrieveAll(int iBridgeId)
        {
            // The broadest filter, which matches every row of a single bridge.
            string whereClause = string.Format(
                "bridge_id = {0}",
                iBridgeId);

            return RetrieveAllWhere(whereClause);
        }

        public override IEnumerable<DoMemberAltHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId)
        {
            // For example (7, 2) gives bridge_id = 7 AND struct_def_id = 2.
            string whereClause = string.Format(
                "bridge_id = {0} AND " +
                "struct_def_id = {1}",
                iBridgeId,
                iStructDefId);

            return RetrieveAllWhere(whereClause);
        }

        /// <summary>
        /// Shared by the filtered overloads; it returns null if any payload fails to convert, and
        /// otherwise the converted items in the order the cache returned them.
        /// </summary>
        private IEnumerable<DoMemberAltHierarchyView> RetrieveAllWhere(string sWhere)
        {
            AbwVMbrAltHierarchyRepositoryCache cache = GetRepositoryCache();
            IReadOnlyList<AbwVMbrAltHierarchyPayloadCache> cachedPayloadItems = cache.ReadAllWhere(sWhere);
            List<DoMemberAltHierarchyView> results = new List<DoMemberAltHierarchyView>();
            foreach(AbwVMbrAltHierarchyPayloadCache cachedPayloadItem in cachedPayloadItems)
            {
                DoMemberAltHierarchyView doMemberAltHierarchyView = CreateDomainFromPayloadCache(cachedPayloadItem);
                if (doMemberAltHierarchyView == null)
                {
                    return null;
                }
                PostRetrieve(doMemberAltHierarchyView);
                results.Add(doMemberAltHierarchyView);
            }
            // The list is returned typed as IEnumerable, not wrapped read-only as in the
            // parameterless RetrieveAll.
            return results.AsEnumerable();
        }

        public override int GetCount(int iBridgeId)
        {
            // The cache counts the rows for the bridge id without any domain objects being built.
            return GetRepositoryCache().GetCount(iBridgeId);
        }


        public override IReadOnlyList<DoMemberAltHierarchyView> RetrieveAll()
        {

            AbwVMbrAltHierarchyRepositoryCache cache = GetRepositoryCache();
            IReadOnlyList<AbwVMbrAltHierarchyPayloadCache> cachedPayloadItems = cache.ReadAll();
            List<DoMemberAltHierarchyView> results = new List<DoMemberAltHierarchyView>();
            foreach(AbwVMbrAltHierarchyPayloadCache cachedPayloadItem in cachedPayloadItems)
            {
                DoMemberAltHierarchyView doMemberAltHierarchyView = CreateDomainFromPayloadCache(cachedPayloadItem);
                if (doMemberAltHierarchyView == null)
                {
                    // As in RetrieveAllWhere, one failed conversion makes the whole result null.
                    return null;
                }
                PostRetrieve(doMemberAltHierarchyView);
                results.Add(doMemberAltHierarchyView);
            }
            return results.AsReadOnly();
        }




        private AbwVMbrAltHierarchyRepositoryCache GetRepositoryCache()
        {
            // The lock ensures that concurrent first calls create only one cache.
            lock(m_RepoCacheLock)
            {
                if (m_RepoCache != null)
                {
                    return m_RepoCache;
                }

                m_RepoCache = new AbwVMbrAltHierarchyRepositoryCache(OnRepositoryErrorAction);
                return m_RepoCache;
            }
        }
    }
}
