/*
 * Defines how existing culvert segment hierarchy view records are read, and holds the one shared
 * step that turns a loaded payload cache into a domain view object. Subclasses implement both
 * RetrieveAll overloads and can call CreateDomainFromPayloadCache. That step casts the cache,
 * builds the view from its current record, attaches a new external reference service and wires
 * internal relationships through a new domain payload map. A failed build is logged and returns
 * null rather than a partly built view.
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

    public abstract class DoExistingCulvertSegmentHierarchyViewManager : DoManagerBase
    {
        #region Methods

        /// <summary>
        /// The four ids narrow the result; the subclass decides how they combine and what an
        /// unmatched id yields.
        /// </summary>
        public abstract IEnumerable<DoExistingCulvertSegmentHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId, int iCluvertDefId, int iCulvertdefSegmentId);

        public abstract IReadOnlyList<DoExistingCulvertSegmentHierarchyView> RetrieveAll();


        protected DoExistingCulvertSegmentHierarchyView
            CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast throws InvalidCastException for any other cache type; a null cache passes
            // the cast and then fails on the property access in the next line.
            var abwPayloadCache = (AbwVExistCulvSegHierarchyPayloadCache) payloadCache;
            var abwPayloadRecord = abwPayloadCache.VExistCulvSegHierarchyPayloadRecord;
            var doExistingCulvertSegmentHierarchyView = new DoExistingCulvertSegmentHierarchyView();
            IDoDataControlObject doDataControlObject = doExistingCulvertSegmentHierarchyView;
            if (!doDataControlObject.Create(payloadCache, abwPayloadRecord.Current))
            {
                SysError.Add(

                    "Failed to create DoExistingCulvertSegmentHierarchyView in DoExistingCulvertSegmentHierarchyViewManager!",
                    "CreateDomainFromPayloadCache", sourceFilePath, GetLineNumber());
                return null;
            }
            var doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);
            var doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);
            return doExistingCulvertSegmentHierarchyView;
        }

        #endregion
    }
}
