/*
 * Declares the abstract manager for the current deck hierarchy view, which is read-only: it offers
 * only retrieval, with no Create, Save or Delete. Subclasses implement the queries. The shared
 * helper turns a filled view payload cache into a DoCurrentDeckHierarchyView by binding it to the
 * record's current value, attaching a reference service and building internal relationships.
 */
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys;
using PayloadCache = BELNETEC.BrDR.Payload.Cache;
using BrDR = BELNETEC.BrDR;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoCurrentDeckHierarchyViewManager : DoManagerBase 
    {
        #region Public Methods (22)

        /// <summary>
        /// Filters by bridge, structure definition and deck panel ids. It returns IEnumerable
        /// rather than IReadOnlyList, unlike the parameterless overload.
        /// </summary>
        public abstract IEnumerable<DoCurrentDeckHierarchyView> RetrieveAll(int iBridgeId, int iStructDefId, int iDeckPanelId);
        public abstract IReadOnlyList<DoCurrentDeckHierarchyView> RetrieveAll();
        #endregion Public Methods

        #region Protected Methods (1)

        /// <summary>
        /// Create a DomainFromPayloadCache domain object from a payload cache
        /// </summary>
        /// <param name="payloadCache"></param>
        /// <returns></returns>
        protected DoCurrentDeckHierarchyView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // A cache of any other type throws InvalidCastException.
            AbwVCurDeckHierarchyPayloadCache cache = (AbwVCurDeckHierarchyPayloadCache)payloadCache;
            AbwVCurDeckHierarchyPayloadRecord record = cache.VCurDeckHierarchyPayloadRecord;
            DoCurrentDeckHierarchyView item = new DoCurrentDeckHierarchyView();
            IDoDataControlObject dcItem = item;

            // A failed bind is logged and yields null, so callers must check for null.
            if (!dcItem.Create(payloadCache, record.Current))
            {
                SysError.Add("Failed to create DoCurrentDeckHierarchyView in DoCurrentDeckHierarchyViewManager!", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCurrentDeckHierarchyViewManager.gen.cs", 65);
                return null;
            }

            DoExternalReferenceService referenceService = new DoExternalReferenceService();
            dcItem.SetExternalReferenceService(referenceService);

            // Building the map before creating relationships gives CreateInternalRelationships a
            // populated map.
            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            return item;
        }
        #endregion Protected Methods
    }
}
