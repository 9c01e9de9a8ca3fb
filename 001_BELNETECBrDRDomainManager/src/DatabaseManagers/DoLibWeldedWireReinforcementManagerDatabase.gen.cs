/*
 * Loads, saves and deletes welded wire reinforcement library records through one lazily created
 * repository cache, mapping each cached payload to a DoLibWeldedWireReinforcement. Single-record
 * reads give the base class's PreRetrieve hook the first chance to supply the object. Objects
 * built from the cache go through PostRetrieve. Save decides between Create and Update from the
 * payload record's status and checks the matching create or write privilege. Delete checks the
 * delete privilege. Each write is bracketed by the Pre and Post hooks, and all methods share the
 * cache returned by GetRepositoryCache.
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


    internal class DoLibWeldedWireReinforcementManagerDatabase : DoLibWeldedWireReinforcementManager
    {
        #region private variables
        /// <summary>
        /// Created on first use by GetRepositoryCache and reused for the life of this manager.
        /// </summary>
        private AbwLibWeldedWireReinfRepositoryCache m_RepoCache;
        /// <summary>
        /// Serialises the lazy creation of m_RepoCache, so that concurrent first calls cannot
        /// create two caches.
        /// </summary>
        private object m_RepoCacheLock = new object();
        #endregion

        #region public methods
        /// <summary>
        /// Returns the object PreRetrieve supplies, if any, without calling PostRetrieve on it.
        /// Otherwise it reads the cache by id and returns null when no payload is found or
        /// conversion yields null.
        /// </summary>
        public override DoLibWeldedWireReinforcement Retrieve(int iWeldedWireId)
        {
            
            DoLibWeldedWireReinforcement doDataControlObject = (DoLibWeldedWireReinforcement) PreRetrieve(iWeldedWireId);
            if (doDataControlObject != null)
            {
                
                return doDataControlObject;
            }
            
            AbwLibWeldedWireReinfPayloadCache payloadCache = GetRepositoryCache().Read(iWeldedWireId);
            if (payloadCache == null)
            {
                
                return null;
            }

            DoLibWeldedWireReinforcement _doLibWeldedWireReinforcement = CreateDomainFromPayloadCache(payloadCache);

            if (_doLibWeldedWireReinforcement == null)
            {
                
                return null;
            }

            // Runs only for objects built from a cache payload, after conversion has succeeded.
            PostRetrieve(_doLibWeldedWireReinforcement);
            
            return _doLibWeldedWireReinforcement;
        }

        /// <summary>
        /// Finds a record by name with a LIKE filter and returns only the first match. It returns
        /// null when nothing matches or conversion fails. A non-null PreRetrieve result is returned
        /// before any query runs.
        /// </summary>
        public override DoLibWeldedWireReinforcement RetrieveByName(string sName)
        {
            
            DoLibWeldedWireReinforcement doDataControlObject = (DoLibWeldedWireReinforcement) PreRetrieve(sName);
            if (doDataControlObject != null)
            {
                
                return doDataControlObject;
            }

            var repoCache = GetRepositoryCache();

            // Remove illegal characters
            sName = RemoveIllegalChars(sName);
            // Each single quote is doubled so that the name cannot end the quoted literal early.
            // For example, A'B becomes A''B and the filter reads name LIKE 'A''B' . A null name
            // stays null and concatenates as empty, giving name LIKE '' .
            sName = sName?.Replace("'", "''");

            var sQuery = "name LIKE '" + sName + "' ";
            IReadOnlyList<AbwLibWeldedWireReinfPayloadCache> payloadCaches = repoCache.ReadAllWhere(sQuery);
            if (payloadCaches.Count == 0)
            {
                
                return null;
            }

            // If several records match, the first one in the order ReadAllWhere returns wins, and
            // the rest are ignored.
            AbwLibWeldedWireReinfPayloadCache payloadCache = payloadCaches[0];

            DoLibWeldedWireReinforcement _doLibWeldedWireReinforcement = CreateDomainFromPayloadCache(payloadCache);


            if (_doLibWeldedWireReinforcement == null)
            {
                
                return null;
            }

            PostRetrieve(_doLibWeldedWireReinforcement);
            
            return _doLibWeldedWireReinforcement;
        }

        /// <summary>
        /// Converts every cached payload into a domain object and returns them as a read-only list;
        /// PreRetrieve plays no part here.
        /// </summary>
        public override IReadOnlyList<DoLibWeldedWireReinforcement> RetrieveAll()
        {
            
            IReadOnlyList<AbwLibWeldedWireReinfPayloadCache> payloadCaches = GetRepositoryCache().ReadAll();

            List<DoLibWeldedWireReinforcement> list = new List<DoLibWeldedWireReinforcement>();

            foreach (var payloadCache in payloadCaches)
            {
                DoLibWeldedWireReinforcement _doLibWeldedWireReinforcement = CreateDomainFromPayloadCache(payloadCache);

                // A single conversion that returns null makes the whole call return null. The
                // objects already converted, and already passed through PostRetrieve, are
                // discarded.
                if (_doLibWeldedWireReinforcement == null)
                {

                    return null;
                }

                PostRetrieve(_doLibWeldedWireReinforcement);

                list.Add(_doLibWeldedWireReinforcement);
            }
            
            return list.AsReadOnly();
        }

        /// <summary>
        /// Writes the domain object's payload cache to storage. It returns false when PreSave
        /// vetoes the save, when the privilege check fails, or when the repository call fails. It
        /// returns true after a successful Create or Update followed by PostSave.
        /// </summary>
        public override bool Save(DoLibWeldedWireReinforcement doLibWeldedWireReinforcement)
        {
            
            bool bRetVal = false;

            DoLibWeldedWireReinforcement _doLibWeldedWireReinforcement = doLibWeldedWireReinforcement;

            AbwLibWeldedWireReinfRepositoryCache repoCache = GetRepositoryCache();

            // The cast requires the object's payload cache to be an
            // AbwLibWeldedWireReinfPayloadCache; that cache is the one that gets created or
            // updated.
            AbwLibWeldedWireReinfPayloadCache payloadCache = (AbwLibWeldedWireReinfPayloadCache)((IDoDataControlObject)_doLibWeldedWireReinforcement).GetPayloadCache();

            AbwLibWeldedWireReinfPayloadRecord payloadRecord = payloadCache.LibWeldedWireReinfPayloadRecord;

            // Must be done before the payload status is changed
            bool bIsNew = false;
            PayloadStatus payloadStatus = ((IPayloadRecord)payloadRecord).Status;
            // New and NewUpdated are both treated as never stored. A record that was edited after
            // being created but before its first save therefore still goes through Create.
            if (payloadStatus == PayloadStatus.New || payloadStatus == PayloadStatus.NewUpdated)
            {
                bIsNew = true;
            }

            if (!PreSave(doLibWeldedWireReinforcement, bIsNew))
            {
                
                return false;
            }

            if (bIsNew)
            {
                // New records need the create privilege and existing records need the write
                // privilege, both checked for privilege 8. A denial is recorded with SysError and
                // returns before the repository is touched.
                if (!SysSecurity.CanCreate(8))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibWeldedWireReinforcement");
                    return false;
                }
                bRetVal = repoCache.Create(payloadCache);
            }
            else
            {
                if (!SysSecurity.CanWrite(8))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibWeldedWireReinforcement");
                    return false;
                }
                bRetVal = repoCache.Update(payloadCache);
            }

            // PostSave is reached only after storage reports success, and it gets the same bIsNew
            // value that PreSave received.
            if (bRetVal)
            {
                PostSave(doLibWeldedWireReinforcement, bIsNew);
            }

            
            return bRetVal;
        }

        /// <summary>
        /// Checks the delete privilege first, so PreDelete never runs for a user who cannot delete.
        /// PostDelete runs only when the repository Delete succeeds.
        /// </summary>
        public override bool Delete(int iWeldedWireId)
        {
            
            if (!SysSecurity.CanDelete(8))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibWeldedWireReinforcement");
                return false;
            }

            if (!PreDelete(iWeldedWireId))
            {
                
                return false;
            }

            var bRetVal = GetRepositoryCache().Delete(iWeldedWireId);

            if (bRetVal)
            {
                PostDelete(iWeldedWireId);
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

        /// <summary>
        /// Passes the name and the caller's id straight to the repository cache, which makes the
        /// decision.
        /// </summary>
        public override bool IsUniqueName(string sName, int iWeldedWireId)
        {
            
            return GetRepositoryCache().IsUniqueName(sName, iWeldedWireId);
        }

        public override string FindUniqueName(string sName, DoLibWeldedWireReinforcement doLibWeldedWireReinforcement)
        {
            // Reads the record id through the IDoLibWeldedWireReinforcementDataControl interface
            // and passes it to the repository cache along with the candidate name.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLibWeldedWireReinforcementDataControl)doLibWeldedWireReinforcement).WeldedWireId);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Creates the repository cache lazily under the lock and gives it the base class's
        /// OnRepositoryErrorAction as its error callback. Every call after the first returns that
        /// same instance.
        /// </summary>
        private AbwLibWeldedWireReinfRepositoryCache GetRepositoryCache()
        {
            // This method is thread-safe
            lock (m_RepoCacheLock)
            {
                
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwLibWeldedWireReinfRepositoryCache(OnRepositoryErrorAction);
                }

                
                return m_RepoCache;
            }
        }
        #endregion
    }
}
