/*
 * Reads substructure LRFD design setting library records and returns them either as read-only
 * summary objects or as raw payloads. The constructor builds one database context. GetRepository
 * creates a single repository on that context when first called. Every later retrieve uses that
 * repository, so the summaries and the payloads come from the same source.
 */
using System.Collections.Generic;

using FluentValidation;

using BELNETEC.BrDR.Repository;

using BELNETEC.BrDR.Repository.Library;

using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Sys.Log;
using BELNETEC.BrDR.Sys.Error;

using BELNETEC.BrDR.Repository.Import;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Import;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Database;

using BELNETEC.BrDR.Domain.Library;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoLibSubStructLrfdDesignSettingSummaryManagerDatabase : DoLibSubStructLrfdDesignSettingSummaryManager
	{
		private BrContext 				m_BrContext;

		private AbwLibSubLrfdDsgnSettingRepository	m_AbwLibSubLrfdDsgnSettingRepository;
		private object 					m_RepoLock = new object();

		public DoLibSubStructLrfdDesignSettingSummaryManagerDatabase()
		{
			// A new context is built for each manager instance, and nothing here shares it with
			// other managers.
			var conn = SysDatabase.GetConnection();
			m_BrContext = new BrContext(conn);
		}
		public override DoLibSubStructLrfdDesignSettingSummary Retrieve(int iLrfdDesignSettingId)
		{
			AbwLibSubLrfdDsgnSettingPayload payload;

			// The id goes straight to the repository, and its result goes straight to the
			// converter without a null check.
			payload = GetRepository().Read(iLrfdDesignSettingId);

			return CreateDomainSummaryFromPayload(payload);
		}
		public override IReadOnlyList<DoLibSubStructLrfdDesignSettingSummary> RetrieveAll()
		{
			IReadOnlyList<AbwLibSubLrfdDsgnSettingPayload> payloads;

			// If ReadAll returns an empty list, the loop does nothing and an empty read-only list
			// is returned.
			payloads = GetRepository().ReadAll();

			var doLibSubStructLrfdDesignSettingSummaries = new List<DoLibSubStructLrfdDesignSettingSummary>();

			foreach (var payload in payloads)
			{
				var doLibSubStructLrfdDesignSettingSummary = CreateDomainSummaryFromPayload(payload);
				doLibSubStructLrfdDesignSettingSummaries.Add(doLibSubStructLrfdDesignSettingSummary);
			}

			return doLibSubStructLrfdDesignSettingSummaries.AsReadOnly();
		}

		public override AbwLibSubLrfdDsgnSettingPayload RetrievePayload(int iLrfdDesignSettingId)
		{
			// This returns the raw payload for callers that need fields the summary does not
			// carry.
			return GetRepository().Read(iLrfdDesignSettingId);
		}

		public override IReadOnlyList<AbwLibSubLrfdDsgnSettingPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// The repository is built on first use under m_RepoLock and reused afterwards. Concurrent
		/// first callers therefore receive the same instance, and all of them report errors through
		/// OnRepositoryErrorAction.
		/// </summary>
		private AbwLibSubLrfdDsgnSettingRepository GetRepository()
		{
			lock (m_RepoLock)
			{
				if (m_AbwLibSubLrfdDsgnSettingRepository != null)
					return m_AbwLibSubLrfdDsgnSettingRepository;

				m_AbwLibSubLrfdDsgnSettingRepository = new AbwLibSubLrfdDsgnSettingRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwLibSubLrfdDsgnSettingRepository;
			}
		}
	}
}
