using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Payload.Sys;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>
	/// Holds SysAnalysisModuleFeature related functions that manipulates DoSysAnalysisModuleFeature object 
	/// </summary>
	public abstract class DoSysAnalysisModuleFeatureManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysAnalysisModuleFeature that matches the given id.
		/// </summary>
		/// <param name="iModuleFeatureId">Integer specifying the module feature id to be queried on.</param>
		/// <returns>DoSysAnalysisModuleFeature with the specified id if it was found.  Otherwise, null.</returns>
		public abstract DoSysAnalysisModuleFeature Retrieve(int iModuleFeatureId);

		/// <summary>
		/// Retrieves all DoSysAnalysisModuleFeature objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysAnalysisModuleFeature objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysAnalysisModuleFeature> RetrieveAll();
		
		/// <summary>
		/// Saves the DoSysAnalysisModuleFeature to the database.
		/// </summary>
		/// <param name="doSysAnalysisModuleFeature">DoSysAnalysisModuleFeature to save with updated data.  </param>
		public abstract bool Save(DoSysAnalysisModuleFeature doSysAnalysisModuleFeature);
						
		/// <summary>
		/// Deletes DoSysAnalysisModuleFeature matching the given module feature id.
		/// </summary>
		/// <param name="iModuleFeatureId">Integer module feature id.</param>
		public abstract bool Delete(int iModuleFeatureId);

		/// <summary>
		/// Does preprocessing and some authorization check when creating a new DoSysAnalysisModuleFeature object.  Then calls CreateNew on DoSysAnalysisModuleFeature.
		/// </summary>
		public DoSysAnalysisModuleFeature Create()
        {
            //Get pre-create data if any.
			if (PreCreate() == false)
			{
				// A false PreCreate stops creation before any payload cache or domain object is
				// built, so nothing needs undoing.
				return null;
			}

            //Get pay payload create cache if any
			AbwSysAnalModuleFeaturePayloadCache payloadCache = new AbwSysAnalModuleFeaturePayloadCache();
            // The cache is handed to PostCreatePayloadCache before use so the hook can fill it; a
            // false result abandons creation.
            if (PostCreatePayloadCache(payloadCache) == false)
			{
				return null;
			}

            //Call create on domain (this)
			DoSysAnalysisModuleFeature domainClass = new DoSysAnalysisModuleFeature();
            IDoDataControlObject dataControlInterface = domainClass;

			// CreateNew binds the new object to the cache's current feature record, so the cache
			// must already be prepared by the hook above.
			if (dataControlInterface.CreateNew(payloadCache, payloadCache.SysAnalModuleFeaturePayloadRecord.Current) == false)
			{
				// The error is logged in SysError and the caller only receives null, so callers
				// must check for null rather than expect an exception.
				SysError.Add("Failed to create new DoSysAnalysisModuleFeature class in DoSysAnalysisModuleFeatureManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleFeatureManager.gen.cs");
				
                return null;
			}

			// The external reference service is set before the payload map is built, so
			// relationship setup can use it.
			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			// The map must be fully populated before CreateInternalRelationships runs, because
			// relationships are resolved through it.
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			// The early hook runs after relationships exist but before defaults are applied, so it
			// sees linked objects without default values.
			if (dataControlInterface.PostCreateNewEarly() == false)
			{
				SysError.Add("Failed to post create new early DoSysAnalysisModuleFeature class in DoSysAnalysisModuleFeatureManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleFeatureManager.gen.cs");
				return null;
			}
			// Defaults use the system-wide default unit id, and they are set between the early and
			// late hooks so the late hook sees them.
			domainClass.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (dataControlInterface.PostCreateNewLate() == false)
			{
				SysError.Add("Failed to post create new late DoSysAnalysisModuleFeature class in DoSysAnalysisModuleFeatureManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleFeatureManager.gen.cs");
				return null;
			}

            //Get post create data if any.
			if (PostCreate(domainClass) == false)
			{
				// A false PostCreate discards the fully built object; nothing is saved, so
				// returning null leaves no partial record.
				return null;
			}
			return domainClass;
		}

		/// <summary>
		/// Helper function takes a payload cache, creates Domain DoSysAnalysisModuleFeature object, and then fully populates it.
		/// </summary>
		/// <param name="payloadCache">Payload cache to create DoSysAnalysisModuleFeature from.  </param>
		protected DoSysAnalysisModuleFeature CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException if a cache of another type is passed; callers
			// must pass the feature cache.
			AbwSysAnalModuleFeaturePayloadCache cache = (AbwSysAnalModuleFeaturePayloadCache)(payloadCache);
			AbwSysAnalModuleFeaturePayloadRecord record = cache.SysAnalModuleFeaturePayloadRecord;			
		
			DoSysAnalysisModuleFeature domainClass = new DoSysAnalysisModuleFeature();		
			IDoDataControlObject dataControlInterface = domainClass;

			// Create, not CreateNew, is used here because the record already exists in storage,
			// and no defaults or post-create hooks are applied.
			if (dataControlInterface.Create(payloadCache, record.Current) == false)
			{
				SysError.Add("Failed to create DoSysAnalysisModuleFeature in DoSysAnalysisModuleFeatureManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleFeatureManager.gen.cs");
				
                return null;
			}
			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			// Relationships are built from the map just populated, in the same order as in Create.
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			return domainClass;
		}
	}
}
