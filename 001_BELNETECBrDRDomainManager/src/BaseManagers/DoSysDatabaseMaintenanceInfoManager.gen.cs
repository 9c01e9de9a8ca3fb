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
	/// Holds SysDatabaseMaintenanceInfo related functions that manipulates DoSysDatabaseMaintenanceInfo object 
	/// </summary>
	public abstract class DoSysDatabaseMaintenanceInfoManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysDatabaseMaintenanceInfo that matches the given keyword.
		/// </summary>
		/// <param name="sMaintenanceKeyword">String specifying the maintenance keyword to be queried on.</param>
		/// <returns>DoSysDatabaseMaintenanceInfo with the specified keyword if it was found.  Otherwise, null.</returns>
		public abstract DoSysDatabaseMaintenanceInfo Retrieve(string sMaintenanceKeyword);

		/// <summary>
		/// Retrieves DoSysDatabaseMaintenanceInfo by its name.
		/// </summary>
		/// <param name="sName">Name of SysDatabaseMaintenanceInfo to retrieve</param>
		/// <returns>DoSysDatabaseMaintenanceInfo with the specified name if it was found.  Otherwise, null.</returns>
		public abstract DoSysDatabaseMaintenanceInfo RetrieveByName(string sName);

		/// <summary>
		/// Retrieves all DoSysDatabaseMaintenanceInfo objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysDatabaseMaintenanceInfo objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysDatabaseMaintenanceInfo> RetrieveAll();
		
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
		/// <param name="sMaintenanceKeyword">Incoming primary key to use for comparison.</param>
		/// <returns>bool value</returns>
		public abstract bool IsUniqueName(string sName, string sMaintenanceKeyword);

		/// <summary>
		/// Finds a unique name derived from sName.
		/// </summary>
		/// <param name="sName">Incoming name to find matches for.</param>
		/// <param name="doSysDatabaseMaintenanceInfo">Incoming DoSysDatabaseMaintenanceInfo class that need unique name.</param>
		/// <returns>Unique name based from sName</returns>
		public abstract string FindUniqueName(string sName, DoSysDatabaseMaintenanceInfo doSysDatabaseMaintenanceInfo);

		/// <summary>
		/// Helper function takes a payload cache, creates Domain DoSysDatabaseMaintenanceInfo object, and then fully populates it.
		/// </summary>
		/// <param name="payloadCache">Payload cache to create DoSysDatabaseMaintenanceInfo from.  </param>
		protected DoSysDatabaseMaintenanceInfo CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
		{
			// The cast throws InvalidCastException unless a maintenance cache is passed.
			AbwSysDbMaintenancePayloadCache cache = (AbwSysDbMaintenancePayloadCache)(payloadCache);
			// The domain object is bound to this record's current values.
			AbwSysDbMaintenancePayloadRecord record = cache.SysDbMaintenancePayloadRecord;			
		
			DoSysDatabaseMaintenanceInfo domainClass = new DoSysDatabaseMaintenanceInfo();		
			IDoDataControlObject dataControlInterface = domainClass;

			// This class has no Create() for new objects; instances come only from existing
			// records loaded here.
			if (dataControlInterface.Create(payloadCache, record.Current) == false)
			{
				// The failure is logged in SysError and reported to the caller only as null.
				SysError.Add("Failed to create DoSysDatabaseMaintenanceInfo in DoSysDatabaseMaintenanceInfoManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDatabaseMaintenanceInfoManager.gen.cs");
				
                return null;
			}
			DoExternalReferenceService externalReferenceService = new DoExternalReferenceService();
			// The reference service is set before the map so relationship setup can use it.
			dataControlInterface.SetExternalReferenceService(externalReferenceService);

            DoDomainPayloadMap domainPayloadMap = new DoDomainPayloadMap();
			dataControlInterface.PopulateDomainPayloadMap(domainPayloadMap);
			// The map must be populated before relationships are created from it.
			dataControlInterface.CreateInternalRelationships(domainPayloadMap);

			return domainClass;
		}
	}
}
