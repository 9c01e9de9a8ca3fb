using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Database;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.DomainHelper;
using BELNETEC.BrDR.MathEngine;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Validation;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>Defines a manager abstract base class for library PrestressedIShapeViewSummarys.</summary>
	public abstract class DoLibPrestressedIShapeViewSummaryManager : DoManagerBase
	{
		/// <summary>Retrieves the complete list of DoLibPrestressedIShapeViewSummarys.</summary>
		/// <returns>The list of DoLibPrestressedIShapeViewSummarys.</returns>
		public abstract IReadOnlyList<DoLibPrestressedIShapeViewSummary> RetrieveAll();

		#region Payload support

		/// <summary>
		/// Exposes the raw payloads alongside the domain summaries; no lookup by key is declared
		/// here.
		/// </summary>
		public abstract IReadOnlyList<AbwVLibPsIbeamPayload> RetrieveAllPayloads();
		#endregion


		/// <summary>Convert a payload to a DoLibPrestressedIShapeViewSummary.</summary>
		/// <param name="payloadBase">A payload.</param>
		/// <returns>A domain object.</returns>
		protected DoLibPrestressedIShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			var doLibPrestressedIShapeViewSummary = new DoLibPrestressedIShapeViewSummary();
			// Passing a payload of any other type makes this cast throw InvalidCastException.
			AbwVLibPsIbeamPayload payload = (AbwVLibPsIbeamPayload)payloadBase;
			// Create signals failure by returning false, and that case is logged and turned into a
			// null result.
			if (!doLibPrestressedIShapeViewSummary.Create(payload))
			{
				var message = $@"Failed to create  DoLibPrestressedIShapeViewSummary class in DoLibPrestressedIShapeViewSummaryManager!";
				SysError.Add(message, @"CreateDomainSummaryFromPayload");
				return null;
			}
			return doLibPrestressedIShapeViewSummary;
		}
	}
}
