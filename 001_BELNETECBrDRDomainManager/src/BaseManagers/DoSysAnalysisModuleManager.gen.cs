using System;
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
	/// Holds SysAnalysisModule related functions that manipulates DoSysAnalysisModule object 
	/// </summary>
	public abstract class DoSysAnalysisModuleManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysAnalysisModule that matches the given guid.
		/// </summary>
		/// <param name="sModuleGuid">String specifying the module guid to be queried on.</param>
		/// <returns>DoSysAnalysisModule with the specified guid if it was found.  Otherwise, null.</returns>
		public abstract DoSysAnalysisModule Retrieve(string sModuleGuid);

		/// <summary>
		/// Retrieves DoSysAnalysisModule by its name.
		/// </summary>
		/// <param name="sName">Name of SysAnalysisModule to retrieve</param>
		/// <returns>DoSysAnalysisModule with the specified name if it was found.  Otherwise, null.</returns>
		public abstract DoSysAnalysisModule RetrieveByName(string sName);

		/// <summary>
		/// Retrieves all DoSysAnalysisModule objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysAnalysisModule objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysAnalysisModule> RetrieveAll();
		
		/// <summary>
		/// Saves the DoSysAnalysisModule to the database.
		/// </summary>
		/// <param name="doSysAnalysisModule">DoSysAnalysisModule to save with updated data.  </param>
		public abstract bool Save(DoSysAnalysisModule doSysAnalysisModule);
						
		/// <summary>
		/// Deletes DoSysAnalysisModule matching the given module guid.
		/// </summary>
		/// <param name="sModuleGuid">String module guid.</param>
		public abstract bool Delete(string sModuleGuid);

		/// <summary>
		/// Validate name for uniqueness
		/// </summary>
		/// <param name="sName">Incoming name to check in database</param>
		/// <returns>bool value</returns>
		public abstract bool IsUniqueName(string sName);
	   
		/// <summary>
		/// Validate name for uniqueness
		/// </summary>
		/// <param name="sName">Incoming name to check</param>
		/// <param name="sModuleGuid">Incoming primary key to use for comparison.</param>
		/// <returns>bool value</returns>
		public abstract bool IsUniqueName(string sName, string sModuleGuid);

		/// <summary>
		/// Finds a unique name derived from sName.
		/// </summary>
		/// <param name="sName">Incoming name to find matches for.</param>
		/// <param name="doSysAnalysisModule">Incoming DoSysAnalysisModule class that need unique name.</param>
		/// <returns>Unique name based from sName</returns>
		public abstract string FindUniqueName(string sName, DoSysAnalysisModule doSysAnalysisModule);

		/// <summary>
		/// Does preprocessing and some authorization check when creating a new DoSysAnalysisModule object.  Then calls CreateNew on DoSysAnalysisModule.
		/// </summary>
		public DoSysAnalysisModule Create()
        {
            //Get pre-create data if any.
			if (PreCreate() == false)
			{
				// A false PreCreate stops creation before any payload cache or domain object is
				// built.
				return null;
			}

            //Get pay payload create cache if any
			AbwSysAnalysisModulePayloadCache payloadCache = new AbwSysAnalysisModulePayloadCache();
            // PostCreatePayloadCache may fill the new cache before the module binds to it; a false
            // result abandons creation.
            if (PostCreatePayloadCache(payloadCache) == false)
			{
				return null;
			}

            //Call create on domain (this)
			DoSysAnalysisModule domainClass = new DoSysAnalysisModule();
            IDoDataControlObject dataControlInterface = domainClass;

			// CreateNew binds the new module to the cache's current record, so the cache must
			// already be prepared.
			if (dataControlInterface.CreateNew(payloadCache, payloadCache.SysAnalysisModulePayloadRecord.Current) == false)
			{
				// Failures are logged in SysError and reported only as null, never as an
				// exception.
				SysError.Add("Failed to create new DoSysAnalysisModule class in DoSysAnalysisModuleManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleManager.gen.cs");
				
                return null;
			}

			// The external reference service must be attached before the payload map and
			// relationships are built.
			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			// The map is populated before relationships are created, because they are resolved
			// through it.
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			// The early hook runs before defaults are set, so values assigned here may be
			// overwritten by SetDefaults.
			if (dataControlInterface.PostCreateNewEarly() == false)
			{
				SysError.Add("Failed to post create new early DoSysAnalysisModule class in DoSysAnalysisModuleManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleManager.gen.cs");
				return null;
			}
			// Defaults are applied with the system default unit id between the two hooks; the late
			// hook sees the defaulted values.
			domainClass.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (dataControlInterface.PostCreateNewLate() == false)
			{
				SysError.Add("Failed to post create new late DoSysAnalysisModule class in DoSysAnalysisModuleManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleManager.gen.cs");
				return null;
			}

            //Get post create data if any.
			if (PostCreate(domainClass) == false)
			{
				// A false PostCreate discards the built module, and nothing has been saved at this
				// point.
				return null;
			}
			return domainClass;
		}

		/// <summary>
		/// Helper function takes a payload cache, creates Domain DoSysAnalysisModule object, and then fully populates it.
		/// </summary>
		/// <param name="payloadCache">Payload cache to create DoSysAnalysisModule from.  </param>
		protected DoSysAnalysisModule CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException unless the cache is the analysis module cache.
			AbwSysAnalysisModulePayloadCache cache = (AbwSysAnalysisModulePayloadCache)(payloadCache);
			AbwSysAnalysisModulePayloadRecord record = cache.SysAnalysisModulePayloadRecord;			
		
			DoSysAnalysisModule domainClass = new DoSysAnalysisModule();		
			IDoDataControlObject dataControlInterface = domainClass;

			// Create loads an existing record, so no defaults or post-create hooks run, unlike in
			// Create().
			if (dataControlInterface.Create(payloadCache, record.Current) == false)
			{
				SysError.Add("Failed to create DoSysAnalysisModule in DoSysAnalysisModuleManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleManager.gen.cs");
				
                return null;
			}
			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			// Relationships use the map just populated; reversing these two calls would leave
			// links unresolved.
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			return domainClass;
		}
	}
}
