using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers {

	/// <summary>
	/// Abstract base for read-only grading rule agency summaries built straight from payloads
	/// rather than payload caches.
	/// </summary>
	public abstract class DoLibTimberGradingRuleAgencySummaryManager : DoManagerBase {
		/// <summary>
		///     Gets a DoLibTimberGradingRuleAgencySummary from an integer.
		/// </summary>
		/// <returns>DoLibTimberGradingRuleAgencySummary.</returns>
		/// <param name="iTimberGradingRuleAgencyId">the unique id used to look up the instance.</param>
		public abstract DoLibTimberGradingRuleAgencySummary Retrieve( int iTimberGradingRuleAgencyId );

		/// <summary>
		///    Get all DoLibTimberGradingRuleAgencySummary items.
		/// </summary>
		/// <returns>IReadOnlyList of DoLibTimberGradingRuleAgencySummary.</returns>
		public abstract IReadOnlyList<DoLibTimberGradingRuleAgencySummary> RetrieveAll();

		/// <summary>
		///     Gets a database payload from an integer.
		/// </summary>
		/// <returns> AbwLibTimberGradRuleAgncyPayload</returns>
		/// <param name="iTimberGradingRuleAgencyId">the unique id used to look up the instance.</param>
		public abstract AbwLibTimberGradRuleAgncyPayload RetrievePayload( int iTimberGradingRuleAgencyId );

		/// <summary>
		///    Get all database payloads.
		/// </summary>
		/// <returns>IReadOnlyList of AbwLibTimberGradRuleAgncyPayload.</returns>
		public abstract IReadOnlyList<AbwLibTimberGradRuleAgncyPayload> RetrieveAllPayloads();

		/// <summary>
		///    Create a new timber grading rule agency domain summary from a Payload record.
		/// </summary>
		/// <returns>DoLibTimberGradingRuleAgencySummary.</returns>
		/// <param name="payloadBase">The payload to use to create the object.</param>
		protected DoLibTimberGradingRuleAgencySummary CreateDomainSummaryFromPayload(PayloadBase payloadBase) {
			var rDo = new DoLibTimberGradingRuleAgencySummary();

			// The cast throws if the payload is not an AbwLibTimberGradRuleAgncyPayload.
			var rLibTimberGradRuleAgncyPayload = (AbwLibTimberGradRuleAgncyPayload) payloadBase;
			if ( !(( IDoDataControlSummaryObject ) rDo).Create( rLibTimberGradRuleAgncyPayload ) ) {
				SysError.Add("Failed to create  DoLibTimberGradingRuleAgencySummary class in DoLibTimberGradingRuleAgencySummaryManager!");
				return null;
			}
			return rDo;
		}
	}
}
