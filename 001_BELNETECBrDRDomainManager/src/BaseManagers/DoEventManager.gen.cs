/*
 * Declares the abstract event manager, which handles several event subtypes stored in one event
 * payload format. The payload's EventType number decides which DoEvent subclass is built.
 * Subclasses implement retrieval, saving, deletion and user checks. RetrieveAllEventsOfType<T>
 * turns a subtype into an event type number and passes it to the abstract query. Create<T> makes a
 * new event of the requested subtype and then runs the same creation sequence as the other
 * managers. CreateDomainFromPayloadCache reads the stored event type and builds the matching
 * subtype around a loaded cache. Five subtypes are supported, and any other type gives an empty
 * result or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Payload.Event;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys;
using PayloadCache = BELNETEC.BrDR.Payload.Cache;
using BrDR = BELNETEC.BrDR;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// The five supported subtypes must stay in step across RetrieveAllEventsOfType&lt;T&gt;,
    /// Create&lt;T&gt; and CreateDomainFromPayloadCache. A subtype added to only one of them would
    /// be creatable but not loadable, or the other way round.
    /// </summary>
    public abstract class DoEventManager : DoManagerBase 
    {
        #region Public Methods (50)

        /// <summary>
        /// Takes a set of event ids, so callers can fetch many events in one query.
        /// </summary>
        public abstract IReadOnlyList<DoEvent> RetrieveById(IEnumerable<int> eventIdEnumerable);

        public abstract bool UserExists(int iUserId);

        /// <summary>
        /// The int is an event type value. The public generic overload is the way in, because it
        /// translates a subtype into this value.
        /// </summary>
        protected abstract IDictionary<int, DoEvent> RetrieveAllEventsOfType(int eventType);

        public abstract DoEvent Retrieve(int iEventId);

        /// <summary>
        /// Protected, so outside code reaches events by id or by subtype rather than fetching
        /// everything.
        /// </summary>
        protected abstract IReadOnlyList<DoEvent> RetrieveAll();

        public abstract bool Save(DoEvent doEvent);

        public abstract bool Delete(int iEventId);

        /// <summary>
		/// Retrieve all DoEvent objects of a certain type from DB.
		/// </summary>
        public IDictionary<int, DoEvent> RetrieveAllEventsOfType<T>() where T : DoEvent
		{
            // Only five subtypes map to an event type here. Any other T falls
            // through to the empty dictionary.
            if (typeof(T) == typeof(DoCheckInCheckOutEvent))
			    return RetrieveAllEventsOfType((int)BrDR.OwnerEventTypeEnum.Meta_CheckInCheckOut);
            // Example: calling with DoAnalysisEvent passes the Analysis event type value to the
            // protected query.
            if (typeof(T) == typeof(DoAnalysisEvent))
                return RetrieveAllEventsOfType((int)BrDR.OwnerEventTypeEnum.Analysis);
            if (typeof(T) == typeof(DoCreationEvent))
                return RetrieveAllEventsOfType((int)BrDR.OwnerEventTypeEnum.Creation);
            if (typeof(T) == typeof(DoModificationEvent))
                return RetrieveAllEventsOfType((int)BrDR.OwnerEventTypeEnum.Modification);
            if (typeof(T) == typeof(DoImportEvent))
                return RetrieveAllEventsOfType((int)BrDR.OwnerEventTypeEnum.Import);

            // Warning: Return empty collection
            return new Dictionary<int, DoEvent>();
		}

        /// <summary>
        /// create a new domain object
        /// </summary>
        public T Create<T>() where T : DoEvent
        {
            // Create<T> compares T by exact type. A class derived from one of the five subtypes,
            // or DoEvent itself, reaches the else branch and yields null.
            if (!PreCreate())
                return null;

            // All subtypes share the one event payload cache type. Only the domain class built on
            // top of it differs.
            AbwEventPayloadCache payloadCache = new AbwEventPayloadCache();
            if (!PostCreatePayloadCache(payloadCache))
                return null;

            // Starts null so that an unmatched T can be caught by the else branch below.
            DoEvent item = null;
            if (typeof(T) == typeof(DoAnalysisEvent))
                item = new DoAnalysisEvent();
            else if (typeof(T) == typeof(DoCheckInCheckOutEvent))
                item = new DoCheckInCheckOutEvent();
            else if (typeof(T) == typeof(DoCreationEvent))
                item = new DoCreationEvent();
		else if (typeof(T) == typeof(DoImportEvent))
                item = new DoImportEvent();
            else if (typeof(T) == typeof(DoModificationEvent))
                item = new DoModificationEvent();
            else
			{
                // Unlike the hook failures, an unsupported T is logged with its type name before
                // null is returned.
                SysError.Add("Unable to create new subtype class " + typeof (T).Name + " in DoEventManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 89);				
				return null;
			}

            IDoDataControlObject dcItem = item;

            // Binds the chosen subtype to the shared cache's current record.
            if (!dcItem.CreateNew(payloadCache, payloadCache.EventPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoEvent class in DoEventManager!", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 97);
                return null;
            }

            DoExternalReferenceService referenceService =
                new DoExternalReferenceService();

            // Each event gets its own new reference service.
            dcItem.SetExternalReferenceService(referenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            // The map must be filled before relationships are created from it.
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            // The log text names DoEvent whatever subtype T is, so the message alone does not show
            // which subtype failed.
            if (!dcItem.PostCreateNewEarly())
            {
                SysError.Add("Failed to post create new early DoEvent class in DoEventManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 115);
                return null;
            }

            // Defaults are applied between the early and late steps, so the late step sees them.
            item.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            if (!dcItem.PostCreateNewLate())
            {
                SysError.Add("Failed to post create new late DoEvent class in DoEventManager", "Create","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 125);
                return null;
            }

            // The manager's last hook can still reject the event, and the caller then gets null.
            if (!PostCreate(item))
                return null;

            // The cast to T succeeds because the branch above built an instance of exactly type T.
            return (T)(object)item;
        }
        #endregion Public Methods

        #region Protected Methods (2)

        /// <summary>
        /// Creates a new domain object of type DoEvent from the specified 
        /// payload cache object
        /// </summary>
        /// <param name="payloadCache"></param>
        /// <returns></returns>
        protected DoEvent CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Any cache other than the event cache throws InvalidCastException.
            AbwEventPayloadCache cache =
                (AbwEventPayloadCache)payloadCache;

            AbwEventPayloadRecord record =
                cache.EventPayloadRecord;

            // The current payload's EventType is the only input to the subtype choice.
            AbwEventPayload payload = record.Current;

            //try to figure out subtype system
			Type doEventType = null;
			// Example: a payload whose EventType equals the Import value yields DoImportEvent.
			if (payload.EventType == (int)BrDR.OwnerEventTypeEnum.Analysis)
				doEventType = typeof(DoAnalysisEvent);
			else if (payload.EventType == (int)BrDR.OwnerEventTypeEnum.Meta_CheckInCheckOut)
                doEventType = typeof(DoCheckInCheckOutEvent);
			else if (payload.EventType == (int)BrDR.OwnerEventTypeEnum.Creation)
                doEventType = typeof(DoCreationEvent);
			else if (payload.EventType == (int)BrDR.OwnerEventTypeEnum.Import)
                doEventType = typeof(DoImportEvent);
			else if (payload.EventType == (int)BrDR.OwnerEventTypeEnum.Modification)
                doEventType = typeof(DoModificationEvent);
            else
			{
				// An unrecognised event type is logged with its numeric value, and null is
				// returned without building an object.
				SysError.Add("Unable to create new subtype class [" + payload.EventType + "] of the DoEvent class.", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 193);
                return null;
			}

			// The type chosen above is turned into an instance here, with the same five-way match.
			DoEvent item = null;
			if (doEventType == typeof(DoAnalysisEvent))
				item = new DoAnalysisEvent();
			else if (doEventType == typeof(DoCheckInCheckOutEvent))
                item = new DoCheckInCheckOutEvent();
			else if (doEventType == typeof(DoCreationEvent))
                item = new DoCreationEvent();
			else if (doEventType == typeof(DoImportEvent))
                item = new DoImportEvent();
			else if (doEventType == typeof(DoModificationEvent))
                item = new DoModificationEvent();
            else
            {
                SysError.Add("Unable to create new subtype class [" + doEventType.Name + "] of the DoEvent class.", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 223);
                return null;
            }

            // From here the path matches the other managers' loading path. Create uses the record
            // already in the cache.
            IDoDataControlObject dcItem = item;

            // This loading path applies no defaults and runs no post-create-new steps, so stored
            // values stay as loaded.
            if (!dcItem.Create(payloadCache, record.Current))
            {
                SysError.Add("Failed to create DoEvent in DoEventManager!", "CreateDomainFromPayloadCache","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoEventManager.gen.cs", 231);
                return null;
            }

            DoExternalReferenceService referenceService =
                new DoExternalReferenceService();
            dcItem.SetExternalReferenceService(referenceService);

            // The map is filled first so that CreateInternalRelationships can link the event's
            // parts.
            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
            dcItem.PopulateDomainPayloadMap(domainPayloadMap);
            dcItem.CreateInternalRelationships(domainPayloadMap);

            return item;
        }
        #endregion Protected Methods
    }
}
