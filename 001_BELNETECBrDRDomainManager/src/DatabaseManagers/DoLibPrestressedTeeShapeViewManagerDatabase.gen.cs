/*
 * Builds a domain object for every cached tee-beam library view record, running the inherited
 * post-retrieve hook on each before it is collected. The cache repository it reads from is created
 * lazily under a lock with the inherited error callback and reused by later calls.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoLibPrestressedTeeShapeViewManagerDatabase : DoLibPrestressedTeeShapeViewManager
    {
        #region Fields
        private AbwVLibPsTeeBeamRepositoryCache m_RepoCache;
        private object m_RepoCacheLock = new object();
        #endregion

        #region Methods

        /// <summary>Reads all AbwVLibPsTeeBeamPayloadCache from the database</summary>
        /// <returns>the read only list of all RepoCaches from the database</returns>
        public override IReadOnlyList<DoLibPrestressedTeeShapeView> RetrieveAll()
        {
            IReadOnlyList<AbwVLibPsTeeBeamPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();
            List<DoLibPrestressedTeeShapeView> doLibPrestressedTeeShapeViews = new List<DoLibPrestressedTeeShapeView>();

            foreach(AbwVLibPsTeeBeamPayloadCache payloadCache in payloadCaches)
            {
                DoLibPrestressedTeeShapeView doLibPrestressedTeeShapeView = CreateDomainFromPayloadCache(payloadCache);

                // If any record fails to convert, the method returns null at once and drops the
                // objects already built, so null and an empty list are distinct outcomes.
                if (doLibPrestressedTeeShapeView == null)
                    return null;
                PostRetrieve(doLibPrestressedTeeShapeView);
                

                doLibPrestressedTeeShapeViews.Add(doLibPrestressedTeeShapeView);
            }

            // The read-only wrapper keeps callers from changing the list.
            return doLibPrestressedTeeShapeViews.AsReadOnly();
        }
        #endregion
        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsTeeBeamRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                // After the first call the stored cache is returned straight away, skipping
                // construction.
                if (m_RepoCache != null)
                    return m_RepoCache;

                m_RepoCache = new AbwVLibPsTeeBeamRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
        #endregion
    }
}
