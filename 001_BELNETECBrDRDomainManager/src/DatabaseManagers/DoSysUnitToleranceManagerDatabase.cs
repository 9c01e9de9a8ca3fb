/*
 * Unit-tolerance records are read and written through a repository cache that is created lazily on
 * first use, with payload caches turned into domain objects and back. Retrieval first asks the
 * base manager's cache through PreRetrieve, reads the repository only on a miss, and registers
 * each new domain object with PostRetrieve. Saving a tolerance item copies its three values onto
 * every stored row for that unit. Each row is then saved through the single-object Save, which
 * picks create or update from the payload status and wraps the write in PreSave and PostSave.
 */
using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Sys.Units;
using BELNETEC.BrDR.Domain.Sys;

using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sys; 

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    class DoSysUnitToleranceManagerDatabase : BaseManagers.DoSysUnitToleranceManager
    {
        private object m_RepoCacheLock = new object();
        private AbwUnitToleranceRepositoryCache m_RepoCache = null;

        /// <summary>
        /// Returns false for a null item; when no rows match the unit it returns true without
        /// writing anything.
        /// </summary>
        public override bool Save(SysUnitToleranceItem sysUnitToleranceItem)
        {
            if (sysUnitToleranceItem != null)
            {
                int iUnitToleranceId = sysUnitToleranceItem.UnitId;

                // The unit id is put into a filter string, so UnitId 7 gives "unit_id = 7".
                string strSQL = String.Format("unit_id = {0}", iUnitToleranceId);

                IReadOnlyList<AbwUnitTolerancePayloadCache> rows = this.GetRepositoryCache().ReadAllWhere(strSQL);

                foreach (AbwUnitTolerancePayloadCache row in rows)
                {
                    int id = row.UnitToleranceId;

                    // Going through Retrieve lets an object already held by the manager's cache be
                    // used before the repository is read again.
                    DoSysUnitTolerance doUnitTolerance = this.Retrieve(id);

                    doUnitTolerance.Tolerance.SetValue(sysUnitToleranceItem.Tolerance);
                    doUnitTolerance.MinTolerance.SetValue(sysUnitToleranceItem.MinTolerance);
                    doUnitTolerance.MaxTolerance.SetValue(sysUnitToleranceItem.MaxTolerance);

                    // Stops at the first row that fails to save; rows saved before it are not
                    // rolled back here.
                    if (!this.Save(doUnitTolerance))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        public override DoSysUnitTolerance Retrieve(int iUnitToleranceId)
        {
            DoSysUnitTolerance tolerance = this.PreRetrieve(iUnitToleranceId) as DoSysUnitTolerance;

            if (tolerance != null)
            {
                return tolerance;
            }

            AbwUnitTolerancePayloadCache cache = this.GetRepositoryCache().Read(iUnitToleranceId);

            if (cache == null)
            {
                return null;
            }

            DoSysUnitTolerance doUnitTolerance = this.CreateDomainFromPayloadCache(cache);

            if (doUnitTolerance == null)
            {
                return null;
            }

            this.PostRetrieve(doUnitTolerance);

            return doUnitTolerance;
        }

        public override IReadOnlyList<DoSysUnitTolerance> RetrieveAll()
        {
            IReadOnlyList<AbwUnitTolerancePayloadCache> cache = this.GetRepositoryCache().ReadAll();

            List<DoSysUnitTolerance> doUnitToleranceList = new List<DoSysUnitTolerance>();

            foreach (AbwUnitTolerancePayloadCache unitTolerancePayloadCache in cache)
            {
                DoSysUnitTolerance doUnitTolerance = this.CreateDomainFromPayloadCache(unitTolerancePayloadCache);

                // One payload that fails to convert discards the whole list and returns null, not
                // a partial list.
                if (doUnitTolerance == null)
                {
                    return null;
                }

                this.PostRetrieve(doUnitTolerance);

                doUnitToleranceList.Add(doUnitTolerance);
            }

            return doUnitToleranceList.AsReadOnly();
        }

        public override bool Save(DoSysUnitTolerance doSysUnitTolerance)
        {
            bool bResult = false;

            IDoDataControlObject doControlObject = (IDoDataControlObject)doSysUnitTolerance;

            AbwUnitToleranceRepositoryCache repositoryCache = this.GetRepositoryCache();

            AbwUnitTolerancePayloadCache payloadCache = (AbwUnitTolerancePayloadCache)doControlObject.GetPayloadCache();

            AbwUnitTolerancePayloadRecord payloadRecord = payloadCache.UnitTolerancePayloadRecord;

            bool bCreate = false;

            // Only the two create states insert a new record; any other status, including
            // Duplicated, is sent as an update.
            if (payloadRecord.Status == PayloadStatus.ChangedCreate || payloadRecord.Status == PayloadStatus.NotChangedCreate)
            {
                bCreate = true;
            }

            if (!this.PreSave(doSysUnitTolerance, bCreate))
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

            // PostSave runs only after the repository write reports success.
            if (bResult)
            {
                this.PostSave(doSysUnitTolerance, bCreate);
            }

            return bResult;
        }

        /// <summary>
        /// The lock makes sure the repository cache is built only once, even when several threads
        /// ask for it; it is built with the base manager's error action.
        /// </summary>
        private AbwUnitToleranceRepositoryCache GetRepositoryCache()
        {
            lock (this.m_RepoCacheLock)
            {
                if (this.m_RepoCache == null)
                {
                    this.m_RepoCache = new AbwUnitToleranceRepositoryCache(this.OnRepositoryErrorAction);
                }
                return this.m_RepoCache;
            }
        }
    }
}
