/*
 * Declares loading and saving of unit tolerance records and rebuilds one tolerance domain object
 * from a payload cache. Save is overloaded: one form takes a SysUnitToleranceItem from the units
 * layer and the other takes the domain object itself, so callers can save from either
 * representation. The shared conversion casts the cache, creates the object from its current
 * record, then attaches an external reference service and wires relationships; if the create fails
 * it logs and returns null.
 */
#region

using System.Collections.Generic;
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
using BELNETEC.BrDR.Sys.Units;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoSysUnitToleranceManager : DoManagerBase
    {
        #region Methods

        public abstract bool Save(SysUnitToleranceItem sysUnitToleranceItem);

        /// <summary>
        /// Looks up one tolerance by id; the subclass decides the result for an unknown id.
        /// </summary>
        public abstract DoSysUnitTolerance Retrieve(int iUnitToleranceId);

        public abstract IReadOnlyList<DoSysUnitTolerance> RetrieveAll();

        public abstract bool Save(DoSysUnitTolerance doSysUnitTolerance);

        protected DoSysUnitTolerance CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Any cache type other than AbwUnitTolerancePayloadCache makes this cast throw.
            var abwPayloadCache = (AbwUnitTolerancePayloadCache) payloadCache;
            var abwPayloadRecord = abwPayloadCache.UnitTolerancePayloadRecord;
            var doSysUnitTolerance = new DoSysUnitTolerance();
            IDoDataControlObject doDataControlObject = doSysUnitTolerance;
            if (!doDataControlObject.Create(payloadCache, abwPayloadRecord.Current))
            {
                SysError.Add(

                    "Failed to create DoSysUnitTolerance in DoSysUnitToleranceManager!",
                    "CreateDomainFromPayloadCache", sourceFilePath, GetLineNumber());
                return null;
            }
            var doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);
            return doSysUnitTolerance;
        }

        #endregion
    }
}
