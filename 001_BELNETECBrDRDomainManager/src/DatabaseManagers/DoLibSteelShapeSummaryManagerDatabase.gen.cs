/*
 * Reads steel shape library records and returns them either as read-only summary objects or as raw
 * payloads. The constructor builds one database context for the life of the manager. GetRepository
 * creates a single repository on that context the first time it is needed. Every retrieve method
 * after that goes through the same repository instance.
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
	internal class DoLibSteelShapeSummaryManagerDatabase : DoLibSteelShapeSummaryManager
	{
		private BrContext 				m_BrContext;

		private AbwLibStlShapeRepository	m_AbwLibStlShapeRepository;
		private object 					m_RepoLock = new object();

		public DoLibSteelShapeSummaryManagerDatabase()
		{
			var conn = SysDatabase.GetConnection();
			m_BrContext = new BrContext(conn);
		}
		public override DoLibSteelShapeSummary Retrieve(int iStlShapeId)
		{
			AbwLibStlShapePayload payload;

			// The id is passed to the repository as given, and whatever Read returns is handed
			// straight to CreateDomainSummaryFromPayload.
			payload = GetRepository().Read(iStlShapeId);

			return CreateDomainSummaryFromPayload(payload);
		}
		public override IReadOnlyList<DoLibSteelShapeSummary> RetrieveAll()
		{
			IReadOnlyList<AbwLibStlShapePayload> payloads;

			payloads = GetRepository().ReadAll();

			var doLibStlShapeSummaries = new List<DoLibSteelShapeSummary>();

			foreach (var payload in payloads)
			{
				var doLibStlShapeSummary = CreateDomainSummaryFromPayload(payload);
				doLibStlShapeSummaries.Add(doLibStlShapeSummary);
			}

			// AsReadOnly stops callers from adding or removing summaries, and the list is empty
			// when ReadAll returns no payloads.
			return doLibStlShapeSummaries.AsReadOnly();
		}

		public override AbwLibStlShapePayload RetrievePayload(int iStlShapeId)
		{
			return GetRepository().Read(iStlShapeId);
		}

		public override IReadOnlyList<AbwLibStlShapePayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// The repository is created under m_RepoLock on the first call, so threads that make that
		/// first call together still share one instance. Repository errors are reported through
		/// OnRepositoryErrorAction.
		/// </summary>
		private AbwLibStlShapeRepository GetRepository()
		{
			lock (m_RepoLock)
			{
				if (m_AbwLibStlShapeRepository != null)
					return m_AbwLibStlShapeRepository;

				m_AbwLibStlShapeRepository = new AbwLibStlShapeRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwLibStlShapeRepository;
			}
		}
	}
}
