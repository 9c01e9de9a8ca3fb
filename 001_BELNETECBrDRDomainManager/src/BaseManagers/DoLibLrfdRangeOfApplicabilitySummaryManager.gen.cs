using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Database;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.DomainHelper;
using BELNETEC.BrDR.MathEngine;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Validation;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>Defines a manager abstract base class for library RangeOfApplicabilitySummarys.</summary>
	public abstract class DoLibLrfdRangeOfApplicabilitySummaryManager : DoManagerBase
	{
		/// <summary>Retrieve the desired library object.</summary>
		/// <param name="iLibLrfdRangeOfAppId">The library key.</param>
		/// <returns>The domain object.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public abstract DoLibLrfdRangeOfApplicabilitySummary Retrieve(int iLibLrfdRangeOfAppId);

		/// <summary>Retrieves the complete list of DoLibLrfdRangeOfApplicabilitySummarys.</summary>
		/// <returns>The list of DoLibLrfdRangeOfApplicabilitySummarys.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.</exception>
		public abstract IReadOnlyList<DoLibLrfdRangeOfApplicabilitySummary> RetrieveAll();

		#region Payload support

		/// <summary>
		/// Returns the raw stored record for one key, without turning it into a domain summary.
		/// </summary>
		public abstract AbwLibLrfdRangeOfAppPayload RetrievePayload(int iLibLrfdRangeOfAppId);

		/// <summary>
		/// Returns every stored record as a raw payload; callers needing domain objects pass each
		/// one through CreateDomainSummaryFromPayload.
		/// </summary>
		public abstract IReadOnlyList<AbwLibLrfdRangeOfAppPayload> RetrieveAllPayloads();
		#endregion


		/// <summary>Convert a payload to a DoLibLrfdRangeOfApplicabilitySummary.</summary>
		/// <param name="payloadBase">A payload.</param>
		/// <returns>A domain object.</returns>
		protected DoLibLrfdRangeOfApplicabilitySummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			var doLibLrfdRangeOfApplicabilitySummary = new DoLibLrfdRangeOfApplicabilitySummary();
			// The direct cast throws InvalidCastException if a payload of any other type is
			// passed; callers must supply an AbwLibLrfdRangeOfAppPayload.
			AbwLibLrfdRangeOfAppPayload payload = (AbwLibLrfdRangeOfAppPayload)payloadBase;
			if (!doLibLrfdRangeOfApplicabilitySummary.Create(payload))
			{
				var message = $@"Failed to create  DoLibLrfdRangeOfApplicabilitySummary class in DoLibLrfdRangeOfApplicabilitySummaryManager!";
				SysError.Add(message, @"CreateDomainSummaryFromPayload");
				return null;
			}
			return doLibLrfdRangeOfApplicabilitySummary;
		}
	}
}
