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
	/// Holds SysAnalysisModule related functions that manipulates DoSysAnalysisModuleSummary object 
	/// </summary>
	public abstract class DoSysAnalysisModuleSummaryManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysAnalysisModuleSummary that matches the given guid.
		/// </summary>
		/// <param name="sModuleGuid">String specifying the module guid to be queried on.</param>
		/// <returns>DoSysAnalysisModuleSummary with the specified guid if it was found.  Otherwise, null.</returns>
		public abstract DoSysAnalysisModuleSummary Retrieve(string sModuleGuid);

		/// <summary>
		/// Retrieves all DoSysAnalysisModule objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysAnalysisModuleSummary objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysAnalysisModuleSummary> RetrieveAll();
		
		/// <summary>
		/// Retrieves AbwSysAnalysisModulePayload that matches the given guid.
		/// </summary>
		/// <param name="sModuleGuid">String specifying the module guid to be queried on.</param>
		/// <returns>AbwSysAnalysisModulePayload with the specified guid if it was found.  Otherwise, null.</returns>
		public abstract AbwSysAnalysisModulePayload RetrievePayload(string sModuleGuid);

		/// <summary>
		/// Retrieves all AbwSysAnalysisModulePayload objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of AbwSysAnalysisModulePayload objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<AbwSysAnalysisModulePayload> RetrieveAllPayloads();
		
		/// <summary>
		/// Helper function takes a payload, creates Domain DoSysAnalysisModuleSummary object with whatever is available.
		/// </summary>
		/// <param name="payloadBase">Payload to create DoSysAnalysisModule from.  </param>
		/// <returns>Domain DoSysAnalysisModuleSummary object that contains everything that could be created with the available data.</returns>
		protected DoSysAnalysisModuleSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			// The summary object is built first so there is something to return even when Create
			// fails.
			DoSysAnalysisModuleSummary domainClass = new DoSysAnalysisModuleSummary();
			IDoDataControlSummaryObject summaryInterface = domainClass;
					
			// The cast throws InvalidCastException for a payload of another type.
			AbwSysAnalysisModulePayload payload = (AbwSysAnalysisModulePayload)(payloadBase);

			// Failure is logged but not returned; execution continues to the return.
			if (summaryInterface.Create(payload) == false)
			{
				SysError.Add("Failed to create  DoSysAnalysisModuleSummary class in DoSysAnalysisModuleSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleSummaryManager.gen.cs");
				return null;
				
			}

			return domainClass;
		}
	}
}
