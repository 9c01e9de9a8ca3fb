/*
 * Reads every structural tee shape view record and returns the records either as read-only
 * summaries or as raw payloads. The only lookup is by listing; there is no single-record retrieve.
 * The constructor builds the database context, and GetRepository lazily creates one repository on
 * it that both methods share.
 */
using System.Collections.Generic;

using FluentValidation;

using BELNETEC.BrDR.Repository;

using BELNETEC.BrDR.Repository.General;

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

using BELNETEC.BrDR.Domain.General;



namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoLibSteelStructuralTeeShapeViewSummaryManagerDatabase : DoLibSteelStructuralTeeShapeViewSummaryManager
	{
		private BrContext 				m_BrContext;

		private AbwVLibStlStructTeeRepository	m_AbwVLibStlStructTeeRepository;
		private object 					m_RepoLock = new object();

		public DoLibSteelStructuralTeeShapeViewSummaryManagerDatabase()
		{
			var conn = SysDatabase.GetConnection();
			// The connection is fetched once here, so every repository call this manager makes
			// goes through the same context.
			m_BrContext = new BrContext(conn);
		}
		public override IReadOnlyList<DoLibSteelStructuralTeeShapeViewSummary> RetrieveAll()
		{
			IReadOnlyList<AbwVLibStlStructTeePayload> payloads;

			payloads = GetRepository().ReadAll();

			var doLibSteelStructuralTeeViewSummaries = new List<DoLibSteelStructuralTeeShapeViewSummary>();

			foreach (var payload in payloads)
			{
				// Each payload is converted on its own, and every payload that ReadAll returns
				// gives one summary.
				var doLibSteelStructuralTeeViewSummary = CreateDomainSummaryFromPayload(payload);
				doLibSteelStructuralTeeViewSummaries.Add(doLibSteelStructuralTeeViewSummary);
			}

			return doLibSteelStructuralTeeViewSummaries.AsReadOnly();
		}

		public override IReadOnlyList<AbwVLibStlStructTeePayload> RetrieveAllPayloads()
		{
			// Returns the repository's list unchanged, with no conversion, for callers that need
			// the underlying fields.
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// This method checks and creates the repository inside the lock, so the repository is
		/// built once even under concurrent first calls.
		/// </summary>
		private AbwVLibStlStructTeeRepository GetRepository()
		{
			lock (m_RepoLock)
			{
				if (m_AbwVLibStlStructTeeRepository != null)
					return m_AbwVLibStlStructTeeRepository;

				m_AbwVLibStlStructTeeRepository = new AbwVLibStlStructTeeRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwVLibStlStructTeeRepository;
			}
		}
	}
}
