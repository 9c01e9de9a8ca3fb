/*
 * Loads, saves and deletes load combination setting templates through one lazily created
 * repository cache, converting each cached payload into a DoLoadCombinationSettingTemplate.
 * Single-record reads let PreRetrieve supply the object first, and objects built from the cache go
 * through PostRetrieve. Save picks Create or Update from the payload record's status. Neither Save
 * nor Delete consults SysSecurity, so whether they reach the repository depends only on the
 * PreSave and PreDelete hooks. All methods share the cache returned by GetRepositoryCache.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System;
    using System.Collections.Generic;

    using BELNETEC.BrDR.Sys;
    using BELNETEC.BrDR.Sys.Security;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Database;
    using BELNETEC.BrDR.Sys.Geometry;

    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.General;
    using BELNETEC.BrDR.Payload.Source;

    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Cache;
    using BELNETEC.BrDR.Repository.General;
    using BELNETEC.BrDR.Repository.Source;

    using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Domain.Forwarding.General;
    using BELNETEC.BrDR.Domain.Source;
    using BELNETEC.BrDR.Domain.Forwarding.Source;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;


    internal class DoLoadCombinationSettingTemplateManagerDatabase : DoLoadCombinationSettingTemplateManager
    {
        #region private variables
        /// <summary>
        /// Created on first use by GetRepositoryCache and shared by every public method afterwards.
        /// </summary>
        private AbwLoadcomboSettingTemplateRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the lazy creation of m_RepoCache, so that simultaneous first calls create only
        /// one cache.
        /// </summary>
        private object m_RepoCacheLock = new object();
        #endregion

        #region public methods
        /// <summary>
        /// Returns PreRetrieve's object when it supplies one, without running PostRetrieve on it.
        /// Otherwise it reads the cache by id and returns null when no payload exists or conversion
        /// fails.
        /// </summary>
        public override DoLoadCombinationSettingTemplate Retrieve(int iLoadComboTemplateId)
        {
            
            DoLoadCombinationSettingTemplate doDataControlObject = (DoLoadCombinationSettingTemplate) PreRetrieve(iLoadComboTemplateId);
            if (doDataControlObject != null)
            {
                
                return doDataControlObject;
            }
            
            AbwLoadcomboSettingTemplatePayloadCache payloadCache = GetRepositoryCache().Read(iLoadComboTemplateId);
            if (payloadCache == null)
            {
                
                return null;
            }

            DoLoadCombinationSettingTemplate _doLoadCombinationSettingTemplate = CreateDomainFromPayloadCache(payloadCache);

            if (_doLoadCombinationSettingTemplate == null)
            {
                
                return null;
            }

            // Runs only for objects built here, after conversion has succeeded.
            PostRetrieve(_doLoadCombinationSettingTemplate);
            
            return _doLoadCombinationSettingTemplate;
        }

        /// <summary>
        /// Searches by name with a LIKE filter and returns the first match, or null when there is
        /// no match or conversion fails. A non-null PreRetrieve result is returned before any query
        /// runs.
        /// </summary>
        public override DoLoadCombinationSettingTemplate RetrieveByName(string sName)
        {
            
            DoLoadCombinationSettingTemplate doDataControlObject = (DoLoadCombinationSettingTemplate) PreRetrieve(sName);
            if (doDataControlObject != null)
            {
                
                return doDataControlObject;
            }

            var repoCache = GetRepositoryCache();

            // Remove illegal characters
            sName = RemoveIllegalChars(sName);
            // Doubling single quotes keeps the name inside the quoted literal: A'B becomes A''B,
            // and the filter reads name LIKE 'A''B' . A null name stays null and concatenates as
            // empty, which gives name LIKE '' .
            sName = sName?.Replace("'", "''");

            var sQuery = "name LIKE '" + sName + "' ";
            IReadOnlyList<AbwLoadcomboSettingTemplatePayloadCache> payloadCaches = repoCache.ReadAllWhere(sQuery);
            if (payloadCaches.Count == 0)
            {
                
                return null;
            }

            // When more than one record matches, only the first in the order ReadAllWhere returns
            // is converted.
            AbwLoadcomboSettingTemplatePayloadCache payloadCache = payloadCaches[0];

            DoLoadCombinationSettingTemplate _doLoadCombinationSettingTemplate = CreateDomainFromPayloadCache(payloadCache);


            if (_doLoadCombinationSettingTemplate == null)
            {
                
                return null;
            }

            PostRetrieve(_doLoadCombinationSettingTemplate);
            
            return _doLoadCombinationSettingTemplate;
        }

        /// <summary>
        /// Converts every cached payload and returns them as a read-only list, without consulting
        /// PreRetrieve.
        /// </summary>
        public override IReadOnlyList<DoLoadCombinationSettingTemplate> RetrieveAll()
        {
            
            IReadOnlyList<AbwLoadcomboSettingTemplatePayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

            List<DoLoadCombinationSettingTemplate> list = new List<DoLoadCombinationSettingTemplate>();

            foreach (var payloadCache in payloadCaches)
            {
                DoLoadCombinationSettingTemplate _doLoadCombinationSettingTemplate = CreateDomainFromPayloadCache(payloadCache);

                // One failed conversion makes the whole call return null. Objects that were
                // already converted and passed through PostRetrieve are thrown away.
                if (_doLoadCombinationSettingTemplate == null)
                {

                    return null;
                }

                PostRetrieve(_doLoadCombinationSettingTemplate);

                list.Add(_doLoadCombinationSettingTemplate);
            }
            
            return list.AsReadOnly();
        }

        /// <summary>
        /// Writes the template's payload cache. It returns true only after a successful Create or
        /// Update followed by PostSave, and false when PreSave vetoes the save or the repository
        /// call fails. Unlike the library managers, no privilege check stands between PreSave and
        /// storage.
        /// </summary>
        public override bool Save(DoLoadCombinationSettingTemplate doLoadCombinationSettingTemplate)
        {
            
            bool bRetVal = false;

            DoLoadCombinationSettingTemplate _doLoadCombinationSettingTemplate = doLoadCombinationSettingTemplate;

            AbwLoadcomboSettingTemplateRepositoryCache repoCache = GetRepositoryCache();

            // The cast requires the template's payload cache to be an
            // AbwLoadcomboSettingTemplatePayloadCache, and that cache object is what gets stored.
            AbwLoadcomboSettingTemplatePayloadCache payloadCache = (AbwLoadcomboSettingTemplatePayloadCache)((IDoDataControlObject)_doLoadCombinationSettingTemplate).GetPayloadCache();

            AbwLoadcomboSettingTemplatePayloadRecord payloadRecord = payloadCache.LoadcomboSettingTemplatePayloadRecord;

            // Must be done before the payload status is changed
            bool bIsNew = false;
            PayloadStatus payloadStatus = ((IPayloadRecord)payloadRecord).Status;
            // New and NewUpdated both mean the record has not been stored yet. A template edited
            // before its first save is therefore still created, not updated.
            if (payloadStatus == PayloadStatus.New || payloadStatus == PayloadStatus.NewUpdated)
            {
                bIsNew = true;
            }

            if (!PreSave(doLoadCombinationSettingTemplate, bIsNew))
            {
                
                return false;
            }

            // The status read above alone selects between Create and Update, and PreSave has
            // already seen the same choice.
            if (bIsNew)
            {
                bRetVal = repoCache.Create(payloadCache);
            }
            else
            {
                bRetVal = repoCache.Update(payloadCache);
            }

            // PostSave receives the same bIsNew value as PreSave, and runs only when storage
            // reports success.
            if (bRetVal)
            {
                PostSave(doLoadCombinationSettingTemplate, bIsNew);
            }

            
            return bRetVal;
        }

        /// <summary>
        /// Only PreDelete can block the delete before the repository is called. PostDelete runs
        /// only when the repository Delete succeeds.
        /// </summary>
        public override bool Delete(int iLoadComboTemplateId)
        {
            
            if (!PreDelete(iLoadComboTemplateId))
            {
                
                return false;
            }

            var bRetVal = GetRepositoryCache().Delete(iLoadComboTemplateId);

            if (bRetVal)
            {
                PostDelete(iLoadComboTemplateId);
            }

            
            return bRetVal;
        }

        /// <summary>
        /// Behaves as the two-argument overload called with id 0.
        /// </summary>
        public override bool IsUniqueName(string sName)
        {
            
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iLoadComboTemplateId)
        {
            
            return GetRepositoryCache().IsUniqueName(sName, iLoadComboTemplateId);
        }

        public override string FindUniqueName(string sName, DoLoadCombinationSettingTemplate doLoadCombinationSettingTemplate)
        {
            // Reads the template id through IDoLoadCombinationSettingTemplateDataControl and
            // passes it with the candidate name to the repository cache, which builds the returned
            // name.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLoadCombinationSettingTemplateDataControl)doLoadCombinationSettingTemplate).LoadComboTemplateId);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Creates the repository cache lazily under the lock, with the base class's
        /// OnRepositoryErrorAction as its error callback. Later calls return the same instance.
        /// </summary>
        private AbwLoadcomboSettingTemplateRepositoryCache GetRepositoryCache()
        {
            // This method is thread-safe
            lock (m_RepoCacheLock)
            {
                
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwLoadcomboSettingTemplateRepositoryCache(OnRepositoryErrorAction);
                }

                
                return m_RepoCache;
            }
        }
        #endregion
    }
}
