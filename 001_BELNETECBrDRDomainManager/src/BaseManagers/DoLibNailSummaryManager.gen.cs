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
	/// <summary>Defines a manager abstract base class for library NailSummarys.</summary>
	public abstract class DoLibNailSummaryManager : DoManagerBase
	{
		/// <summary>Retrieve the desired library object.</summary>
		/// <param name="iNailId">The library key.</param>
		/// <returns>The domain object.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.An IOException is thrown if
		/// persist file could not be locked for reading.</exception>
		public abstract DoLibNailSummary Retrieve(int iNailId);


		/// <summary>Retrieves the complete list of DoLibNailSummarys.</summary>
		/// <returns>The list of DoLibNailSummarys.</returns>
		/// <exception cref="BELNETEC.BrDR.DomainHelper.MissingFileOrReadLockFailureException">An IOException is thrown if
		/// persist file is missing or contains no data.</exception>
		public abstract IReadOnlyList<DoLibNailSummary> RetrieveAll();

		#region Payload support

		/// <summary>
		/// Returns the raw stored record for one key, not a domain summary.
		/// </summary>
		public abstract AbwLibNailPayload RetrievePayload(int iNailId);

		/// <summary>
		/// Returns all raw records; CreateDomainSummaryFromPayload turns each one into a summary.
		/// </summary>
		public abstract IReadOnlyList<AbwLibNailPayload> RetrieveAllPayloads();
		#endregion


		/// <summary>Convert a payload to a DoLibNailSummary.</summary>
		/// <param name="payloadBase">A payload.</param>
		/// <returns>A domain object.</returns>
		protected DoLibNailSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			var doLibNailSummary = new DoLibNailSummary();
			// The direct cast throws InvalidCastException unless the payload is an
			// AbwLibNailPayload.
			AbwLibNailPayload payload = (AbwLibNailPayload)payloadBase;
			if (!doLibNailSummary.Create(payload))
			{
				var message = $@"Failed to create  DoLibNailSummary class in DoLibNailSummaryManager!";
				SysError.Add(message, @"CreateDomainSummaryFromPayload");
				return null;
			}
			return doLibNailSummary;
		}
	}
}
