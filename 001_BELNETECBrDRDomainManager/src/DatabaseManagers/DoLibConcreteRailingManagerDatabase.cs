/*
 * Maps concrete railing library records between domain objects and a repository cache, adding
 * permission checks and base-class hooks around each operation. Reads first ask PreRetrieve for an
 * object already on hand, then read the payload cache, convert it and run PostRetrieve. Save
 * decides between create and update from the payload record's status, checks the matching
 * privilege, and calls PostSave only when the repository reports success. Delete checks the delete
 * privilege before PreDelete and calls PostDelete only on success. Name uniqueness checks are
 * passed straight to the lazily created repository cache.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Every override goes through GetRepositoryCache, so all calls on one manager share one
    /// repository cache.
    /// </summary>
    internal class DoLibConcreteRailingManagerDatabase : DoLibConcreteRailingManager
    {
        #region Overrides

        public override bool IsUniqueNameByType(string sName, int iBarrierTypeId)
        {
            // Passes 0 for the railing id; the three-argument overload lets a caller pass an
            // existing railing's id instead.
            return GetRepositoryCache().IsUniqueNameByType(sName, iBarrierTypeId, 0);
        }

        public override bool IsUniqueNameByType(string sName, int iBarrierTypeId, int iConcRailingId)
        {
            return GetRepositoryCache().IsUniqueNameByType(sName, iBarrierTypeId, iConcRailingId);
        }

        public override string FindUniqueNameByType(string sName, int iBarrierTypeId, DoLibConcreteRailing doLibConcreteRailing)
        {
            // The railing's id is read through the data-control interface, and the repository
            // cache builds the unique name.
            return GetRepositoryCache().FindUniqueNameByType(sName, iBarrierTypeId, ((IDoLibConcreteRailingDataControl)doLibConcreteRailing).ConcRailingId);
        }

        public override DoLibConcreteRailing Retrieve(int iConcRailingId)
        {
            // A non-null result from PreRetrieve is returned as it is, without reading the
            // repository.
            var preRetrieved = (DoLibConcreteRailing)PreRetrieve(iConcRailingId);
            if (preRetrieved != null)
                return preRetrieved;

            AbwLibConcRailingPayloadCache abwLibConcRailingCache = GetRepositoryCache().Read(iConcRailingId);
            // A missing record gives null, as does a failed conversion below.
            if (abwLibConcRailingCache == null)
                return null;

            DoLibConcreteRailing doLibConcreteRailing = CreateDomainFromPayloadCache(abwLibConcRailingCache);
            if (doLibConcreteRailing == null)
                return null;

            // PostRetrieve runs only on a newly built object, not on one returned early by
            // PreRetrieve.
            PostRetrieve(doLibConcreteRailing);
            return doLibConcreteRailing;
        }
        public override DoLibConcreteRailing RetrieveByName(string sName)
        {
            // Check for retrieved from file or cache
            var preRetrieved = (DoLibConcreteRailing)PreRetrieve(sName);
            if (preRetrieved != null)
                return preRetrieved;

            var abwLibConcRailingCacheR = GetRepositoryCache();
            // The name goes through RemoveIllegalChars before it is placed inside the quoted LIKE
            // condition.
            sName = RemoveIllegalChars(sName);
            string strCondition	= "name LIKE '" + sName + "' ";
            IReadOnlyList<AbwLibConcRailingPayloadCache> abwLibConcCaches = abwLibConcRailingCacheR.ReadAllWhere(strCondition);
            // No matching row gives null.
            if (abwLibConcCaches.Count <= 0)
                return null;

            // If more than one row matches, only the first one returned is used.
            var abwLibConcreteRailingCache = abwLibConcCaches[0];

            DoLibConcreteRailing doLibConcreteRailing = CreateDomainFromPayloadCache(abwLibConcreteRailingCache);
            if (doLibConcreteRailing == null)
                return null;
            PostRetrieve(doLibConcreteRailing);
            return doLibConcreteRailing;
        }

        public override IReadOnlyList<DoLibConcreteRailing> RetrieveAll()
        {
            IReadOnlyList<AbwLibConcRailingPayloadCache> abwLibConcRailingCaches = GetRepositoryCache().ReadAll();

            var doLibConcreteRailings = new List<DoLibConcreteRailing>();

            foreach (var abwLibConcRailingPayloadCache in abwLibConcRailingCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoLibConcreteRailing doLibConcreteRailing = CreateDomainFromPayloadCache(abwLibConcRailingPayloadCache);
                // One failed conversion makes the whole call return null instead of a partial
                // list.
                if (doLibConcreteRailing == null)
                    return null;
                
                PostRetrieve(doLibConcreteRailing);
                doLibConcreteRailings.Add(doLibConcreteRailing);
            }
            
            return doLibConcreteRailings.AsReadOnly();
        }

        public override bool Save(DoLibConcreteRailing doLibConcreteRailing)
        {
            bool bRetVal = false;

            // The domain object is used through its data-control interface to reach the payload
            // cache that holds its record.
            IDoLibConcreteRailingDataControl doLibConcreteRailingDataControl = doLibConcreteRailing;
            AbwLibConcRailingRepositoryCache abwLibConcRailingCacheRepository = GetRepositoryCache();
            AbwLibConcRailingPayloadCache abwLibConcRailingPayloadCache = (AbwLibConcRailingPayloadCache)doLibConcreteRailingDataControl.GetPayloadCache();

            // Check status
            AbwLibConcRailingPayloadRecord abwLibConcRailingPayloadRecord = abwLibConcRailingPayloadCache.LibConcRailingPayloadRecord;
            bool bNewPayloadRecord = false;
            PayloadStatus payloadStatus = abwLibConcRailingPayloadRecord.Status;
            // Both New and AddToList count as new, so they take the create path; any other status
            // is saved as an update.
            if ((payloadStatus == PayloadStatus.New) ||
                (payloadStatus == PayloadStatus.AddToList))
            {
                bNewPayloadRecord = true;
            }

            // PreSave can veto the save; it runs before the privilege check, so a veto returns
            // false without adding a privilege error.
            if (!PreSave(doLibConcreteRailing, bNewPayloadRecord))
                return false;

            if (bNewPayloadRecord)
            {
                // A new record needs create privilege; without it an error is added to SysError
                // and nothing is written.
                if (!SysSecurity.CanCreate(PrivilegeType.LibConcreteRailing))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.LibConcreteRailing) +
                                                     " create privilege for DoLibConcreteRailing");
                    return false;
                }
                bRetVal = abwLibConcRailingCacheRepository.Create(abwLibConcRailingPayloadCache);
            }
            else
            {
                // An existing record needs write privilege instead of create privilege.
                if (!SysSecurity.CanWrite(PrivilegeType.LibConcreteRailing))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.LibConcreteRailing) +
                                                     " write privilege for DoLibConcreteRailing");
                    return false;
                }
                bRetVal = abwLibConcRailingCacheRepository.Update(abwLibConcRailingPayloadCache);
            }
            // PostSave runs only when the repository call succeeds and receives the same
            // new-or-existing flag.
            if (bRetVal)
                PostSave(doLibConcreteRailing, bNewPayloadRecord);

            return bRetVal;
        }

        public override bool Delete(int iConcRailingId)
        {
            // The privilege check comes before PreDelete, so without delete privilege no hook
            // runs.
            if (!SysSecurity.CanDelete(PrivilegeType.LibConcreteRailing))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.LibConcreteRailing) +
                                                 " delete privilege for DoLibConcreteRailing");
                return false;
            }

            if (!PreDelete(iConcRailingId))
                return false;

            bool bRetVal = GetRepositoryCache().Delete(iConcRailingId);
            // PostDelete runs only after a successful repository delete.
            if (bRetVal)
                PostDelete(iConcRailingId);

            return bRetVal;
        }

        public override bool IsUniqueName(string sName)
        {
            // Same pattern as IsUniqueNameByType, passing 0 for the railing id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iConcRailingId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iConcRailingId);
        }

        public override string FindUniqueName(string sName, DoLibConcreteRailing doLibConcreteRailing)
        {
            // The railing's id is read through the data-control interface, as in
            // FindUniqueNameByType.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLibConcreteRailingDataControl)doLibConcreteRailing).ConcRailingId);
        }
        #endregion

        private AbwLibConcRailingRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls get one repository cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwLibConcRailingRepositoryCache(OnRepositoryErrorAction);
                }

                return m_RepoCache;
            }
        }
        /// <summary>
        /// Created on first use; read only through GetRepositoryCache.
        /// </summary>
        private AbwLibConcRailingRepositoryCache m_RepoCache;
        private Object m_RepoCacheLock = new Object();
    }
}
