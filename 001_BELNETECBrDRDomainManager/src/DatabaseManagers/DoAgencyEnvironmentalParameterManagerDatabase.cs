/*
 * Reads and writes agency environmental parameters through a repository cache that is created on
 * first use, and turns each payload cache into a domain object with CreateDomainFromPayloadCache.
 * A lookup by id or by name first asks PreRetrieve for an object already in memory. It goes to the
 * repository cache only when that returns null, and objects built from the repository then pass
 * through PostRetrieve. Save and Delete put the repository call between a Pre hook and a Post
 * hook: the Pre hook can stop the operation, and the Post hook runs only when the repository
 * reports success. Name-uniqueness checks are handed to the repository cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Domain.Manager.DatabaseManagers;

using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository;


using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoAgencyEnvironmentalParameterManagerDatabase : DoAgencyEnvironmentalParameterManager
    {
        #region Methods

        /// <summary>
        /// Returns null in two cases: the id has no payload cache in the repository, or the payload
        /// cannot be turned into a domain object. In both cases PostRetrieve is skipped.
        /// </summary>
        public override DoAgencyEnvironmentalParameter Retrieve(int iAgencyEnvironmentalParamId)
        {
            // get object stored in memory, if it exists
            DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter = (DoAgencyEnvironmentalParameter)PreRetrieve(iAgencyEnvironmentalParamId);
            // A hit from PreRetrieve is returned as it is, without another pass through
            // PostRetrieve.
            if (doAgencyEnvironmentalParameter != null)
                return doAgencyEnvironmentalParameter;

            // get object from database
            var abwAgencyEnvironmentalParamPayloadCache = GetRepositoryCache().Read(iAgencyEnvironmentalParamId);
            if (abwAgencyEnvironmentalParamPayloadCache == null)
                return null;

            doAgencyEnvironmentalParameter = CreateDomainFromPayloadCache(abwAgencyEnvironmentalParamPayloadCache);
            if (doAgencyEnvironmentalParameter == null)
                return null;


            PostRetrieve(doAgencyEnvironmentalParameter);
            return doAgencyEnvironmentalParameter;
        }

        public override DoAgencyEnvironmentalParameter RetrieveByName(string sName)
        {
            // get object stored in memory, if it exists
            DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter = (DoAgencyEnvironmentalParameter)PreRetrieve(sName);
            if (doAgencyEnvironmentalParameter != null)
                return doAgencyEnvironmentalParameter;

            var where = "";
            // The name goes through RemoveIllegalChars first. Then each apostrophe is doubled
            // inside the quoted literal, so Site's becomes 'Site''s', and a null result becomes
            // the empty literal ''.
            sName = RemoveIllegalChars(sName);
            where += "name LIKE '" + (sName ?? "").Replace("'", "''") + "' ";

            var repoCache = GetRepositoryCache();
            var payloadCache = repoCache.ReadAllWhere(where);

            // Only the first row of the filtered result is used; any further rows that match are
            // ignored.
            if (payloadCache.Count == 0)
                return null;

            var abwAgencyEnvironmentalParamPayloadCache = payloadCache[0];

            doAgencyEnvironmentalParameter = CreateDomainFromPayloadCache(abwAgencyEnvironmentalParamPayloadCache);
            if (doAgencyEnvironmentalParameter == null)
                return null;


            PostRetrieve(doAgencyEnvironmentalParameter);
            return doAgencyEnvironmentalParameter;
        }

        public override IReadOnlyList<DoAgencyEnvironmentalParameter> RetrieveAll()
        {
            // Rows are converted in the order ReadAll returns them. If any single conversion
            // yields null, the whole call returns null instead of a partial list, and objects that
            // already went through PostRetrieve are dropped.
            var theCache = GetRepositoryCache();
            var payloadCacheList = theCache.ReadAll();
            var domainList = new List<DoAgencyEnvironmentalParameter>();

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

        public override bool Save(DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter)
        {
            bool bRetValue = false;

            var thisObj = doAgencyEnvironmentalParameter;
            var abwAgencyEnvironmentalParamRepositoryCache = GetRepositoryCache();
            // Save writes the payload cache that the domain object holds, cast to the concrete
            // type this repository cache takes; the record inside it supplies the status.
            var abwAgencyEnvironmentalParamPayloadCache = (AbwAgencyEnvironmentalParamPayloadCache)((IDoDataControlObject)thisObj).GetPayloadCache();
            var sid = abwAgencyEnvironmentalParamPayloadCache.AgencyEnvironmentalParamPayloadRecord;

            bool bIsCreate = false;
            var status = ((IPayloadRecord)sid).Status;
            // A record marked Created or Duplicated is treated as new and goes to Create; every
            // other status goes to Update. So a Duplicated parameter is inserted rather than
            // written over an existing row.
            if (status == PayloadStatus.Created || status == PayloadStatus.Duplicated)
                bIsCreate = true;

            // PreSave gets the same create-or-update flag, and a false result ends the save before
            // the repository is touched.
            if (PreSave(doAgencyEnvironmentalParameter, bIsCreate) == false)
                return false;

            if (bIsCreate == true)
                bRetValue = abwAgencyEnvironmentalParamRepositoryCache.Create(abwAgencyEnvironmentalParamPayloadCache);
            else
                bRetValue = abwAgencyEnvironmentalParamRepositoryCache.Update(abwAgencyEnvironmentalParamPayloadCache);

            if (bRetValue == true)
                PostSave(doAgencyEnvironmentalParameter, bIsCreate);

            return bRetValue;
        }
        public override bool Delete(int iAgencyEnvironmentalParamId)
        {
            // PreDelete can refuse the delete, and then the repository is never called. PostDelete
            // runs only after the repository reports success.
            if (PreDelete(iAgencyEnvironmentalParamId) == false)
                return false;

            bool bRetValue = GetRepositoryCache().Delete(iAgencyEnvironmentalParamId);

            if (bRetValue == true)
                PostDelete(iAgencyEnvironmentalParamId);

            return bRetValue;
        }

        public override bool IsUniqueName(string sName)
        {
            // Passes 0 as the id, where the two-argument overload passes the caller's id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iAgencyEnvironmentalParamId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iAgencyEnvironmentalParamId);
        }

        public override string FindUniqueName(string sName, DoAgencyEnvironmentalParameter doAgencyEnvironmentalParameter)
        {
            var thisCache = GetRepositoryCache();
            // The candidate name and the object's own id go to the repository cache, which builds
            // the name that is returned.
            return thisCache.FindUniqueName(sName, ((IDoAgencyEnvironmentalParameterDataControl)doAgencyEnvironmentalParameter).AgencyEnvironmentalParamId);
        }

        /// <summary>
        /// m_RepoCacheLock guards the one-time creation of m_RepoCache.
        /// </summary>
        object m_RepoCacheLock = new object();
        AbwAgencyEnvironmentalParamRepositoryCache m_RepoCache;
        /// <summary>
        /// The cache is created on first use under the lock, so first calls that race still share
        /// one repository cache for this manager. OnRepositoryErrorAction is passed to its
        /// constructor.
        /// </summary>
        private AbwAgencyEnvironmentalParamRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                {
                    if (m_RepoCache == null)
                        m_RepoCache = new AbwAgencyEnvironmentalParamRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion
    }
}
