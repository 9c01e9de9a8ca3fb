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
	/// Holds SysDatabaseInfo related functions that manipulates DoSysDatabaseInfoSummary object 
	/// </summary>
	public abstract class DoSysDatabaseInfoSummaryManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves all DoSysDatabaseInfo objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysDatabaseInfoSummary objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysDatabaseInfoSummary> RetrieveAll();
		
		/// <summary>
		/// Retrieves all AbwSysDatabasePayload objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of AbwSysDatabasePayload objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<AbwSysDatabasePayload> RetrieveAllPayloads();
		
		/// <summary>
		/// Helper function takes a payload, creates Domain DoSysDatabaseInfoSummary object with whatever is available.
		/// </summary>
		/// <param name="payloadBase">Payload to create DoSysDatabaseInfo from.  </param>
		/// <returns>Domain DoSysDatabaseInfoSummary object that contains everything that could be created with the available data.</returns>
		protected DoSysDatabaseInfoSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			// The summary exists before Create runs, so the method always returns an object.
			DoSysDatabaseInfoSummary domainClass = new DoSysDatabaseInfoSummary();
			IDoDataControlSummaryObject summaryInterface = domainClass;
					
			// The cast throws InvalidCastException for a payload that is not a database payload.
			AbwSysDatabasePayload payload = (AbwSysDatabasePayload)(payloadBase);

			if (summaryInterface.Create(payload) == false)
			{
				SysError.Add("Failed to create  DoSysDatabaseInfoSummary class in DoSysDatabaseInfoSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDatabaseInfoSummaryManager.gen.cs");
				return null;
				
			}

			return domainClass;
		}
	}
}
