/*
 * Sets out the data-access contract for member results analysis events and gives the two ways an
 * event domain object is built. Create makes a new event over a fresh
 * AbwSpngMbrAltEventsPayloadCache and runs the base class hooks around a fixed wiring sequence.
 * CreateDomainFromPayloadCache wraps a cache that already holds a record. Both paths attach a new
 * external reference service, fill a new domain-payload map and build internal relationships from
 * it. A failed step returns null rather than throwing.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoMemberResultsAnalysisEventManager : DoManagerBase
    {
        public abstract Domain.BridgeResults.DoMemberResultsAnalysisEvent Retrieve(Int32 iSpngMbrAltEventId);

        /// <summary>
        /// Listing every event is protected, so outside callers can only fetch events one id at a
        /// time.
        /// </summary>
        protected abstract IReadOnlyList<Domain.BridgeResults.DoMemberResultsAnalysisEvent> RetrieveAll();

        public abstract bool Save(Domain.BridgeResults.DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent);

        public abstract bool Delete(Int32 iSpngMbrAltEventId);

        /// <summary>
        /// Each step has to succeed before the next one runs. If PreCreate, PostCreatePayloadCache
        /// or PostCreate returns false, this method returns null without logging anything itself.
        /// Failures in the domain object's own steps are logged through SysError first.
        /// </summary>
        public Domain.BridgeResults.DoMemberResultsAnalysisEvent Create()
        {
            if (!PreCreate())
            {
                return null;
            }
            Payload.Cache.AbwSpngMbrAltEventsPayloadCache thisPayloadCache = new Payload.Cache.AbwSpngMbrAltEventsPayloadCache();
            if (!PostCreatePayloadCache(thisPayloadCache))
            {
                return null;
            }
            Domain.BridgeResults.DoMemberResultsAnalysisEvent thisDomain = new Domain.BridgeResults.DoMemberResultsAnalysisEvent();
            IDoDataControlObject thisDataObject = thisDomain;
            // CreateNew binds the domain object to the new cache and to the record's Current
            // payload, so the cache has to exist before this call.
            if (!thisDataObject.CreateNew((Payload.PayloadCacheBase)thisPayloadCache, (Payload.PayloadBase)thisPayloadCache.SpngMbrAltEventsPayloadRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create new DoMemberResultsAnalysisEvent class in DoMemberResultsAnalysisEventManager!");
                return null;
            }
            DoExternalReferenceService thisReferenceService = new DoExternalReferenceService();
            thisDataObject.SetExternalReferenceService((IDoExternalReferenceService)thisReferenceService);
            DoDomainPayloadMap thisDomainPayloadMap = new DoDomainPayloadMap();
            // The map has to be filled before CreateInternalRelationships reads it, so these two
            // calls must stay in this order.
            thisDataObject.PopulateDomainPayloadMap(thisDomainPayloadMap);
            thisDataObject.CreateInternalRelationships(thisDomainPayloadMap);
            if (!thisDataObject.PostCreateNewEarly())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new early DoMemberResultsAnalysisEvent class in DoMemberResultsAnalysisEventManager");
                return null;
            }
            // Defaults are set between the early and late hooks, using the default system unit, so
            // PostCreateNewLate sees the defaulted values.
            thisDomain.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
            if (!thisDataObject.PostCreateNewLate())
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to post create new late DoMemberResultsAnalysisEvent class in DoMemberResultsAnalysisEventManager");
                return null;
            }
            if (!PostCreate(thisDomain))
            {
                return null;
            }
            return thisDomain;
        }

        /// <summary>
        /// This path calls Create instead of CreateNew. It runs no PreCreate, PostCreate, early or
        /// late hooks and sets no defaults, so values come only from the cache. A cache of another
        /// type throws InvalidCastException.
        /// </summary>
        protected Domain.BridgeResults.DoMemberResultsAnalysisEvent CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            Payload.BridgeResults.AbwSpngMbrAltEventsPayloadRecord thisRecord = ((Payload.Cache.AbwSpngMbrAltEventsPayloadCache)payloadCache).SpngMbrAltEventsPayloadRecord;
            Domain.BridgeResults.DoMemberResultsAnalysisEvent thisDomain = new Domain.BridgeResults.DoMemberResultsAnalysisEvent();
            IDoDataControlObject thisDataObject = thisDomain;
            if (!thisDataObject.Create(payloadCache, (Payload.PayloadBase)thisRecord.Current))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create DoMemberResultsAnalysisEvent in DoMemberResultsAnalysisEventManager!");
                return null;
            }
            DoExternalReferenceService thisReferenceService = new DoExternalReferenceService();
            thisDataObject.SetExternalReferenceService((IDoExternalReferenceService)thisReferenceService);
            DoDomainPayloadMap thisDomainPayloadMap = new DoDomainPayloadMap();
            thisDataObject.PopulateDomainPayloadMap(thisDomainPayloadMap);
            thisDataObject.CreateInternalRelationships(thisDomainPayloadMap);
            return thisDomain;
        }
    }
}
