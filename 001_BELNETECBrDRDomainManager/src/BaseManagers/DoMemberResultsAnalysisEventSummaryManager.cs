using System.Collections.Generic;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	/// <summary>
	/// Manager class to contain collection of Domain Member Results Analysis Event Summary.
	/// </summary>
	public abstract class DoMemberResultsAnalysisEventSummaryManager : DoManagerBase
	{
		#region Retrieve

		/// <summary>
		/// The RetrieveBy overloads filter by bridge ids, then optionally by event ids, and the
		/// three-list form also filters by structure definition ids.
		/// </summary>
		public abstract IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable);

		public abstract IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
			 IEnumerable<int> eventIdEnumerable);

		public abstract IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
			 IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable);

		/// <summary>
		/// Retrieve Member Results Analysis Event Summary specified by surrogate id.
		/// </summary>
		/// <param name="iSpngMbrAltEventId">surrogate id specifying member alternative event</param>
		/// <returns>Domain Member Results Analysis Event Summary if found; otherwise null</returns>
		public abstract DoMemberResultsAnalysisEventSummary Retrieve(int iSpngMbrAltEventId);

		/// <summary>
		/// Retrieve all Member Results Analysis Event Summary.
		/// </summary>
		/// <returns>Enumeration of all Domain Member Results Analysis Event Summary</returns>
		public abstract IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveAll();

		/// <summary>
		/// The payload retrievals return raw payloads rather than domain summaries;
		/// CreateDomainSummaryFromPayload turns them into domain objects.
		/// </summary>
		public abstract AbwSpngMbrAltEventsPayload RetrievePayload(int iSpngMbrAltEventId);

		public abstract IReadOnlyList<AbwSpngMbrAltEventsPayload> RetrieveAllPayloads();

		#endregion

		#region Create from Payload 

		/// <summary>
		/// The argument must be an AbwSpngMbrAltEventsPayload, or the cast below throws
		/// InvalidCastException.
		/// </summary>
		protected DoMemberResultsAnalysisEventSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
		{
			// create domain from database values
			var doMemberResultsAnalysisEventSummary = new DoMemberResultsAnalysisEventSummary();

			AbwSpngMbrAltEventsPayload aPayload = (AbwSpngMbrAltEventsPayload)payloadBase;

			// Goes through the summary data-control interface, which takes a payload rather than a
			// cache and a current record.
			if (!((IDoDataControlSummaryObject)doMemberResultsAnalysisEventSummary).Create(aPayload))
			{
				SysError.Add("Failed to create  DoMemberResultsAnalysisEventSummary class in DoMemberResultsAnalysisEventSummaryManager!");
				return null;
			}

			return doMemberResultsAnalysisEventSummary;
		}

		#endregion

	}

}
