/*
 * Declares the abstract manager for checked-out structure definition objects. Subclasses implement
 * retrieval, saving and deletion, while this base builds the objects. Create runs the manager
 * hooks around the creation of a new DoCheckedOutStructDef on an empty payload cache. That
 * sequence binds the item to the cache's current record, wires its reference service and
 * relationships, then runs the early step, defaults and the late step.
 * CreateDomainFromPayloadCache wraps an existing cache without hooks or defaults. Either method
 * returns null when a step fails.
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
    /// A checked-out structure definition is addressed either by the pair of bridge id and struct
    /// def id or by its own check-out id. The one-argument and two-argument Retrieve and Delete
    /// overloads select between these two keys.
    /// </summary>
    public abstract class DoCheckedOutStructDefManager : DoManagerBase 
    {
        #region Public Methods (53)

        public abstract DoCheckedOutStructDef Retrieve(int iBridgeId, int iStructDefId);

        /// <summary>
        /// This returns a list because one bridge id can match several checked-out structure
        /// definitions.
        /// </summary>
        public abstract IReadOnlyList<DoCheckedOutStructDef> RetrieveByBridgeId(int iBridgeId);
        public abstract bool Delete(int iBridgeId, int iStructDefId);


        public abstract DoCheckedOutStructDef Retrieve(int iStructDefCheckOutId);

        public abstract IReadOnlyList<DoCheckedOutStructDef> RetrieveAll();

        public abstract bool Save(DoCheckedOutStructDef doCheckedOutStructDef);

        public abstract bool Delete(int iStructDefCheckOutId);

        /// <summary>
        /// create a new domain object of type DoCheckedOutStructDef 
        /// </summary>
        public DoCheckedOutStructDef Create()
        {
            // A false PreCreate hook stops creation before any cache is built.
            if (!PreCreate())
                return null;

            AbwCheckedOutStructDefPayloadCache payloadCache = new AbwCheckedOutStructDefPayloadCache();
            // The base class may reject the new cache; that returns null without a SysError entry
            // from this method.
            if (!PostCreatePayloadCache(payloadCache))
                return null;

            DoCheckedOutStructDef item = new DoCheckedOutStructDef();
            IDoDataControlObject dcItem = item;

            // New objects go through CreateNew on the empty cache's Current record; loaded objects
            // go through Create instead.
            if (!dcItem.CreateNew(payloadCache, payloadCache.CheckedOutStructDefPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoCheckedOutStructDef class in DoCheckedOutStructDefManager!", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutStructDefManager.gen.cs", 70);
                return null;
            }

            DoExternalReferenceService referenceService =
                new DoExternalReferenceService();

            dcItem.SetExternalReferenceService(referenceService);

            // PopulateDomainPayloadMap fills the map before CreateInternalRelationships reads it,
            // so these two calls stay in this order.
            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            if (!dcItem.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoCheckedOutStructDef class in DoCheckedOutStructDefManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutStructDefManager.gen.cs", 88);
                return null;
            }

            // Applied between the early and late post-create steps with the default system unit
            // id, so only the late step sees the defaults.
            item.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (!dcItem.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoCheckedOutStructDef class in DoCheckedOutStructDefManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutStructDefManager.gen.cs", 98);
                return null;
            }

            // The final manager hook can still reject the fully built item, in which case the
            // caller gets null.
            if (!PostCreate(item))
                return null;

            return item;
        }
        #endregion Public Methods

        #region Protected Methods (2)

        /// <summary>
        /// Creates a new domain object of type DoCheckedOutStructDef from the specified 
        /// payload cache object
        /// </summary>
        /// <param name="payloadCache"></param>
        /// <returns></returns>
        protected DoCheckedOutStructDef CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Passing any other cache type throws InvalidCastException here instead of returning
            // null.
            AbwCheckedOutStructDefPayloadCache cache =
                (AbwCheckedOutStructDefPayloadCache)payloadCache;

            AbwCheckedOutStructDefPayloadRecord record =
                cache.CheckedOutStructDefPayloadRecord;

            DoCheckedOutStructDef item = new DoCheckedOutStructDef();
            IDoDataControlObject dcItem = item;

            // No SetDefaults or post-create-new steps follow on this path, so the object keeps the
            // values loaded from the record.
            if (!dcItem.Create(payloadCache, record.Current))
            {
                SysError.Add("Failed to create DoCheckedOutStructDef in DoCheckedOutStructDefManager!", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoCheckedOutStructDefManager.gen.cs", 149);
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
