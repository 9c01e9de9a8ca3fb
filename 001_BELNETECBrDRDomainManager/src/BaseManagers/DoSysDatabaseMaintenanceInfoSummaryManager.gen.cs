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
	/// Holds SysDatabaseMaintenanceInfo related functions that manipulates DoSysDatabaseMaintenanceInfoSummary object 
	/// </summary>
	public abstract class DoSysDatabaseMaintenanceInfoSummaryManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysDatabaseMaintenanceInfoSummary that matches the given keyword.
		/// </summary>
		/// <param name="sMaintenanceKeyword">String specifying the maintenance keyword to be queried on.</param>
		/// <returns>DoSysDatabaseMaintenanceInfoSummary with the specified keyword if it was found.  Otherwise, null.</returns>
		public abstract DoSysDatabaseMaintenanceInfoSummary Retrieve(string sMaintenanceKeyword);

		/// <summary>
		/// Retrieves all DoSysDatabaseMaintenanceInfo objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysDatabaseMaintenanceInfoSummary objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysDatabaseMaintenanceInfoSummary> RetrieveAll();
		
		/// <summary>
		/// Retrieves AbwSysDbMaintenancePayload that matches the given keyword.
		/// </summary>
		/// <param name="sMaintenanceKeyword">String specifying the maintenance keyword to be queried on.</param>
		/// <returns>AbwSysDbMaintenancePayload with the specified keyword if it was found.  Otherwise, null.</returns>
		public abstract AbwSysDbMaintenancePayload RetrievePayload(string sMaintenanceKeyword);

		/// <summary>
		/// Retrieves all AbwSysDbMaintenancePayload objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of AbwSysDbMaintenancePayload objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<AbwSysDbMaintenancePayload> RetrieveAllPayloads();
		
		/// <summary>
		/// Helper function takes a payload, creates Domain DoSysDatabaseMaintenanceInfoSummary object with whatever is available.
		/// </summary>
		/// <param name="payloadBase">Payload to create DoSysDatabaseMaintenanceInfo from.  </param>
		/// <returns>Domain DoSysDatabaseMaintenanceInfoSummary object that contains everything that could be created with the available data.</returns>
		protected DoSysDatabaseMaintenanceInfoSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			DoSysDatabaseMaintenanceInfoSummary domainClass = new DoSysDatabaseMaintenanceInfoSummary();
			IDoDataControlSummaryObject summaryInterface = domainClass;
					
			// The cast throws InvalidCastException for a payload of another type.
			AbwSysDbMaintenancePayload payload = (AbwSysDbMaintenancePayload)(payloadBase);

			// Failure is logged only and does not change the return value.
			if (summaryInterface.Create(payload) == false)
			{
				SysError.Add("Failed to create  DoSysDatabaseMaintenanceInfoSummary class in DoSysDatabaseMaintenanceInfoSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDatabaseMaintenanceInfoSummaryManager.gen.cs");
				return null;
				
			}

			return domainClass;
		}
	}
}
