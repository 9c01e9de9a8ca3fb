/*
 * Declares the abstract manager base for general preference categories. Subclasses supply
 * retrieval, saving, deletion and the name checks. Of the members declared here, Retrieve,
 * RetrieveByName, Save, Delete and Create are protected, so only subclasses can use them. Create
 * builds a blank category from a new payload cache through the manager hooks, core wiring, an
 * early step, defaults and a late step. CreateDomainFromPayloadCache runs only the core wiring on
 * an existing cache. Failed steps return null.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
	using BELNETEC.BrDR.Payload.Cache;

    public abstract class DoGeneralPreferenceCategoryManager : DoManagerBase
    {
        #region Public Abstract Methods
		protected abstract DoGeneralPreferenceCategory Retrieve(int iPreferenceCatId);
		protected abstract DoGeneralPreferenceCategory RetrieveByName(string sName);
        public abstract IReadOnlyList<DoGeneralPreferenceCategory> RetrieveAll();
		protected abstract bool Save(DoGeneralPreferenceCategory doGeneralPreferenceCategory);
		protected abstract bool Delete(int iPreferenceCatId);
        /// <summary>
        /// The two uniqueness checks differ only by the extra category id, which is handed to the
        /// subclass.
        /// </summary>
        public abstract bool IsUniqueName(string sName);
        public abstract bool IsUniqueName(string sName, int iPreferenceCatId);
        public abstract string FindUniqueName(string sName, DoGeneralPreferenceCategory doGeneralPreferenceCategory);
        #endregion

		protected DoGeneralPreferenceCategory Create()
        {
            // A false PreCreate aborts before anything is built, without a SysError entry here.
            if (!PreCreate())
            {
                return null;
            }

            AbwGeneralPreferenceCatPayloadCache abwGeneralPreferenceCatCache = new AbwGeneralPreferenceCatPayloadCache();
            // The hook sees the new cache before the domain object exists; a false result returns
            // null with no SysError entry here.
            if (!PostCreatePayloadCache(abwGeneralPreferenceCatCache))
            {
                return null;
            }
            
			DoGeneralPreferenceCategory newDoGeneralPreferenceCategory = new DoGeneralPreferenceCategory();
            IDoDataControlObject doDataControlObject = newDoGeneralPreferenceCategory;
            // CreateNew ties the object to the new cache's Current record; this failure is logged
            // to SysError.
            if (!doDataControlObject.CreateNew(abwGeneralPreferenceCatCache,
                abwGeneralPreferenceCatCache.GeneralPreferenceCatPayloadRecord.Current))
            {
                BrDR.Sys.Error.SysError.Add("Failed to create new DoGeneralPreferenceCategory class in DoGeneralPreferenceCategoryManager!");
                return null;
            }

            DoExternalReferenceService doExternalReferenceService = new DoExternalReferenceService();
            doDataControlObject.SetExternalReferenceService(doExternalReferenceService);

            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            doDataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);

            // This consumes the map filled on the line above, so PopulateDomainPayloadMap must run
            // first.
            doDataControlObject.CreateInternalRelationships(doDomainPayloadMap);

			// Runs after the relationships are in place and before defaults are applied.
			if (!doDataControlObject.PostCreateNewEarly())
            {
                BrDR.Sys.Error.SysError.Add("Failed to post create new early DoGeneralPreferenceCategory class in DoGeneralPreferenceCategoryManager");
                return null;
            }

            // Defaults use the system's default unit id and are set before the late step runs.
            newDoGeneralPreferenceCategory.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

			if (!doDataControlObject.PostCreateNewLate())
            {
                BrDR.Sys.Error.SysError.Add("Failed to post create new late DoGeneralPreferenceCategory class in DoGeneralPreferenceCategoryManager");
                return null;
            }

			// If PostCreate fails, the wired and defaulted object is dropped and null is returned.
			if (!PostCreate(newDoGeneralPreferenceCategory))
            {
                return null;
            }

            return newDoGeneralPreferenceCategory;
        }
        
        /// <summary>
        /// Creates a domain object from the current payload record of the given payload cache.
        /// </summary>
        /// <param name="payloadCache">An payload cache, which contains the payload record you want in a Domain object</param>
        protected DoGeneralPreferenceCategory CreateDomainFromPayloadCache(Payload.PayloadCacheBase payloadCache)
        {
            // A cache of another type throws InvalidCastException; a null cache passes the cast
            // and throws NullReferenceException at the property access.
            AbwGeneralPreferenceCatPayloadCache abwGeneralPreferenceCatCache = (AbwGeneralPreferenceCatPayloadCache)payloadCache;
            var payload = abwGeneralPreferenceCatCache.GeneralPreferenceCatPayloadRecord;

			DoGeneralPreferenceCategory newDoGeneralPreferenceCategory = new DoGeneralPreferenceCategory();
            IDoDataControlObject doDataControlObject = newDoGeneralPreferenceCategory;
			// Uses Create, not CreateNew, and skips the hooks, early and late steps and defaults
			// that Create above runs.
			if (doDataControlObject.Create(payloadCache, payload.Current) == false)
            {
                BrDR.Sys.Error.SysError.Add("Failed to create DoGeneralPreferenceCategory in DoGeneralPreferenceCategoryManager!");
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

			return newDoGeneralPreferenceCategory;
        }
    }
}
