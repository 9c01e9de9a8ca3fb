/*
 * Converts every cached record of the I-beam library view into a domain object and passes each
 * through the inherited post-retrieve hook before collecting it. Records come from a cache
 * repository that GetRepositoryCache builds under a lock on first use, with the inherited error
 * callback, and then keeps for later calls.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoLibPrestressedIShapeViewManagerDatabase : DoLibPrestressedIShapeViewManager
    {
        #region Fields
        private AbwVLibPsIbeamRepositoryCache m_RepoCache;
        private object m_RepoCacheLock = new object();
        #endregion

        #region Methods

        /// <summary>Reads all AbwVLibPsIbeamPayloadCache from the database</summary>
        /// <returns>the read only list of all RepoCaches from the database</returns>
        public override IReadOnlyList<DoLibPrestressedIShapeView> RetrieveAll()
        {
            IReadOnlyList<AbwVLibPsIbeamPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();
            List<DoLibPrestressedIShapeView> doLibPrestressedIShapeViews = new List<DoLibPrestressedIShapeView>();

            foreach(AbwVLibPsIbeamPayloadCache payloadCache in payloadCaches)
            {
                DoLibPrestressedIShapeView doLibPrestressedIShapeView = CreateDomainFromPayloadCache(payloadCache);

                // One failed conversion ends the loop and the whole call returns null rather than
                // a partial list, so callers must handle null as well as an empty list.
                if (doLibPrestressedIShapeView == null)
                    return null;
                // The hook runs only on objects that converted, before they are added.
                PostRetrieve(doLibPrestressedIShapeView);
                

                doLibPrestressedIShapeViews.Add(doLibPrestressedIShapeView);
            }

            return doLibPrestressedIShapeViews.AsReadOnly();
        }
        #endregion
        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsIbeamRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache != null)
                    return m_RepoCache;

                m_RepoCache = new AbwVLibPsIbeamRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
        #endregion
    }
}
