/*
 * Declares the read side for member alternative hierarchy view records and builds one domain view
 * from a loaded payload cache. Subclasses supply four RetrieveAll overloads, ranging from every
 * record down to a single member alternative, plus a count per bridge.
 * CreateDomainFromPayloadCache is the shared conversion and runs in a fixed order: create,
 * external reference service, map population, then relationship wiring. A failure in the create
 * step is logged and yields null.
 */
#region

using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoMemberAltHierarchyViewManager : DoManagerBase
    {
        #region Methods

        public abstract IEnumerable<DoMemberAltHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId, int iSuperStructMbrId, int iSuperStructSpngMbrAltId);

        public abstract IEnumerable<DoMemberAltHierarchyView> RetrieveAll(int iBridgeId);

        public abstract IEnumerable<DoMemberAltHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId);

        /// <summary>
        /// Gives a count for one bridge as an int rather than a sequence of views.
        /// </summary>
        public abstract int GetCount(int iBridgeId);

        public abstract IReadOnlyList<DoMemberAltHierarchyView> RetrieveAll();


        protected DoMemberAltHierarchyView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            var abwPayloadCache = (AbwVMbrAltHierarchyPayloadCache) payloadCache;
            var abwPayloadRecord = abwPayloadCache.VMbrAltHierarchyPayloadRecord;
            var doMemberAltHierarchyView = new DoMemberAltHierarchyView();
            IDoDataControlObject doDataControlObject = doMemberAltHierarchyView;
            if (!doDataControlObject.Create(payloadCache, abwPayloadRecord.Current))
            {
                SysError.Add(

                    "Failed to create DoMemberAltHierarchyView in DoMemberAltHierarchyViewManager!",
                    "CreateDomainFromPayloadCache", sourceFilePath, GetLineNumber());
                return null;
            }
            var doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            // The new map is filled here and only then handed to CreateInternalRelationships, so
            // these two calls must keep their order.
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);
            return doMemberAltHierarchyView;
        }

        #endregion
    }
}
