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
	/// Holds SysAnalysisModuleFeature related functions that manipulates DoSysAnalysisModuleFeatureSummary object 
	/// </summary>
	public abstract class DoSysAnalysisModuleFeatureSummaryManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysAnalysisModuleFeatureSummary that matches the given id.
		/// </summary>
		/// <param name="iModuleFeatureId">Integer specifying the module feature id to be queried on.</param>
		/// <returns>DoSysAnalysisModuleFeatureSummary with the specified id if it was found.  Otherwise, null.</returns>
		public abstract DoSysAnalysisModuleFeatureSummary Retrieve(int iModuleFeatureId);

		/// <summary>
		/// Retrieves all DoSysAnalysisModuleFeature objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysAnalysisModuleFeatureSummary objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysAnalysisModuleFeatureSummary> RetrieveAll();
		
		/// <summary>
		/// Retrieves AbwSysAnalModuleFeaturePayload that matches the given id.
		/// </summary>
		/// <param name="iModuleFeatureId">Integer specifying the module feature id to be queried on.</param>
		/// <returns>AbwSysAnalModuleFeaturePayload with the specified id if it was found.  Otherwise, null.</returns>
		public abstract AbwSysAnalModuleFeaturePayload RetrievePayload(int iModuleFeatureId);

		/// <summary>
		/// Retrieves all AbwSysAnalModuleFeaturePayload objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of AbwSysAnalModuleFeaturePayload objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<AbwSysAnalModuleFeaturePayload> RetrieveAllPayloads();
		
		/// <summary>
		/// Helper function takes a payload, creates Domain DoSysAnalysisModuleFeatureSummary object with whatever is available.
		/// </summary>
		/// <param name="payloadBase">Payload to create DoSysAnalysisModuleFeature from.  </param>
		/// <returns>Domain DoSysAnalysisModuleFeatureSummary object that contains everything that could be created with the available data.</returns>
		protected DoSysAnalysisModuleFeatureSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			// The summary object is created before the payload is cast, so it exists even if
			// Create below fails.
			DoSysAnalysisModuleFeatureSummary domainClass = new DoSysAnalysisModuleFeatureSummary();
			IDoDataControlSummaryObject summaryInterface = domainClass;
					
			// The cast throws InvalidCastException for a payload of another type, and a null
			// payload passes through the cast unchanged.
			AbwSysAnalModuleFeaturePayload payload = (AbwSysAnalModuleFeaturePayload)(payloadBase);

			if (summaryInterface.Create(payload) == false)
			{
				SysError.Add("Failed to create  DoSysAnalysisModuleFeatureSummary class in DoSysAnalysisModuleFeatureSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysAnalysisModuleFeatureSummaryManager.gen.cs");
				return null;
				
			}

			return domainClass;
		}
	}
}
