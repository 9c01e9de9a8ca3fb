/*
 * Reads the user-group view through a repository cache and converts each payload cache into a
 * domain object, either for every row or for a single group. Both reads fetch the payload caches,
 * convert each one, run PostRetrieve and return a read-only list; a single failed conversion makes
 * the whole call return null. The repository cache is created on first use and shared by every
 * call on the manager.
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
    internal class DoUserGroupViewManagerDatabase : DoUserGroupViewManager
    {
        #region Overrides

        public override IReadOnlyList<DoUserGroupView> RetrieveAll(int iGroupId)
        {
            // The group id is an int, so the filter holds only a number; for example 7 gives
            // "group_id = 7".
            string strWhere = string.Format("group_id = {0}", iGroupId);

            return RetrieveAllWhere(strWhere);
        }
        
        private IReadOnlyList<DoUserGroupView> RetrieveAllWhere(string sWhere)
        {
            // The filter text goes to the repository cache unchanged.
            IReadOnlyList<AbwVUsersGroupPayloadCache> abwVUsersGroupCaches = GetRepositoryCache().ReadAllWhere(sWhere);

            var doUserGroupViews = new List<DoUserGroupView>();

            foreach (var abwVUsersGroupPayloadCache in abwVUsersGroupCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoUserGroupView doUserGroupView = CreateDomainFromPayloadCache(abwVUsersGroupPayloadCache);
                // Stops at the first payload that cannot be converted and returns null rather than
                // a partial list.
                if (doUserGroupView == null)
                    return null;
                
                PostRetrieve(doUserGroupView);
                doUserGroupViews.Add(doUserGroupView);
            }
            
            // No matching rows give an empty read-only list, not null.
            return doUserGroupViews.AsReadOnly();
        }

        public override IReadOnlyList<DoUserGroupView> RetrieveAll()
        {
            IReadOnlyList<AbwVUsersGroupPayloadCache> abwVUsersGroupCaches = GetRepositoryCache().ReadAll();

            var doUserGroupViews = new List<DoUserGroupView>();

            foreach (var abwVUsersGroupPayloadCache in abwVUsersGroupCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoUserGroupView doUserGroupView = CreateDomainFromPayloadCache(abwVUsersGroupPayloadCache);
                // Same rule as the filtered read: one failed conversion makes the whole call
                // return null.
                if (doUserGroupView == null)
                    return null;
                
                PostRetrieve(doUserGroupView);
                doUserGroupViews.Add(doUserGroupView);
            }
            
            return doUserGroupViews.AsReadOnly();
        }
        #endregion

        private AbwVUsersGroupRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls get one repository cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwVUsersGroupRepositoryCache(OnRepositoryErrorAction);
                }

                return m_RepoCache;
            }
        }
        /// <summary>
        /// Created on first use; read only through GetRepositoryCache.
        /// </summary>
        private AbwVUsersGroupRepositoryCache m_RepoCache;
        private Object m_RepoCacheLock = new Object();
    }
}
