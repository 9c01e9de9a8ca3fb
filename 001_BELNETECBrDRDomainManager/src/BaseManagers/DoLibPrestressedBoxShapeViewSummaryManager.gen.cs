/*
 * Declares the contract for a manager that lists prestressed box shape view summaries and their
 * underlying AbwVLibPsBoxBeamPayload records. It also supplies a protected helper that turns one
 * payload into a summary. When that conversion fails, the helper records an error through SysError
 * and returns null instead of throwing.
 */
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
	/// <summary>Defines a manager abstract base class for library PrestressedBoxShapeViewSummarys.</summary>
	public abstract class DoLibPrestressedBoxShapeViewSummaryManager : DoManagerBase
	{
		/// <summary>Retrieves the complete list of DoLibPrestressedBoxShapeViewSummarys.</summary>
		/// <returns>The list of DoLibPrestressedBoxShapeViewSummarys.</returns>
		public abstract IReadOnlyList<DoLibPrestressedBoxShapeViewSummary> RetrieveAll();

		#region Payload support

		public abstract IReadOnlyList<AbwVLibPsBoxBeamPayload> RetrieveAllPayloads();
		#endregion


		/// <summary>Convert a payload to a DoLibPrestressedBoxShapeViewSummary.</summary>
		/// <param name="payloadBase">A payload.</param>
		/// <returns>A domain object.</returns>
		protected DoLibPrestressedBoxShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			var doLibPrestressedBoxShapeViewSummary = new DoLibPrestressedBoxShapeViewSummary();
			// The explicit cast throws InvalidCastException for any other payload type, while a
			// null payloadBase passes through as null.
			AbwVLibPsBoxBeamPayload payload = (AbwVLibPsBoxBeamPayload)payloadBase;
			if (!doLibPrestressedBoxShapeViewSummary.Create(payload))
			{
				var message = $@"Failed to create  DoLibPrestressedBoxShapeViewSummary class in DoLibPrestressedBoxShapeViewSummaryManager!";
				// The method name is passed as the error's context, and callers get null back, so
				// they must check for it.
				SysError.Add(message, @"CreateDomainSummaryFromPayload");
				return null;
			}
			return doLibPrestressedBoxShapeViewSummary;
		}
	}
}
