/*
 * Declares the abstract manager for the existing deck hierarchy view. It is read-only and offers
 * retrieval overloads only. Subclasses implement queries filtered by bridge ids, optionally also
 * by structure definition ids. The helper binds a filled view cache to a new
 * DoExistingDeckHierarchyView, gives it a reference service and builds its internal relationships.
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
    /// <summary>
    /// There is no Create, Save or Delete, so objects of this view are only obtained from stored
    /// data.
    /// </summary>
    public abstract class DoExistingDeckHierarchyViewManager : DoManagerBase 
    {
        #region Public Methods (3)

        public abstract IReadOnlyList<DoExistingDeckHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable);
        /// <summary>
        /// Adding structure definition ids narrows the bridge-id query further.
        /// </summary>
        public abstract IReadOnlyList<DoExistingDeckHierarchyView> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable);

        public abstract IReadOnlyList<DoExistingDeckHierarchyView> RetrieveAll();
        #endregion Public Methods

        #region Protected Methods (1)

        /// <summary>
        /// Create a DomainFromPayloadCache domain object from a payload cache
        /// </summary>
        /// <param name="payloadCache"></param>
        /// <returns></returns>
        protected DoExistingDeckHierarchyView CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Throws InvalidCastException for any cache other than the existing deck hierarchy
            // view cache.
            AbwVExistDeckHierarchyPayloadCache cache = (AbwVExistDeckHierarchyPayloadCache)payloadCache;
            AbwVExistDeckHierarchyPayloadRecord record = cache.VExistDeckHierarchyPayloadRecord;
            DoExistingDeckHierarchyView item = new DoExistingDeckHierarchyView();
            IDoDataControlObject dcItem = item;

            // Create binds the item to the cache's current record. On failure the error is logged
            // and null is returned.
            if (!dcItem.Create(payloadCache, record.Current))
            {
                SysError.Add("Failed to create DoExistingDeckHierarchyView in DoExistingDeckHierarchyViewManager!", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoExistingDeckHierarchyViewManager.gen.cs", 65);
                return null;
            }

            // Each view object gets its own new reference service.
            DoExternalReferenceService referenceService = new DoExternalReferenceService();
            dcItem.SetExternalReferenceService(referenceService);

            // The map is populated before CreateInternalRelationships uses it, so these calls stay
            // in this order.
            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            return item;
        }
        #endregion Protected Methods
    }
}
