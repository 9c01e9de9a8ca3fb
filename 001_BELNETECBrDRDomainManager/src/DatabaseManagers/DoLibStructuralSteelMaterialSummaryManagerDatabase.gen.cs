/*
 * Reads structural steel material library records and returns them either as read-only summaries
 * or as raw payloads, one at a time or all at once. The constructor builds one database context.
 * GetRepository creates a single repository on that context on first use. All four retrieve
 * methods share that one repository, so they see the same data source.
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
	internal class DoLibStructuralSteelMaterialSummaryManagerDatabase : DoLibStructuralSteelMaterialSummaryManager
	{
		private BrContext 				m_BrContext;

		private AbwLibMatlStlStructuralRepository	m_AbwLibMatlStlStructuralRepository;
		private object 					m_RepoLock = new object();

		public DoLibStructuralSteelMaterialSummaryManagerDatabase()
		{
			// The context is built eagerly here, while the repository that uses it waits until the
			// first retrieve.
			var conn = SysDatabase.GetConnection();
			m_BrContext = new BrContext(conn);
		}
		public override DoLibStructuralSteelMaterialSummary Retrieve(int iStlStructuralId)
		{
			AbwLibMatlStlStructuralPayload payload;

			payload = GetRepository().Read(iStlStructuralId);

			// The payload is not checked here, so CreateDomainSummaryFromPayload receives whatever
			// Read returns for the id.
			return CreateDomainSummaryFromPayload(payload);
		}
		public override IReadOnlyList<DoLibStructuralSteelMaterialSummary> RetrieveAll()
		{
			IReadOnlyList<AbwLibMatlStlStructuralPayload> payloads;

			payloads = GetRepository().ReadAll();

			var doLibStructuralSteelMaterialSummaries = new List<DoLibStructuralSteelMaterialSummary>();

			foreach (var payload in payloads)
			{
				// Each payload becomes one summary in the same order ReadAll returned them, and
				// nothing is filtered out.
				var doLibStructuralSteelMaterialSummary = CreateDomainSummaryFromPayload(payload);
				doLibStructuralSteelMaterialSummaries.Add(doLibStructuralSteelMaterialSummary);
			}

			return doLibStructuralSteelMaterialSummaries.AsReadOnly();
		}

		public override AbwLibMatlStlStructuralPayload RetrievePayload(int iStlStructuralId)
		{
			// This is the same read as Retrieve but without the conversion to a summary.
			return GetRepository().Read(iStlStructuralId);
		}

		public override IReadOnlyList<AbwLibMatlStlStructuralPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// The null check and the assignment sit inside one lock, so two threads on their first
		/// call cannot each build a repository.
		/// </summary>
		private AbwLibMatlStlStructuralRepository GetRepository()
		{
			lock (m_RepoLock)
			{
				if (m_AbwLibMatlStlStructuralRepository != null)
					return m_AbwLibMatlStlStructuralRepository;

				m_AbwLibMatlStlStructuralRepository = new AbwLibMatlStlStructuralRepository(m_BrContext, OnRepositoryErrorAction);

				return m_AbwLibMatlStlStructuralRepository;
			}
		}
	}
}
