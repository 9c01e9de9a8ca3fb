/*
 * Loads, saves and deletes analysis event LRFD factors through a repository cache that is created
 * on first use, and turns payload caches into domain objects with CreateDomainFromPayloadCache.
 * Retrieve checks PreRetrieve's in-memory object before reading the repository cache, and objects
 * built fresh go through PostRetrieve. Save chooses Create or Update from the payload record's
 * status. In both Save and Delete the Pre hook can stop the call, and the Post hook runs only on
 * success.
 */
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Domain.Manager.DatabaseManagers;

using BELNETEC.BrDR.Sys.Database;

using BELNETEC.BrDR.Repository.BridgeResults;

using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository;


using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoAnalysisEventLrfdFactorManagerDatabase : DoAnalysisEventLrfdFactorManager
    {
        #region Methods

        /// <summary>
        /// Returns null when the id has no payload cache or the conversion fails; PostRetrieve is
        /// then skipped. A hit from PreRetrieve is returned without PostRetrieve.
        /// </summary>
        public override DoAnalysisEventLrfdFactor Retrieve(int iEventLrfdFactorId)
        {
            // get object stored in memory, if it exists
            DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = (DoAnalysisEventLrfdFactor)PreRetrieve(iEventLrfdFactorId);
            if (doAnalysisEventLrfdFactor != null)
                return doAnalysisEventLrfdFactor;

            // get object from database
            var abwEventLrfdFactorPayloadCache = GetRepositoryCache().Read(iEventLrfdFactorId);
            if (abwEventLrfdFactorPayloadCache == null)
                return null;

            doAnalysisEventLrfdFactor = CreateDomainFromPayloadCache(abwEventLrfdFactorPayloadCache);
            if (doAnalysisEventLrfdFactor == null)
                return null;


            PostRetrieve(doAnalysisEventLrfdFactor);
            return doAnalysisEventLrfdFactor;
        }

        /// <summary>
        /// One failed conversion makes the whole call return null, not a partial list.
        /// </summary>
        public override IReadOnlyList<DoAnalysisEventLrfdFactor> RetrieveAll()
        {
            var theCache = GetRepositoryCache();
            var payloadCacheList = theCache.ReadAll();
            var domainList = new List<DoAnalysisEventLrfdFactor>();

            foreach (var payloadCache in payloadCacheList)
            {
                var domainObj = CreateDomainFromPayloadCache(payloadCache);
                if (domainObj == null)
                    return null;

                PostRetrieve(domainObj);
                domainList.Add(domainObj);
            }
            return domainList.AsReadOnly();
        }

        public override bool Save(DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor)
        {
            bool bRetValue = false;

            var thisObj = doAnalysisEventLrfdFactor;
            var abwEventLrfdFactorRepositoryCache = GetRepositoryCache();
            // The domain object's own payload cache is the one written, cast to the type this
            // repository cache takes.
            var abwEventLrfdFactorPayloadCache = (AbwEventLrfdFactorPayloadCache)((IDoDataControlObject)thisObj).GetPayloadCache();
            var sid = abwEventLrfdFactorPayloadCache.EventLrfdFactorPayloadRecord;

            bool bIsCreate = false;
            var status = ((IPayloadRecord)sid).Status;
            // Created and Duplicated records are inserted through Create; any other status updates
            // through Update.
            if (status == PayloadStatus.Created || status == PayloadStatus.Duplicated)
                bIsCreate = true;

            // A false from PreSave ends the save with false before any repository write.
            if (PreSave(doAnalysisEventLrfdFactor, bIsCreate) == false)
                return false;

            if (bIsCreate == true)
                bRetValue = abwEventLrfdFactorRepositoryCache.Create(abwEventLrfdFactorPayloadCache);
            else
                bRetValue = abwEventLrfdFactorRepositoryCache.Update(abwEventLrfdFactorPayloadCache);

            if (bRetValue == true)
                PostSave(doAnalysisEventLrfdFactor, bIsCreate);

            return bRetValue;
        }
        public override bool Delete(int iEventLrfdFactorId)
        {
            // When PreDelete refuses, this returns false without touching the repository.
            // PostDelete follows only a successful delete.
            if (PreDelete(iEventLrfdFactorId) == false)
                return false;

            bool bRetValue = GetRepositoryCache().Delete(iEventLrfdFactorId);

            if (bRetValue == true)
                PostDelete(iEventLrfdFactorId);

            return bRetValue;
        }
        object m_RepoCacheLock = new object();
        AbwEventLrfdFactorRepositoryCache m_RepoCache;
        /// <summary>
        /// The lock makes the creation happen once per manager, even when first calls race.
        /// OnRepositoryErrorAction is passed into the new cache.
        /// </summary>
        private AbwEventLrfdFactorRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                {
                    if (m_RepoCache == null)
                        m_RepoCache = new AbwEventLrfdFactorRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion
    }
}
