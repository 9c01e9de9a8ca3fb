/*
 * Declares the abstract manager base for deck panel analysis events. Subclasses supply retrieval,
 * saving and deletion, while this base builds the domain objects. Create makes a blank event from
 * a new payload cache and runs, in a fixed order: the manager hooks, CreateNew, external reference
 * service, payload map and relationships, the early step, defaults, the late step.
 * CreateDomainFromPayloadCache runs only the core wiring on an existing cache. A failed step
 * returns null, and only the object's own failures are logged to SysError.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.BridgeResults;
	using BELNETEC.BrDR.Payload.Cache;

    public abstract class DoDeckPanelAnalysisEventManager : DoManagerBase
    {
        #region Public Abstract Methods

        public abstract DoDeckPanelAnalysisEvent Retrieve(int iDeckPanelAnalysisEventId);
        
		/// <summary>
		/// RetrieveAll is protected, so only subclasses can list all events, while Retrieve, Save
		/// and Delete are public.
		/// </summary>
		protected abstract IReadOnlyList<DoDeckPanelAnalysisEvent> RetrieveAll();
        public abstract bool Save(DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent);
        public abstract bool Delete(int iDeckPanelAnalysisEventId);
        #endregion

        public DoDeckPanelAnalysisEvent Create()
        {
            // A false PreCreate aborts before any cache is made; no SysError entry is added here.
            if (!PreCreate())
            {
                return null;
            }

            AbwDeckPanelAnalysisEventsPayloadCache abwDeckPanelAnalysisEventsCache = new AbwDeckPanelAnalysisEventsPayloadCache();
            // The new cache reaches the manager hook before the domain object is created; a false
            // result returns null.
            if (!PostCreatePayloadCache(abwDeckPanelAnalysisEventsCache))
            {
                return null;
            }
            
			DoDeckPanelAnalysisEvent newDoDeckPanelAnalysisEvent = new DoDeckPanelAnalysisEvent();
            IDoDataControlObject doDataControlObject = newDoDeckPanelAnalysisEvent;
            // CreateNew binds the object to the new cache's Current record; this failure, unlike
            // the hook failures, is logged to SysError.
            if (!doDataControlObject.CreateNew(abwDeckPanelAnalysisEventsCache,
                abwDeckPanelAnalysisEventsCache.DeckPanelAnalysisEventsPayloadRecord.Current))
            {
                BrDR.Sys.Error.SysError.Add("Failed to create new DoDeckPanelAnalysisEvent class in DoDeckPanelAnalysisEventManager!");
                return null;
            }

            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);

            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // This uses the map filled on the line above, so PopulateDomainPayloadMap must come
            // first.
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

			if (!doDataControlObject.PostCreateNewEarly())
            {
                BrDR.Sys.Error.SysError.Add("Failed to post create new early DoDeckPanelAnalysisEvent class in DoDeckPanelAnalysisEventManager");
                return null;
            }

            // Defaults are set between the early and late steps, so only the late step runs after
            // defaulting.
            newDoDeckPanelAnalysisEvent.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			if (!doDataControlObject.PostCreateNewLate())
            {
                BrDR.Sys.Error.SysError.Add("Failed to post create new late DoDeckPanelAnalysisEvent class in DoDeckPanelAnalysisEventManager");
                return null;
            }

			// A false PostCreate discards the finished object and returns null.
			if (!PostCreate(newDoDeckPanelAnalysisEvent))
            {
                return null;
            }

            return newDoDeckPanelAnalysisEvent;
        }
        
        /// <summary>
        /// Creates a domain object from the current payload record of the given payload cache.
        /// </summary>
        /// <param name="payloadCache">An payload cache, which contains the payload record you want in a Domain object</param>
        protected DoDeckPanelAnalysisEvent CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            // A cache of another type throws InvalidCastException; a null cache passes the cast
            // and then throws NullReferenceException at the property access.
            AbwDeckPanelAnalysisEventsPayloadCache abwDeckPanelAnalysisEventsCache = (AbwDeckPanelAnalysisEventsPayloadCache)payloadCache;
            var payload = abwDeckPanelAnalysisEventsCache.DeckPanelAnalysisEventsPayloadRecord;

			DoDeckPanelAnalysisEvent newDoDeckPanelAnalysisEvent = new DoDeckPanelAnalysisEvent();
            IDoDataControlObject doDataControlObject = newDoDeckPanelAnalysisEvent;
			// Create is used here rather than CreateNew, and no hooks, early or late steps or
			// defaults follow.
			if (doDataControlObject.Create(payloadCache, payload.Current) == false)
            {
                BrDR.Sys.Error.SysError.Add("Failed to create DoDeckPanelAnalysisEvent in DoDeckPanelAnalysisEventManager!");
                return null;
            }

            // Set the external reference service
            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);

            // Loads the objects into the DoDomainPayloadMap
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Create the internal relationships for this object
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);
            
			return newDoDeckPanelAnalysisEvent;
        }
    }
}
