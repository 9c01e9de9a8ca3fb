/*
 * Manages analysis event templates through a repository cache that is created on first use, and
 * turns payload caches into domain objects with CreateDomainFromPayloadCache. Retrieve and
 * RetrieveByName return PreRetrieve's in-memory object when there is one. Otherwise they read the
 * repository cache, build the object and run PostRetrieve on it. Save and Delete let their Pre
 * hook stop the call and run their Post hook only after the repository succeeds. Name checks and
 * unique-name generation are handed to the repository cache.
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
    internal class DoAnalysisEventTemplateManagerDatabase : DoAnalysisEventTemplateManager
    {
        #region Methods

        /// <summary>
        /// Returns null if Read finds nothing or the conversion fails; neither case reaches
        /// PostRetrieve.
        /// </summary>
        public override DoAnalysisEventTemplate Retrieve(int iTemplateId)
        {
            // get object stored in memory, if it exists
            DoAnalysisEventTemplate doAnalysisEventTemplate = (DoAnalysisEventTemplate)PreRetrieve(iTemplateId);
            if (doAnalysisEventTemplate != null)
                return doAnalysisEventTemplate;

            // get object from database
            var abwAnalysisEventTemplatePayloadCache = GetRepositoryCache().Read(iTemplateId);
            if (abwAnalysisEventTemplatePayloadCache == null)
                return null;

            doAnalysisEventTemplate = CreateDomainFromPayloadCache(abwAnalysisEventTemplatePayloadCache);
            if (doAnalysisEventTemplate == null)
                return null;


            PostRetrieve(doAnalysisEventTemplate);
            return doAnalysisEventTemplate;
        }

        /// <summary>
        /// The in-memory lookup is keyed by the name as passed in, before RemoveIllegalChars
        /// changes it.
        /// </summary>
        public override DoAnalysisEventTemplate RetrieveByName(string sName)
        {
            // get object stored in memory, if it exists
            DoAnalysisEventTemplate doAnalysisEventTemplate = (DoAnalysisEventTemplate)PreRetrieve(sName);
            if (doAnalysisEventTemplate != null)
                return doAnalysisEventTemplate;

            var where = "";
            // Apostrophes are doubled inside the quoted literal, so Pier's becomes 'Pier''s'. A
            // null result from RemoveIllegalChars becomes ''.
            sName = RemoveIllegalChars(sName);
            where += "name LIKE '" + (sName ?? "").Replace("'", "''") + "' ";

            var repoCache = GetRepositoryCache();
            var payloadCache = repoCache.ReadAllWhere(where);

            // No matching row gives null; if several rows match, only the first is turned into a
            // domain object.
            if (payloadCache.Count == 0)
                return null;

            var abwAnalysisEventTemplatePayloadCache = payloadCache[0];

            doAnalysisEventTemplate = CreateDomainFromPayloadCache(abwAnalysisEventTemplatePayloadCache);
            if (doAnalysisEventTemplate == null)
                return null;


            PostRetrieve(doAnalysisEventTemplate);
            return doAnalysisEventTemplate;
        }

        public override IReadOnlyList<DoAnalysisEventTemplate> RetrieveAll()
        {
            // If any single row fails to convert, the call returns null, and objects already built
            // and passed through PostRetrieve are dropped.
            var theCache = GetRepositoryCache();
            var payloadCacheList = theCache.ReadAll();
            var domainList = new List<DoAnalysisEventTemplate>();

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

        public override bool Save(DoAnalysisEventTemplate doAnalysisEventTemplate)
        {
            bool bRetValue = false;

            var thisObj = doAnalysisEventTemplate;
            var abwAnalysisEventTemplateRepositoryCache = GetRepositoryCache();
            // The payload cache the template holds is what gets written; its record's status
            // decides between insert and update.
            var abwAnalysisEventTemplatePayloadCache = (AbwAnalysisEventTemplatePayloadCache)((IDoDataControlObject)thisObj).GetPayloadCache();
            var sid = abwAnalysisEventTemplatePayloadCache.AnalysisEventTemplatePayloadRecord;

            bool bIsCreate = false;
            var status = ((IPayloadRecord)sid).Status;
            // Created and Duplicated count as new and go to Create; every other status goes to
            // Update.
            if (status == PayloadStatus.Created || status == PayloadStatus.Duplicated)
                bIsCreate = true;

            // PreSave sees the same flag and can end the save with false before the repository is
            // touched.
            if (PreSave(doAnalysisEventTemplate, bIsCreate) == false)
                return false;

            if (bIsCreate == true)
                bRetValue = abwAnalysisEventTemplateRepositoryCache.Create(abwAnalysisEventTemplatePayloadCache);
            else
                bRetValue = abwAnalysisEventTemplateRepositoryCache.Update(abwAnalysisEventTemplatePayloadCache);

            // PostSave runs only when Create or Update reported success, and it gets the flag that
            // chose between them.
            if (bRetValue == true)
                PostSave(doAnalysisEventTemplate, bIsCreate);

            return bRetValue;
        }
        public override bool Delete(int iTemplateId)
        {
            // A refusal from PreDelete returns false without a repository call, and PostDelete
            // runs only after a successful delete.
            if (PreDelete(iTemplateId) == false)
                return false;

            bool bRetValue = GetRepositoryCache().Delete(iTemplateId);

            if (bRetValue == true)
                PostDelete(iTemplateId);

            return bRetValue;
        }

        public override bool IsUniqueName(string sName)
        {
            // Uses 0 as the id, while the overload below passes the caller's template id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iTemplateId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iTemplateId);
        }

        public override string FindUniqueName(string sName, DoAnalysisEventTemplate doAnalysisEventTemplate)
        {
            var thisCache = GetRepositoryCache();
            // The template's own TemplateId goes to the repository cache along with the candidate
            // name.
            return thisCache.FindUniqueName(sName, ((IDoAnalysisEventTemplateDataControl)doAnalysisEventTemplate).TemplateId);
        }

        object m_RepoCacheLock = new object();
        AbwAnalysisEventTemplateRepositoryCache m_RepoCache;
        /// <summary>
        /// Creation under m_RepoCacheLock gives one repository cache per manager even when first
        /// calls race. OnRepositoryErrorAction is passed to it.
        /// </summary>
        private AbwAnalysisEventTemplateRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                {
                    if (m_RepoCache == null)
                        m_RepoCache = new AbwAnalysisEventTemplateRepositoryCache(OnRepositoryErrorAction);
                }
                return m_RepoCache;
            }
        }

        #endregion
    }
}
