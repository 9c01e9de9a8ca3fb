/*
 * Maps rating tool permit scenarios between domain objects and a repository cache, with privilege
 * checks and base-class hooks around each change. Retrieve asks PreRetrieve first, then reads and
 * converts the payload cache and runs PostRetrieve. Save picks create or update from the record's
 * status and calls PostSave only on success. Delete and DeleteAll both need delete privilege, but
 * only Delete runs the PreDelete and PostDelete hooks. The repository cache is created on first
 * use and shared by all calls on the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    internal class DoRatingToolPermitScenarioManagerDatabase : DoRatingToolPermitScenarioManager
    {
        #region Overrides

        /// <summary>
        /// Needs delete privilege; without it an error is added to SysError and nothing is removed.
        /// </summary>
        public override bool DeleteAll()
        {
            if (!SysSecurity.CanDelete(PrivilegeType.RatingToolPermitScenario))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.RatingToolPermitScenario) +
                                                 " delete privilege for DoRatingToolPermitScenario");
                return false;
            }

            // The condition "1 = 1" matches every row, so every scenario is removed in one
            // repository call, without the PreDelete and PostDelete hooks that Delete runs.
            return GetRepositoryCache().DeleteAllWhere("1 = 1");
        }

        public override DoRatingToolPermitScenario Retrieve(int iScenarioId)
        {
            // A non-null result from PreRetrieve is returned as it is, without reading the
            // repository.
            var preRetrieved = (DoRatingToolPermitScenario)PreRetrieve(iScenarioId);
            if (preRetrieved != null)
                return preRetrieved;

            AbwRatingToolPermScenarioPayloadCache abwRatingToolPermScenarioCache = GetRepositoryCache().Read(iScenarioId);
            // A missing record gives null, as does a failed conversion below.
            if (abwRatingToolPermScenarioCache == null)
                return null;

            DoRatingToolPermitScenario doRatingToolPermitScenario = CreateDomainFromPayloadCache(abwRatingToolPermScenarioCache);
            if (doRatingToolPermitScenario == null)
                return null;

            PostRetrieve(doRatingToolPermitScenario);
            return doRatingToolPermitScenario;
        }

        public override IReadOnlyList<DoRatingToolPermitScenario> RetrieveAll()
        {
            IReadOnlyList<AbwRatingToolPermScenarioPayloadCache> abwRatingToolPermScenarioCaches = GetRepositoryCache().ReadAll();

            var doRatingToolPermitScenarios = new List<DoRatingToolPermitScenario>();

            foreach (var abwRatingToolPermScenarioPayloadCache in abwRatingToolPermScenarioCaches)
            {
                // See if we can create Domain Object from Payload Cache
                DoRatingToolPermitScenario doRatingToolPermitScenario = CreateDomainFromPayloadCache(abwRatingToolPermScenarioPayloadCache);
                // One failed conversion makes the whole call return null instead of a partial
                // list.
                if (doRatingToolPermitScenario == null)
                    return null;
                
                PostRetrieve(doRatingToolPermitScenario);
                doRatingToolPermitScenarios.Add(doRatingToolPermitScenario);
            }
            
            // Wraps the list read-only; no rows give an empty list, not null.
            return doRatingToolPermitScenarios.AsReadOnly();
        }

        public override bool Save(DoRatingToolPermitScenario doRatingToolPermitScenario)
        {
            bool bRetVal = false;

            // The domain object is used through its data-control interface to reach its payload
            // cache and record.
            IDoRatingToolPermitScenarioDataControl doRatingToolPermitScenarioDataControl = doRatingToolPermitScenario;
            AbwRatingToolPermScenarioRepositoryCache abwRatingToolPermScenarioCacheRepository = GetRepositoryCache();
            AbwRatingToolPermScenarioPayloadCache abwRatingToolPermScenarioPayloadCache = (AbwRatingToolPermScenarioPayloadCache)doRatingToolPermitScenarioDataControl.GetPayloadCache();

            // Check status
            AbwRatingToolPermScenarioPayloadRecord abwRatingToolPermScenarioPayloadRecord = abwRatingToolPermScenarioPayloadCache.RatingToolPermScenarioPayloadRecord;
            bool bNewPayloadRecord = false;
            PayloadStatus payloadStatus = abwRatingToolPermScenarioPayloadRecord.Status;
            // New and AddToList both take the create path; every other status is saved as an
            // update.
            if ((payloadStatus == PayloadStatus.New) ||
                (payloadStatus == PayloadStatus.AddToList))
            {
                bNewPayloadRecord = true;
            }

            // PreSave can veto the save before any privilege is checked.
            if (!PreSave(doRatingToolPermitScenario, bNewPayloadRecord))
                return false;

            if (bNewPayloadRecord)
            {
                // Creating needs create privilege; without it an error is added to SysError and
                // nothing is written.
                if (!SysSecurity.CanCreate(PrivilegeType.RatingToolPermitScenario))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.RatingToolPermitScenario) +
                                                     " create privilege for DoRatingToolPermitScenario");
                    return false;
                }
                bRetVal = abwRatingToolPermScenarioCacheRepository.Create(abwRatingToolPermScenarioPayloadCache);
            }
            else
            {
                // Updating needs write privilege instead.
                if (!SysSecurity.CanWrite(PrivilegeType.RatingToolPermitScenario))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.RatingToolPermitScenario) +
                                                     " write privilege for DoRatingToolPermitScenario");
                    return false;
                }
                bRetVal = abwRatingToolPermScenarioCacheRepository.Update(abwRatingToolPermScenarioPayloadCache);
            }
            // PostSave runs only when the repository reports success and gets the same
            // new-or-existing flag.
            if (bRetVal)
                PostSave(doRatingToolPermitScenario, bNewPayloadRecord);

            return bRetVal;
        }

        public override bool Delete(int iScenarioId)
        {
            // The privilege check comes first, so without delete privilege PreDelete is never
            // called.
            if (!SysSecurity.CanDelete(PrivilegeType.RatingToolPermitScenario))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeType.RatingToolPermitScenario) +
                                                 " delete privilege for DoRatingToolPermitScenario");
                return false;
            }

            if (!PreDelete(iScenarioId))
                return false;

            // PostDelete runs only after a successful repository delete.
            bool bRetVal = GetRepositoryCache().Delete(iScenarioId);
            if (bRetVal)
                PostDelete(iScenarioId);

            return bRetVal;
        }

        #endregion

        private AbwRatingToolPermScenarioRepositoryCache GetRepositoryCache()
        {
            // The lock makes concurrent first calls get one repository cache instance.
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                {
                    m_RepoCache = new AbwRatingToolPermScenarioRepositoryCache(OnRepositoryErrorAction);
                }

                return m_RepoCache;
            }
        }
        /// <summary>
        /// Created on first use; read only through GetRepositoryCache.
        /// </summary>
        private AbwRatingToolPermScenarioRepositoryCache m_RepoCache;
        private Object m_RepoCacheLock = new Object();
    }
}
