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
	/// Summary manager for unit tolerances. It has no manager cache, so each call reads from the
	/// database.
	/// </summary>
	internal class DoSysUnitToleranceSummaryManagerDatabase : DoSysUnitToleranceSummaryManager
	{
		private BrContext m_BrContext = null;
		private AbwUnitToleranceRepository m_AbwUnitToleranceRepository = null;
		private object m_RepoLock = new object();

		/// <summary>
		/// Use this contructor to use a SummaryManager outside of the Domain Layer.
		/// </summary>
		public DoSysUnitToleranceSummaryManagerDatabase()
		{
			// The connection is taken at construction and shared by every repository call on this
			// instance.
			DbConnection dbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(dbConnection);
		}

		/// <summary>
		/// Retrieve the DoSysUnitToleranceSummary for the given iUnitToleranceId, from the database.
		/// </summary>
		public override DoSysUnitToleranceSummary Retrieve(int iUnitToleranceId)
		{
			// Retrieve from the database
			AbwUnitTolerancePayload abwUnitTolerancePayload = GetRepository().Read(iUnitToleranceId);

			// Now create the summary object
			DoSysUnitToleranceSummary doSysUnitToleranceSummary = CreateDomainSummaryFromPayload(abwUnitTolerancePayload);

			// The result for a missing id depends on how CreateDomainSummaryFromPayload handles
			// the payload.
			return doSysUnitToleranceSummary;
		}

		/// <summary>
		/// RetrieveAll() the DoSysUnitToleranceSummarys from the database
		/// </summary>
		public override IReadOnlyList<DoSysUnitToleranceSummary> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwUnitTolerancePayload> abwUnitTolerancePayloads = GetRepository().ReadAll();

			List<DoSysUnitToleranceSummary> doSysUnitToleranceSummaries = new List<DoSysUnitToleranceSummary>();
			// Every payload is converted and added, and nothing aborts the loop.
			foreach (AbwUnitTolerancePayload abwUnitTolerancePayload in abwUnitTolerancePayloads)
			{
				// Now create the summary object
				DoSysUnitToleranceSummary doSysUnitToleranceSummary = CreateDomainSummaryFromPayload(abwUnitTolerancePayload);
				doSysUnitToleranceSummaries.Add(doSysUnitToleranceSummary);
			}

			return doSysUnitToleranceSummaries.AsReadOnly();
		}

		/// <summary>
		/// Retrieve the AbwUnitTolerancePayload for the given iUnitToleranceId, from the database.
		/// </summary>
		public override AbwUnitTolerancePayload RetrievePayload(int iUnitToleranceId)
		{
			// Returns the raw tolerance payload without building a summary.
			return GetRepository().Read(iUnitToleranceId);
		}

		public override IReadOnlyList<AbwUnitTolerancePayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// Get the repository to use for the operation
		/// </summary>
		private AbwUnitToleranceRepository GetRepository()
		{
			// The repository is created once under the lock, so concurrent first calls share it.
			lock (m_RepoLock)
			{
				if (m_AbwUnitToleranceRepository != null)
					return m_AbwUnitToleranceRepository;

				m_AbwUnitToleranceRepository = new AbwUnitToleranceRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwUnitToleranceRepository;
			}
		}
	}
}
