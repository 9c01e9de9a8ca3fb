/*
 * Reads and updates the database information record and rebuilds its domain object from a payload
 * cache. Retrieve is a convenience over RetrieveAll that keeps only the first entry. Save is
 * protected, so only subclasses can write through it, and UpdateDatabaseGuid is the public write
 * path. CreateDomainFromPayloadCache follows the same create, service and relationship sequence as
 * the other managers, and logs and returns null if create fails.
 */
#region

using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Load;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoSysDatabaseInfoManager : DoManagerBase
    {
        #region Methods

        public abstract bool UpdateDatabaseGuid();

        public DoSysDatabaseInfo Retrieve()
        {
            // An empty list yields null and entries past the first are ignored; a null list from
            // RetrieveAll makes FirstOrDefault throw ArgumentNullException.
            return RetrieveAll().FirstOrDefault();
        }

        public abstract IReadOnlyList<DoSysDatabaseInfo> RetrieveAll();

        protected abstract bool Save(DoSysDatabaseInfo doSysDatabaseInfo);

        protected DoSysDatabaseInfo CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast throws for any cache type other than AbwSysDatabasePayloadCache.
            var abwPayloadCache = (AbwSysDatabasePayloadCache) payloadCache;
            var abwPayloadRecord = abwPayloadCache.SysDatabasePayloadRecord;
            var doSysDatabaseInfo = new DoSysDatabaseInfo();
            IDoDataControlObject doDataControlObject = doSysDatabaseInfo;
            if (!doDataControlObject.Create(payloadCache, abwPayloadRecord.Current))
            {
                SysError.Add(

                    "Failed to create DoSysDatabaseInfo in DoSysDatabaseInfoManager!",
                    "CreateDomainFromPayloadCache", sourceFilePath, GetLineNumber());
                return null;
            }
            var doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);
            return doSysDatabaseInfo;
        }

        #endregion
    }
}
