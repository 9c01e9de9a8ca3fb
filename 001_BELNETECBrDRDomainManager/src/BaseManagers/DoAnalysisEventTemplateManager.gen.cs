/*
 * Declares the abstract manager base for analysis event templates: subclasses supply retrieval,
 * saving, deletion and the name checks, while this base builds the domain objects. Create makes a
 * blank template from a new payload cache, and CreateDomainFromPayloadCache wraps the current
 * record of a cache it is given. Both then do the same core wiring in the same order: attach a new
 * external reference service, fill a new domain payload map, and build internal relationships from
 * that map. Create also wraps that core in the manager hooks, the early and late post-create steps
 * and defaulting. A failed step returns null.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
	using BELNETEC.BrDR.Payload.Cache;

    public abstract class DoAnalysisEventTemplateManager : DoManagerBase
    {
        #region Public Abstract Methods

        public abstract DoAnalysisEventTemplate Retrieve(int iTemplateId);
        public abstract DoAnalysisEventTemplate RetrieveByName(string sName);
        public abstract IReadOnlyList<DoAnalysisEventTemplate> RetrieveAll();
        public abstract bool Save(DoAnalysisEventTemplate doAnalysisEventTemplate);
        public abstract bool Delete(int iTemplateId);
        public abstract bool IsUniqueName(string sName);
        /// <summary>
        /// The two uniqueness checks differ only by the extra template id, which is passed on to
        /// the subclass.
        /// </summary>
        public abstract bool IsUniqueName(string sName, int iTemplateId);
        public abstract string FindUniqueName(string sName, DoAnalysisEventTemplate doAnalysisEventTemplate);
        #endregion

        public DoAnalysisEventTemplate Create()
        {
            // A false PreCreate stops creation before any cache exists. No SysError entry is added
            // here for this or the other manager hooks.
            if (!PreCreate())
            {
                return null;
            }

            AbwAnalysisEventTemplatePayloadCache abwAnalysisEventTemplateCache = new AbwAnalysisEventTemplatePayloadCache();
            // The new cache goes to the manager hook before any domain object exists; a false
            // result aborts with null.
            if (!PostCreatePayloadCache(abwAnalysisEventTemplateCache))
            {
                return null;
            }
            
			DoAnalysisEventTemplate newDoAnalysisEventTemplate = new DoAnalysisEventTemplate();
            IDoDataControlObject doDataControlObject = newDoAnalysisEventTemplate;
            // CreateNew binds the new object to the new cache and its Current record;
            // CreateDomainFromPayloadCache uses Create instead.
            if (!doDataControlObject.CreateNew(abwAnalysisEventTemplateCache,
                abwAnalysisEventTemplateCache.AnalysisEventTemplatePayloadRecord.Current))
            {
                BrDR.Sys.Error.SysError.Add("Failed to create new DoAnalysisEventTemplate class in DoAnalysisEventTemplateManager!");
                return null;
            }

            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);

            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // Relationships are built from the map filled on the line above, so the map must be
            // populated first.
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

			if (!doDataControlObject.PostCreateNewEarly())
            {
                BrDR.Sys.Error.SysError.Add("Failed to post create new early DoAnalysisEventTemplate class in DoAnalysisEventTemplateManager");
                return null;
            }

            // Defaults are applied after the early step and before the late one, using the
            // system's default unit id.
            newDoAnalysisEventTemplate.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			if (!doDataControlObject.PostCreateNewLate())
            {
                BrDR.Sys.Error.SysError.Add("Failed to post create new late DoAnalysisEventTemplate class in DoAnalysisEventTemplateManager");
                return null;
            }

			// If PostCreate fails, the fully wired object is dropped and the caller gets null.
			if (!PostCreate(newDoAnalysisEventTemplate))
            {
                return null;
            }

            return newDoAnalysisEventTemplate;
        }
        
        /// <summary>
        /// Creates a domain object from the current payload record of the given payload cache.
        /// </summary>
        /// <param name="payloadCache">An payload cache, which contains the payload record you want in a Domain object</param>
        protected DoAnalysisEventTemplate CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            // A cache of another type throws InvalidCastException here. A null cache passes the
            // cast and then throws NullReferenceException at the property access.
            AbwAnalysisEventTemplatePayloadCache abwAnalysisEventTemplateCache = (AbwAnalysisEventTemplatePayloadCache)payloadCache;
            var payload = abwAnalysisEventTemplateCache.AnalysisEventTemplatePayloadRecord;

			DoAnalysisEventTemplate newDoAnalysisEventTemplate = new DoAnalysisEventTemplate();
            IDoDataControlObject doDataControlObject = newDoAnalysisEventTemplate;
			// Unlike Create, no manager hooks, early or late post-create steps or defaults run on
			// this path.
			if (doDataControlObject.Create(payloadCache, payload.Current) == false)
            {
                BrDR.Sys.Error.SysError.Add("Failed to create DoAnalysisEventTemplate in DoAnalysisEventTemplateManager!");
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
            
			return newDoAnalysisEventTemplate;
        }
    }
}
