using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Sys.Database;
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	/// Summary manager for units. It has no manager cache and reads from the database on every
	/// call.
	/// </summary>
	internal class DoSysUnitSummaryManagerDatabase : DoSysUnitSummaryManager
	{
		private BrContext m_BrContext = null;
		private AbwSysUnitRepository m_AbwSysUnitRepository = null;
		private object m_RepoLock = new object();

		/// <summary>
		/// Use this contructor to use a SummaryManager outside of the Domain Layer.
		/// </summary>
		public DoSysUnitSummaryManagerDatabase()
		{
			// The connection is opened at construction and reused through the single repository.
			DbConnection dbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(dbConnection);
		}

		/// <summary>
		/// Retrieve the DoSysUnitSummary for the given iUnitId, from the database.
		/// </summary>
		public override DoSysUnitSummary Retrieve(int iUnitId)
		{
			// Retrieve from the database
			AbwSysUnitPayload abwSysUnitPayload = GetRepository().Read(iUnitId);

			// Now create the summary object
			DoSysUnitSummary doSysUnitSummary = CreateDomainSummaryFromPayload(abwSysUnitPayload);

			// A missing id is handled however CreateDomainSummaryFromPayload treats its input.
			return doSysUnitSummary;
		}

		/// <summary>
		/// RetrieveAll() the DoSysUnitSummarys from the database
		/// </summary>
		public override IReadOnlyList<DoSysUnitSummary> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysUnitPayload> abwSysUnitPayloads = GetRepository().ReadAll();

			List<DoSysUnitSummary> doSysUnitSummaries = new List<DoSysUnitSummary>();
			// Each payload is converted and added, with no early exit.
			foreach (AbwSysUnitPayload abwSysUnitPayload in abwSysUnitPayloads)
			{
				// Now create the summary object
				DoSysUnitSummary doSysUnitSummary = CreateDomainSummaryFromPayload(abwSysUnitPayload);
				doSysUnitSummaries.Add(doSysUnitSummary);
			}

			return doSysUnitSummaries.AsReadOnly();
		}

		/// <summary>
		/// Retrieve the AbwSysUnitPayload for the given iUnitId, from the database.
		/// </summary>
		public override AbwSysUnitPayload RetrievePayload(int iUnitId)
		{
			// Returns the raw payload, skipping conversion.
			return GetRepository().Read(iUnitId);
		}

		public override IReadOnlyList<AbwSysUnitPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// Get the repository to use for the operation
		/// </summary>
		private AbwSysUnitRepository GetRepository()
		{
			// Lazy creation under the lock, bound to the constructor's context.
			lock (m_RepoLock)
			{
				if (m_AbwSysUnitRepository != null)
					return m_AbwSysUnitRepository;

				m_AbwSysUnitRepository = new AbwSysUnitRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwSysUnitRepository;
			}
		}
	}
}
