/*
 * Loads, saves and deletes weld material library records through one lazily created repository
 * cache, turning each cached payload into a DoLibWeldMaterial domain object. Retrieve and
 * RetrieveByName first let the base class's PreRetrieve hook supply the object, and objects built
 * from the cache go through PostRetrieve before they are returned. Save chooses between Create and
 * Update from the payload record's status and checks the matching SysSecurity privilege. Save and
 * Delete call the base class's Pre and Post hooks before and after the repository call. Every
 * public method works against the same cache instance, which GetRepositoryCache returns.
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
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Payload.Source;

    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Cache;
    using BELNETEC.BrDR.Repository.Library;
    using BELNETEC.BrDR.Repository.Source;

    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Domain.Forwarding.Library;
    using BELNETEC.BrDR.Domain.Source;
    using BELNETEC.BrDR.Domain.Forwarding.Source;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;


    internal class DoLibWeldMaterialManagerDatabase : DoLibWeldMaterialManager
    {
        #region private variables
        /// <summary>
        /// Created on first use by GetRepositoryCache and then shared by every public method; once
        /// set, it is never replaced.
        /// </summary>
        private AbwLibMatlWeldRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the null test and assignment of m_RepoCache, so that concurrent first calls
        /// create only one cache.
        /// </summary>
        private object m_RepoCacheLock = new object();
        #endregion

        #region public methods
        /// <summary>
        /// Returns the hook's object when PreRetrieve supplies one, and PostRetrieve is skipped for
        /// it. Otherwise it reads the id from the repository cache and returns null when the record
        /// is missing or cannot be converted.
        /// </summary>
        public override DoLibWeldMaterial Retrieve(int iLibMatlWeldId)
        {
            
            DoLibWeldMaterial doDataControlObject = (DoLibWeldMaterial) PreRetrieve(iLibMatlWeldId);
            if (doDataControlObject != null)
            {
                
                return doDataControlObject;
            }
            
            AbwLibMatlWeldPayloadCache payloadCache = GetRepositoryCache().Read(iLibMatlWeldId);
            if (payloadCache == null)
            {
                
                return null;
            }

            DoLibWeldMaterial _doLibWeldMaterial = CreateDomainFromPayloadCache(payloadCache);

            if (_doLibWeldMaterial == null)
            {
                
                return null;
            }

            // Runs only for objects built here, after conversion has succeeded.
            PostRetrieve(_doLibWeldMaterial);
            
            return _doLibWeldMaterial;
        }

        /// <summary>
        /// Looks up the record by name with a LIKE filter and returns the first match. It returns
        /// null when nothing matches or when conversion fails. As in Retrieve, a non-null
        /// PreRetrieve result is returned before any query runs.
        /// </summary>
        public override DoLibWeldMaterial RetrieveByName(string sName)
        {
            
            DoLibWeldMaterial doDataControlObject = (DoLibWeldMaterial) PreRetrieve(sName);
            if (doDataControlObject != null)
            {
                
                return doDataControlObject;
            }

            var repoCache = GetRepositoryCache();

            // Remove illegal characters
            sName = RemoveIllegalChars(sName);
            // Doubling single quotes keeps the name inside the quoted literal: A'B becomes A''B,
            // which gives the filter name LIKE 'A''B' . A name that is null here stays null and
            // concatenates as empty, which gives name LIKE '' .
            sName = sName?.Replace("'", "''");

            var sQuery = "name LIKE '" + sName + "' ";
            IReadOnlyList<AbwLibMatlWeldPayloadCache> payloadCaches = repoCache.ReadAllWhere(sQuery);
            if (payloadCaches.Count == 0)
            {
                
                return null;
            }

            // When several records match, only the first one in the order ReadAllWhere returns is
            // used.
            AbwLibMatlWeldPayloadCache payloadCache = payloadCaches[0];

            DoLibWeldMaterial _doLibWeldMaterial = CreateDomainFromPayloadCache(payloadCache);


            if (_doLibWeldMaterial == null)
            {
                
                return null;
            }

            PostRetrieve(_doLibWeldMaterial);
            
            return _doLibWeldMaterial;
        }

        /// <summary>
        /// Converts every cached payload and returns the results as a read-only list; PreRetrieve
        /// is not consulted here.
        /// </summary>
        public override IReadOnlyList<DoLibWeldMaterial> RetrieveAll()
        {
            
            IReadOnlyList<AbwLibMatlWeldPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

            List<DoLibWeldMaterial> list = new List<DoLibWeldMaterial>();

            foreach (var payloadCache in payloadCaches)
            {
                DoLibWeldMaterial _doLibWeldMaterial = CreateDomainFromPayloadCache(payloadCache);

                // A single failed conversion abandons the whole call. Null is returned instead of
                // a partial list, and any objects that already went through PostRetrieve are
                // dropped.
                if (_doLibWeldMaterial == null)
                {

                    return null;
                }

                PostRetrieve(_doLibWeldMaterial);

                list.Add(_doLibWeldMaterial);
            }
            
            return list.AsReadOnly();
        }

        /// <summary>
        /// Writes the object's own payload cache. It returns true only when the repository Create
        /// or Update succeeds, and PostSave has then run. It returns false without touching storage
        /// when PreSave vetoes the save or the user lacks the needed privilege.
        /// </summary>
        public override bool Save(DoLibWeldMaterial doLibWeldMaterial)
        {
            
            bool bRetVal = false;

            DoLibWeldMaterial _doLibWeldMaterial = doLibWeldMaterial;

            AbwLibMatlWeldRepositoryCache repoCache = GetRepositoryCache();

            // The payload cache held by the domain object is what gets written, and the cast
            // requires it to be an AbwLibMatlWeldPayloadCache.
            AbwLibMatlWeldPayloadCache payloadCache = (AbwLibMatlWeldPayloadCache)((IDoDataControlObject)_doLibWeldMaterial).GetPayloadCache();

            AbwLibMatlWeldPayloadRecord payloadRecord = payloadCache.LibMatlWeldPayloadRecord;

            // Must be done before the payload status is changed
            bool bIsNew = false;
            PayloadStatus payloadStatus = ((IPayloadRecord)payloadRecord).Status;
            // Both New and NewUpdated count as not yet stored, so a record that was edited before
            // its first save is still created rather than updated.
            if (payloadStatus == PayloadStatus.New || payloadStatus == PayloadStatus.NewUpdated)
            {
                bIsNew = true;
            }

            if (!PreSave(doLibWeldMaterial, bIsNew))
            {
                
                return false;
            }

            if (bIsNew)
            {
                // A new record needs the create privilege and an existing one needs the write
                // privilege, both checked for privilege 8. A denial is recorded with SysError and
                // ends the save before the repository is called.
                if (!SysSecurity.CanCreate(8))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibWeldMaterial");
                    return false;
                }
                bRetVal = repoCache.Create(payloadCache);
            }
            else
            {
                if (!SysSecurity.CanWrite(8))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibWeldMaterial");
                    return false;
                }
                bRetVal = repoCache.Update(payloadCache);
            }

            // Runs only when storage reports success, and PostSave receives the same bIsNew flag
            // that PreSave saw.
            if (bRetVal)
            {
                PostSave(doLibWeldMaterial, bIsNew);
            }

            
            return bRetVal;
        }

        /// <summary>
        /// The delete privilege is checked before PreDelete, so the hook never runs for a user who
        /// cannot delete. PostDelete follows only a successful repository Delete.
        /// </summary>
        public override bool Delete(int iLibMatlWeldId)
        {
            
            if (!SysSecurity.CanDelete(8))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibWeldMaterial");
                return false;
            }

            if (!PreDelete(iLibMatlWeldId))
            {
                
                return false;
            }

            var bRetVal = GetRepositoryCache().Delete(iLibMatlWeldId);

            if (bRetVal)
            {
                PostDelete(iLibMatlWeldId);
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

        public override bool IsUniqueName(string sName, int iLibMatlWeldId)
        {
            
            return GetRepositoryCache().IsUniqueName(sName, iLibMatlWeldId);
        }

        public override string FindUniqueName(string sName, DoLibWeldMaterial doLibWeldMaterial)
        {
            // Reads the id from the object's IDoLibWeldMaterialDataControl view and passes it with
            // the candidate name to the repository cache, which produces the returned name.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLibWeldMaterialDataControl)doLibWeldMaterial).LibMatlWeldId);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Creates the shared repository cache lazily under the lock. The base class's
        /// OnRepositoryErrorAction is passed in as the cache's error callback.
        /// </summary>
        private AbwLibMatlWeldRepositoryCache GetRepositoryCache()
        {
            // This method is thread-safe
            lock (m_RepoCacheLock)
            {
                
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwLibMatlWeldRepositoryCache(OnRepositoryErrorAction);
                }

                
                return m_RepoCache;
            }
        }
        #endregion
    }
}
