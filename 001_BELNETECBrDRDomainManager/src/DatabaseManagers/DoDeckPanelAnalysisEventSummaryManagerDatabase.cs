/*
 * Loads deck panel analysis event records from the database and turns each loaded payload into a
 * DoDeckPanelAnalysisEventSummary using the base class's CreateDomainSummaryFromPayload. The two
 * RetrieveBy overloads take parallel id sequences, check that their lengths match, and join
 * per-tuple filters with OR in batches of up to 20. They run one ReadAllWhere call per batch and
 * convert every collected payload at the end. All reads share one repository, which GetRepository
 * creates under a lock on first use and reuses afterwards.
 */
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.BridgeResults;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	class DoDeckPanelAnalysisEventSummaryManagerDatabase : DoDeckPanelAnalysisEventSummaryManager
	{
		/// <summary>
		/// Built once per manager from the SysDatabase connection, then handed to the repository
		/// when it is created.
		/// </summary>
		private BrContext m_BrContext;
		/// <summary>
		/// Stays null until the first GetRepository call, and is read and set only inside
		/// m_RepoLock.
		/// </summary>
		private AbwDeckPanelAnalysisEventsRepository m_AbwDeckPanelAnalysisEventsRepository;
		private object m_RepoLock = new object();
		public DoDeckPanelAnalysisEventSummaryManagerDatabase()
		{
			var conn = SysDatabase.GetConnection();
			m_BrContext = new BrContext(conn);
		}

		/// <summary>
		/// Position i of each sequence forms one (bridge, event) pair. When the lengths differ, it
		/// records a SysError and returns null. Empty inputs run no query and return an empty list.
		/// </summary>
		public override IReadOnlyList<DoDeckPanelAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable)
		{
			List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
			List<int> eventIdList = new List<int>(eventIdEnumerable);

			if (bridgeIdList.Count != eventIdList.Count)
			{
				SysError.Add($"Invalid arguments passed into {nameof(DoDeckPanelAnalysisEventSummaryManagerDatabase)} {nameof(RetrieveBy)}", nameof(RetrieveBy));
				return null;
			}

			List<AbwDeckPanelAnalysisEventsPayload> modulusPayloads = new List<AbwDeckPanelAnalysisEventsPayload>();
			var repo = GetRepository();

			// Example with 45 pairs: the batches are [0,20), [20,40) and [40,45), so ReadAllWhere
			// runs three times with 20, 20 and 5 clauses.
			int maxQuery = 20;
			int totalQuery = bridgeIdList.Count;
			// Only the inner loop advances n, so the outer loop has no increment and starts each
			// batch where the last one stopped.
			for (int n = 0; n < totalQuery;)
			{
				int iEndPoint = Math.Min(totalQuery, n + maxQuery);

				var queryBuilder = new StringBuilder();
				for (; n < iEndPoint; n++)
				{
					int iBridgeId = bridgeIdList[n];
					int iEventId = eventIdList[n];

					var whereClause = GetWhereClause(iBridgeId, iEventId);

					// The last clause in a batch gets no trailing OR. For pairs (1,7) and (2,8)
					// the filter is "(bridge_id = 1 AND event_id = 7) OR (bridge_id = 2 AND
					// event_id = 8)".
					if (n < iEndPoint - 1)
						queryBuilder.Append("(" + whereClause + ") OR ");
					else
						queryBuilder.Append("(" + whereClause + ")");
				}

				var tempPayloads = repo.ReadAllWhere(queryBuilder.ToString());
				modulusPayloads.AddRange(tempPayloads);
			}

			List<DoDeckPanelAnalysisEventSummary> DeckPanelAnalysisEventSummaryDomains = new List<DoDeckPanelAnalysisEventSummary>();
			foreach (var payload in modulusPayloads)
			{
				var domain = CreateDomainSummaryFromPayload(payload);
				// If any payload fails to convert, the whole call returns null and discards the
				// summaries built so far.
				if (domain == null)
					return null;

				DeckPanelAnalysisEventSummaryDomains.Add(domain);
			}

			return DeckPanelAnalysisEventSummaryDomains.AsReadOnly();
		}

		/// <summary>
		/// Works like the two-key overload, but each tuple also matches struct_def_id, and all
		/// three sequences must have the same length.
		/// </summary>
		public override IReadOnlyList<DoDeckPanelAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable)
		{
			List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
			List<int> structIdList = new List<int>(structDefIdEnumerable);
			List<int> eventIdList = new List<int>(eventIdEnumerable);

			if (bridgeIdList.Count != structIdList.Count || bridgeIdList.Count != eventIdList.Count)
			{
				SysError.Add($"Invalid arguments passed into {nameof(DoDeckPanelAnalysisEventSummaryManagerDatabase)} {nameof(RetrieveBy)}", nameof(RetrieveBy));
				return null;
			}

			List<AbwDeckPanelAnalysisEventsPayload> modulusPayloads = new List<AbwDeckPanelAnalysisEventsPayload>();
			var repo = GetRepository();

			int maxQuery = 20;
			int totalQuery = bridgeIdList.Count;
			for (int n = 0; n < totalQuery;)
			{
				int iEndPoint = Math.Min(totalQuery, n + maxQuery);

				var queryBuilder = new StringBuilder();
				for (; n < iEndPoint; n++)
				{
					int iBridgeId = bridgeIdList[n];
					int iStructId = structIdList[n];
					int iEventId = eventIdList[n];

					var whereClause = GetWhereClause(iBridgeId, iStructId, iEventId);

					if (n < iEndPoint - 1)
						queryBuilder.Append("(" + whereClause + ") OR ");
					else
						queryBuilder.Append("(" + whereClause + ")");
				}

				var tempPayloads = repo.ReadAllWhere(queryBuilder.ToString());
				modulusPayloads.AddRange(tempPayloads);
			}

			List<DoDeckPanelAnalysisEventSummary> DeckPanelAnalysisEventSummaryDomains = new List<DoDeckPanelAnalysisEventSummary>();
			foreach (var payload in modulusPayloads)
			{
				var domain = CreateDomainSummaryFromPayload(payload);
				if (domain == null)
					return null;

				DeckPanelAnalysisEventSummaryDomains.Add(domain);
			}

			return DeckPanelAnalysisEventSummaryDomains.AsReadOnly();
		}

		private string GetWhereClause(int iBridgeId, int iEventId)
		{
			return $"bridge_id = {iBridgeId} AND event_id = {iEventId}";
		}
		private string GetWhereClause(int iBridgeId, int iStructDefId, int iEventId)
		{
			return $"bridge_id = {iBridgeId} AND struct_def_id = {iStructDefId} AND event_id = {iEventId}";
		}

		/// <summary>
		/// Reads one row by id and returns the result of converting it.
		/// </summary>
		public override DoDeckPanelAnalysisEventSummary Retrieve(int iDeckPanelAnalysisEventId)
		{
			var deckPanelAnalysisEventPayload = GetRepository().Read(iDeckPanelAnalysisEventId);
			return CreateDomainSummaryFromPayload(deckPanelAnalysisEventPayload);
		}
		/// <summary>
		/// Adds each converted item as it comes back, without the null check that RetrieveBy
		/// applies.
		/// </summary>
		public override IReadOnlyList<DoDeckPanelAnalysisEventSummary> RetrieveAll()
		{
			var deckPanelAnalysisEventPayloads = GetRepository().ReadAll();
			var deckPanelAnalysisEventSummaryDomains = new List<DoDeckPanelAnalysisEventSummary>();
			foreach (var payload in deckPanelAnalysisEventPayloads)
			{
				var domain = CreateDomainSummaryFromPayload(payload);
				deckPanelAnalysisEventSummaryDomains.Add(domain);
			}

			return deckPanelAnalysisEventSummaryDomains.AsReadOnly();
		}

		/// <summary>
		/// Returns the repository payload as read, with no domain conversion.
		/// </summary>
		public override AbwDeckPanelAnalysisEventsPayload RetrievePayload(int iDeckPanelAnalysisEventId)
		{
			return GetRepository().Read(iDeckPanelAnalysisEventId);
		}

		public override IReadOnlyList<AbwDeckPanelAnalysisEventsPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		private AbwDeckPanelAnalysisEventsRepository GetRepository()
		{
			// The lock ensures that concurrent first callers share a single repository instance
			// instead of each creating one.
			lock (m_RepoLock)
			{
				if (m_AbwDeckPanelAnalysisEventsRepository != null)
					return m_AbwDeckPanelAnalysisEventsRepository;

				m_AbwDeckPanelAnalysisEventsRepository = new AbwDeckPanelAnalysisEventsRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwDeckPanelAnalysisEventsRepository;
			}
		}
	}
}
