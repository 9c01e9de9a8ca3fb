/*
 * Declares the abstract manager for checked-out bridge domain objects. Subclasses supply
 * retrieval, saving and deletion, and this base builds the objects. Create makes a new object: it
 * runs the PreCreate hook, builds an empty payload cache, binds a new DoCheckedOutBridge to that
 * cache's current record, and wires its reference service and internal relationships. It then runs
 * the early post-create step, applies defaults, runs the late step and finally the PostCreate
 * hook. CreateDomainFromPayloadCache wraps an already filled cache and stops once relationships
 * are built. Both methods report failure by returning null rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys;
using PayloadCache = BELNETEC.BrDR.Payload.Cache;
using BrDR = BELNETEC.BrDR;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Subclasses must answer lookups and deletes both by bridge id and by check-out id. Because
    /// both take a single int, the bridge-id variants carry distinct names instead of being
    /// overloads.
    /// </summary>
    public abstract class DoCheckedOutBridgeManager : DoManagerBase 
    {
        #region Public Methods (52)

        public abstract DoCheckedOutBridge RetrieveByBridgeId(int bridgeId);

        public abstract bool DeleteByBridgeId(int bridgeId);

        public abstract DoCheckedOutBridge Retrieve(int iBridgeCheckOutId);

        public abstract IReadOnlyList<DoCheckedOutBridge> RetrieveAll();

        public abstract bool Save(DoCheckedOutBridge doCheckedOutBridge);

        public abstract bool Delete(int iBridgeCheckOutId);

        /// <summary>
        /// create a new domain object of type DoCheckedOutBridge 
        /// </summary>
        public DoCheckedOutBridge Create()
        {
            // A false from the base-class PreCreate hook returns null, and no SysError entry is
            // added here for it.
            if (!PreCreate())
                return null;

            AbwCheckedOutBridgePayloadCache payloadCache = new AbwCheckedOutBridgePayloadCache();
            if (!PostCreatePayloadCache(payloadCache))
                return null;

            DoCheckedOutBridge item = new DoCheckedOutBridge();
            IDoDataControlObject dcItem = item;

            // CreateNew binds the new item to the fresh cache and to the record that cache exposes
            // as Current.
            if (!dcItem.CreateNew(payloadCache, payloadCache.CheckedOutBridgePayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoCheckedOutBridge class in DoCheckedOutBridgeManager!", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutBridgeManager.gen.cs", 70);
                return null;
            }

            // Each created object receives its own new reference service instance.
            DoExternalReferenceService referenceService =
                new DoExternalReferenceService();

            dcItem.SetExternalReferenceService(referenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            // The map is filled from the item first, so the relationship step that follows
            // receives a populated map.
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            if (!dcItem.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoCheckedOutBridge class in DoCheckedOutBridgeManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutBridgeManager.gen.cs", 88);
                return null;
            }

            // Defaults come after the early step and before the late one, so PostCreateNewLate
            // sees the defaulted values.
            item.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (!dcItem.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoCheckedOutBridge class in DoCheckedOutBridgeManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutBridgeManager.gen.cs", 98);
                return null;
            }

            // The manager-level PostCreate hook sees the fully initialised item, and a false
            // discards it.
            if (!PostCreate(item))
                return null;

            return item;
        }
        #endregion Public Methods

        #region Protected Methods (2)

        /// <summary>
        /// Creates a new domain object of type DoCheckedOutBridge from the specified 
        /// payload cache object
        /// </summary>
        /// <param name="payloadCache"></param>
        /// <returns></returns>
        protected DoCheckedOutBridge CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // The cast throws InvalidCastException for any cache that is not the checked-out
            // bridge cache.
            AbwCheckedOutBridgePayloadCache cache =
                (AbwCheckedOutBridgePayloadCache)payloadCache;

            AbwCheckedOutBridgePayloadRecord record =
                cache.CheckedOutBridgePayloadRecord;

            DoCheckedOutBridge item = new DoCheckedOutBridge();
            IDoDataControlObject dcItem = item;

            // This path calls Create rather than CreateNew and skips the hooks, SetDefaults and
            // both post-create-new steps, so SetDefaults never touches loaded values.
            if (!dcItem.Create(payloadCache, record.Current))
            {
                SysError.Add("Failed to create DoCheckedOutBridge in DoCheckedOutBridgeManager!", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutBridgeManager.gen.cs", 149);
                return null;
            }

            DoExternalReferenceService referenceService =
                new DoExternalReferenceService();
            dcItem.SetExternalReferenceService(referenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            return item;
        }
        #endregion Protected Methods
    }
}
