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
	/// Holds SysBrMVehicle related functions that manipulates DoSysBrMVehicle object 
	/// </summary>
	public abstract class DoSysBrMVehicleManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysBrMVehicle that matches the given id.
		/// </summary>
		/// <param name="iPontisVehicleId">Integer specifying the pontis vehicle id to be queried on.</param>
		/// <returns>DoSysBrMVehicle with the specified id if it was found.  Otherwise, null.</returns>
		public abstract DoSysBrMVehicle Retrieve(int iPontisVehicleId);

		/// <summary>
		/// Retrieves all DoSysBrMVehicle objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysBrMVehicle objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysBrMVehicle> RetrieveAll();
		
		/// <summary>
		/// Saves the DoSysBrMVehicle to the database.
		/// </summary>
		/// <param name="doSysBrMVehicle">DoSysBrMVehicle to save with updated data.  </param>
		public abstract bool Save(DoSysBrMVehicle doSysBrMVehicle);
						
		/// <summary>
		/// Deletes DoSysBrMVehicle matching the given pontis vehicle id.
		/// </summary>
		/// <param name="iPontisVehicleId">Integer pontis vehicle id.</param>
		public abstract bool Delete(int iPontisVehicleId);

		/// <summary>
		/// Does preprocessing and some authorization check when creating a new DoSysBrMVehicle object.  Then calls CreateNew on DoSysBrMVehicle.
		/// </summary>
		public DoSysBrMVehicle Create()
        {
            // Unlike the other managers here, vehicle creation first checks create privilege 15,
            // before any hook or cache work runs.
            if (SysSecurity.CanCreate(15) == false)
            {
				SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(15) + " create privilege for DoSysBrMVehicle", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysBrMVehicleManager.gen.cs");
				// Without the privilege, the error names the privilege and null is returned before
				// PreCreate is called.
				return null;
			}

            //Get pre-create data if any.
			if (PreCreate() == false)
			{
				return null;
			}

            //Get pay payload create cache if any
			AbwSysPontisVehiclePayloadCache payloadCache = new AbwSysPontisVehiclePayloadCache();
            // PostCreatePayloadCache may fill the vehicle cache before use; a false result
            // abandons creation.
            if (PostCreatePayloadCache(payloadCache) == false)
			{
				return null;
			}

            //Call create on domain (this)
			DoSysBrMVehicle domainClass = new DoSysBrMVehicle();
            IDoDataControlObject dataControlInterface = domainClass;

			// The new vehicle binds to the cache's current vehicle record, so the cache must be
			// prepared first.
			if (dataControlInterface.CreateNew(payloadCache, payloadCache.SysPontisVehiclePayloadRecord.Current) == false)
			{
				// Failures are logged in SysError and reported to the caller only as null.
				SysError.Add("Failed to create new DoSysBrMVehicle class in DoSysBrMVehicleManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysBrMVehicleManager.gen.cs");
				
                return null;
			}

			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			// The reference service is attached before the map and relationships are built.
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			// Relationships are resolved through the map, so the map must be populated first.
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			if (dataControlInterface.PostCreateNewEarly() == false)
			{
				SysError.Add("Failed to post create new early DoSysBrMVehicle class in DoSysBrMVehicleManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysBrMVehicleManager.gen.cs");
				return null;
			}
			// Defaults use the system default unit id and sit between the early and late hooks, so
			// only the late hook sees them.
			domainClass.SetDefaults(BRIDGEWare.DefaultSystemUnitId);
			if (dataControlInterface.PostCreateNewLate() == false)
			{
				SysError.Add("Failed to post create new late DoSysBrMVehicle class in DoSysBrMVehicleManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysBrMVehicleManager.gen.cs");
				return null;
			}

            //Get post create data if any.
			if (PostCreate(domainClass) == false)
			{
				// A false PostCreate drops the object; nothing has been persisted.
				return null;
			}
			return domainClass;
		}

		/// <summary>
		/// Helper function takes a payload cache, creates Domain DoSysBrMVehicle object, and then fully populates it.
		/// </summary>
		/// <param name="payloadCache">Payload cache to create DoSysBrMVehicle from.  </param>
		protected DoSysBrMVehicle CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException unless a vehicle cache is passed.
			AbwSysPontisVehiclePayloadCache cache = (AbwSysPontisVehiclePayloadCache)(payloadCache);
			AbwSysPontisVehiclePayloadRecord record = cache.SysPontisVehiclePayloadRecord;			
		
			DoSysBrMVehicle domainClass = new DoSysBrMVehicle();		
			IDoDataControlObject dataControlInterface = domainClass;

			// Loading an existing record does not repeat the privilege check, hooks or defaults
			// that Create() applies.
			if (dataControlInterface.Create(payloadCache, record.Current) == false)
			{
				SysError.Add("Failed to create DoSysBrMVehicle in DoSysBrMVehicleManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysBrMVehicleManager.gen.cs");
				
                return null;
			}
			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			return domainClass;
		}
	}
}
