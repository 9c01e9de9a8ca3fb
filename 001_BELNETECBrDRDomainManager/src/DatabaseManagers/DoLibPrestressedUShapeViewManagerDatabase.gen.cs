/*
 * Maps every cached U-beam library view record to a domain object and lets the inherited
 * post-retrieve hook act on each one before it joins the result. The cache repository behind the
 * reads is built on first use under a lock, with the inherited error callback, and kept for later
 * calls.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository.Cache;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoLibPrestressedUShapeViewManagerDatabase : DoLibPrestressedUShapeViewManager
    {
        #region Fields
        private AbwVLibPsUbeamRepositoryCache m_RepoCache;
        private object m_RepoCacheLock = new object();
        #endregion

        #region Methods

        /// <summary>Reads all AbwVLibPsUbeamPayloadCache from the database</summary>
        /// <returns>the read only list of all RepoCaches from the database</returns>
        public override IReadOnlyList<DoLibPrestressedUShapeView> RetrieveAll()
        {
            IReadOnlyList<AbwVLibPsUbeamPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();
            List<DoLibPrestressedUShapeView> doLibPrestressedUShapeViews = new List<DoLibPrestressedUShapeView>();

            foreach(AbwVLibPsUbeamPayloadCache payloadCache in payloadCaches)
            {
                DoLibPrestressedUShapeView doLibPrestressedUShapeView = CreateDomainFromPayloadCache(payloadCache);

                // A null from conversion aborts the whole read: the method returns null, not the
                // shapes converted so far.
                if (doLibPrestressedUShapeView == null)
                    return null;
                // Called before the object is added, so the hook sees every shape that reaches the
                // list.
                PostRetrieve(doLibPrestressedUShapeView);
                

                doLibPrestressedUShapeViews.Add(doLibPrestressedUShapeView);
            }

            return doLibPrestressedUShapeViews.AsReadOnly();
        }
        #endregion
        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsUbeamRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache != null)
                    return m_RepoCache;

                // Built at most once, since later calls return the stored field.
                m_RepoCache = new AbwVLibPsUbeamRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
        #endregion
    }
}
