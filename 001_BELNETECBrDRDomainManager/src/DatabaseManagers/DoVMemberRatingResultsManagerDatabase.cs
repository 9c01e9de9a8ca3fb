using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.BridgeResults;

using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.BridgeResults;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Read-only manager for member rating results. Delete and Save always return false without
    /// touching the database.
    /// </summary>
    class DoVMemberRatingResultsManagerDatabase : BaseManagers.DoVMemberRatingResultsManager
    {
        private object m_RepoCacheLock = new object();
        private AbwVMemberRatingResultsRepositoryCache m_RepoCache = null;
        public override bool Delete(int iId)
        {
            return false;
        }

        /// <summary>
        /// Retrieves the IDoVMemberRatingResults with iBridgeId from the Database or the IDoVMemberRatingResults cache
        /// if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="iBridgeId">The iBridgeId of the IDoVMemberRatingResults to retrieve</param>
        /// <returns>A IDoVMemberRatingResults based on iBridgeId or null if not found</returns>
        public override DoVMemberRatingResults Retrieve(int iBridgeId)
        {
            //build the SQL string
            string strSQL = String.Format("pontis_bridge_id = {0}",
                                              iBridgeId);

            //first try the cache
            DoVMemberRatingResults resultsCache = this.PreRetrieve(iBridgeId) as DoVMemberRatingResults;

            //check if not null then return the IDoVMemberRatingResults
            if (resultsCache != null)
            {
                return resultsCache;
            }

            IReadOnlyList<AbwVMemberRatingResultsPayloadCache> cache = this.GetRepositoryCache().ReadAllWhere(strSQL);

            // Only the first matching row becomes the result; any other rows for the same bridge
            // are ignored.
            if (cache == null || cache.Count == 0)
            {
                return null;
            }

            DoVMemberRatingResults doResults = this.CreateDomainFromPayloadCache(cache[0]);

            if (doResults == null)
            {
                return null;
            }

            this.PostRetrieve(doResults);
            
            return doResults;
        }

        public override bool Save(DoVMemberRatingResults doVMemberRatingResults)
        {
            return false;
        }

        /// <summary>
        /// Retrieves all DoVMemberRatingResults
        /// </summary>
        /// <returns>Returns a IList of DoVMemberRatingResults</returns>
        public override IReadOnlyList<DoVMemberRatingResults> RetrieveAll()
        {
            // Returns null rather than a partial list if any one row fails to convert.
            IReadOnlyList<AbwVMemberRatingResultsPayloadCache> cache = this.GetRepositoryCache().ReadAll();

            List<DoVMemberRatingResults> qratingList = new List<DoVMemberRatingResults>();

            foreach (AbwVMemberRatingResultsPayloadCache qratingPayloadCache in cache)
            {
                DoVMemberRatingResults doQrating = this.CreateDomainFromPayloadCache(qratingPayloadCache);

                if (doQrating == null)
                {
                    return null;
                }

                this.PostRetrieve(doQrating);

                qratingList.Add(doQrating);
            }

            return qratingList.AsReadOnly();
        }

        /// <summary>
        /// Builds the repository cache on first use; the lock keeps two threads from each creating
        /// one.
        /// </summary>
        private AbwVMemberRatingResultsRepositoryCache GetRepositoryCache()
        {
            lock (this.m_RepoCacheLock)
            {
                if (this.m_RepoCache == null)
                {
                    this.m_RepoCache = new AbwVMemberRatingResultsRepositoryCache(this.OnRepositoryErrorAction);
                }
                return this.m_RepoCache;
            }
        }
    }
}
