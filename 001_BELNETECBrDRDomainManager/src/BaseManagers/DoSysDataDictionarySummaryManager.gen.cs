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
	/// Summary manager class
	/// </summary>
	public abstract class DoSysDataDictionarySummaryManager
        : DoManagerBase
    {
		/// <summary>
		/// Retrieves DoSysDataDictionary that matches the given primary keys.
		/// </summary>
		/// <param name="sTableName">String specifying the table name to be queried on.</param>
		/// <param name="sAttributeName">String specifying the attribute name to be queried on.</param>
		/// <returns>DoSysDataDictionarySummary with the specified primary keys if it was found.  Otherwise, null.</returns>
		public abstract DoSysDataDictionarySummary Retrieve(string sTableName, string sAttributeName);

		/// <summary>
		/// Retrieves all DoSysDataDictionary objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of DoSysDataDictionarySummary objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<DoSysDataDictionarySummary> RetrieveAll();
		
		/// <summary>
		/// Retrieves AbwSysDataDictionaryPayload that matches the given primary keys.
		/// </summary>
		/// <param name="sTableName">String specifying the table name to be queried on.</param>
		/// <param name="sAttributeName">String specifying the attribute name to be queried on.</param>
		/// <returns>AbwSysDataDictionaryPayload with the specified primary keys if it was found.  Otherwise, null.</returns>
		public abstract AbwSysDataDictionaryPayload RetrievePayload(string sTableName, string sAttributeName);

		/// <summary>
		/// Retrieves all AbwSysDataDictionaryPayload objects in the database.
		/// </summary>
		/// <returns>read only IReadOnlyList of AbwSysDataDictionaryPayload objects, or null if an error occurs.</returns>
		public abstract IReadOnlyList<AbwSysDataDictionaryPayload> RetrieveAllPayloads();
		
		/// <summary>
		/// Helper function takes a payload, creates Domain DoSysDataDictionarySummary object with whatever is available.
		/// </summary>
		/// <param name="payloadBase">Payload to create DoSysDataDictionary from.  </param>
		/// <returns>Domain DoSysDataDictionarySummary object that contains everything that could be created with the available data.</returns>
		protected DoSysDataDictionarySummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			DoSysDataDictionarySummary domainClass = new DoSysDataDictionarySummary();
			IDoDataControlSummaryObject summaryInterface = domainClass;
					
			// The cast throws InvalidCastException unless a data dictionary payload is passed.
			AbwSysDataDictionaryPayload payload = (AbwSysDataDictionaryPayload)(payloadBase);

			// On failure the error is logged and execution continues to the return.
			if (summaryInterface.Create(payload) == false)
			{
				SysError.Add("Failed to create  DoSysDataDictionarySummary class in DoSysDataDictionarySummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoSysDataDictionarySummaryManager.gen.cs");
				return null;
				
			}

			return domainClass;
		}
	}
}
