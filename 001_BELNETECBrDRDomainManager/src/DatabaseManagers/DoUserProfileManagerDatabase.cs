using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed manager for user profiles, with lookups by person and by the default
    /// indicator.
    /// </summary>
    class DoUserProfileManagerDatabase : BaseManagers.DoUserProfileManager
    {
        private object m_RepoCacheLock = new object();
        private AbwUserProfileRepositoryCache m_RepoCache = null;

        /// <summary>
        /// Retrieves a specific IDoUserProfile from the database or the IDoUserProfile cache via a named based query.
        /// </summary>
        /// <param name="iPersonId">The person that the user profile will be retrieved</param>
        /// <returns>A DoUserProfile based on data base queried or null if not found</returns>
        public override DoUserProfile RetrieveByPersonId(int iPersonId)
        {
            // The person id is an int, so the filter text holds only digits, for example
            // "person_id = 7".
            string strSQL = String.Format("person_id = {0}", iPersonId);

            IReadOnlyList<AbwUserProfilePayloadCache> cache = this.GetRepositoryCache().ReadAllWhere(strSQL);

            // An empty or null result means no profile, and the method returns null.
            if (cache == null || cache.Count == 0)
            {
                return null;
            }

            DoUserProfile doProfile = this.CreateDomainFromPayloadCache(cache[0]);

            if (doProfile == null)
            {
                return null;
            }

            this.PostRetrieve(doProfile);

            return doProfile;
        }


        /// <summary>
        /// Retrieves a specific IDoUserProfile from the database via default profile indicator
        /// </summary>
        /// <returns>A IDoUserProfile of the default ID profile</returns>
        public override DoUserProfile RetrieveDefaultProfile()
        {
            //build the SQL string
            string strSQL = "default_profile_ind = 'T'";

            IReadOnlyList<AbwUserProfilePayloadCache> cache = this.GetRepositoryCache().ReadAllWhere(strSQL);

            if (cache == null || cache.Count == 0)
            {
                return null;
            }

            DoUserProfile doProfile = this.CreateDomainFromPayloadCache(cache[0]);

            if (doProfile == null)
            {
                return null;
            }

            this.PostRetrieve(doProfile);

            return doProfile;
        }

        /// <summary>
        /// Retrieves the IDoUserProfile with iProfileId from the Database or the IDoUserProfile cache
        /// if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="iProfileId">The iProfileId of the IDoUserProfile to retrieve</param>
        /// <returns>A UserProfile based on iProfileId or null if not found</returns>
        public override DoUserProfile Retrieve(int iProfileId)
        {
            //first try the cache
            DoUserProfile userProfile = this.PreRetrieve(iProfileId) as DoUserProfile;

            //check if not null then return the IDomainObject IDoUserProfile
            if (userProfile != null)
            {
                return userProfile;
            }

            AbwUserProfilePayloadCache cache = this.GetRepositoryCache().Read(iProfileId);

            if (cache == null)
            {
                return null;
            }

            DoUserProfile doUserProfile = this.CreateDomainFromPayloadCache(cache);

            if (doUserProfile == null)
            {
                return null;
            }

            this.PostRetrieve(doUserProfile);

            return doUserProfile;
        }

        /// <summary>
        /// Retrieves all IDoUserProfiles
        /// </summary>
        /// <returns>Returns a IList of IDoUserProfiles</returns>
        protected override IReadOnlyList<DoUserProfile> RetrieveAll()
        {
            // Returns null rather than a partial list if any one row fails to convert.
            IReadOnlyList<AbwUserProfilePayloadCache> cache = this.GetRepositoryCache().ReadAll();

            List<DoUserProfile> userProfileList = new List<DoUserProfile>();

            foreach (AbwUserProfilePayloadCache userPayloadCache in cache)
            {
                DoUserProfile doUserProfile = this.CreateDomainFromPayloadCache(userPayloadCache);

                if (doUserProfile == null)
                {
                    return null;
                }

                this.PostRetrieve(doUserProfile);

                userProfileList.Add(doUserProfile);
            }

            return userProfileList.AsReadOnly();
        }

        /// <summary>
        /// Chooses create or update from the payload status: both create states insert, and every
        /// other state updates. PostSave runs only on success.
        /// </summary>
        public override bool Save(DoUserProfile doUserProfile)
        {
            bool bResult = false;

            IDoDataControlObject doControlObject = (IDoDataControlObject)doUserProfile;

            AbwUserProfileRepositoryCache repositoryCache = this.GetRepositoryCache();

            AbwUserProfilePayloadCache payloadCache = (AbwUserProfilePayloadCache)doControlObject.GetPayloadCache();

            AbwUserProfilePayloadRecord payloadRecord = payloadCache.UserProfilePayloadRecord;

            bool bCreate = false;

            if (payloadRecord.Status == PayloadStatus.ChangedCreate || payloadRecord.Status == PayloadStatus.NotChangedCreate)
            {
                bCreate = true;
            }

            if (!this.PreSave(doUserProfile, bCreate))
            {
                return false;
            }

            if (bCreate)
            {
                bResult = repositoryCache.Create(payloadCache);
            }
            else
            {
                bResult = repositoryCache.Update(payloadCache);
            }

            if (bResult)
            {
                this.PostSave(doUserProfile, bCreate);
            }

            return bResult;
        }

        /// <summary>
        /// Delete the IDoUserProfile specified by iProfileId from the data  source based on
        /// the access type.
        /// </summary>
        /// <param name="iProfileId">Unique Id for the IDoUserProfile</param>
        /// <returns>True if successful and false otherwise.</returns>
        public override bool Delete(int iProfileId)
        {
            if (!this.PreDelete(iProfileId))
            {
                return false;
            }

            // PostDelete runs only when this delete succeeds.
            bool bResult = this.GetRepositoryCache().Delete(iProfileId);

            if (bResult)
            {
                this.PostDelete(iProfileId);
            }

            return bResult;
        }

        /// <summary>
        /// Builds the repository cache on first use; the lock keeps two threads from each creating
        /// one.
        /// </summary>
        private AbwUserProfileRepositoryCache GetRepositoryCache()
        {
            lock (this.m_RepoCacheLock)
            {
                if (this.m_RepoCache == null)
                {
                    this.m_RepoCache = new AbwUserProfileRepositoryCache(this.OnRepositoryErrorAction);
                }
                return this.m_RepoCache;
            }
        }
    }
}
