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
	/// Summary manager for unit categories. It has no manager cache, so every call goes to the
	/// database.
	/// </summary>
	internal class DoSysUnitCategorySummaryManagerDatabase : DoSysUnitCategorySummaryManager
	{
		private BrContext m_BrContext = null;
		private AbwSysUnitCategoryRepository m_AbwSysUnitCategoryRepository = null;
		private object m_RepoLock = new object();

		/// <summary>
		/// Use this contructor to use a SummaryManager outside of the Domain Layer.
		/// </summary>
		public DoSysUnitCategorySummaryManagerDatabase()
		{
			// The connection is taken at construction and shared by all repository calls on this
			// instance.
			DbConnection dbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(dbConnection);
		}

		/// <summary>
		/// Retrieve the DoSysUnitCategorySummary for the given iCategoryId, from the database.
		/// </summary>
		public override DoSysUnitCategorySummary Retrieve(int iCategoryId)
		{
			// Retrieve from the database
			AbwSysUnitCategoryPayload abwSysUnitCategoryPayload = GetRepository().Read(iCategoryId);

			// Now create the summary object
			DoSysUnitCategorySummary doSysUnitCategorySummary = CreateDomainSummaryFromPayload(abwSysUnitCategoryPayload);

			// The result for a missing id depends on how CreateDomainSummaryFromPayload handles
			// it.
			return doSysUnitCategorySummary;
		}

		/// <summary>
		/// RetrieveAll() the DoSysUnitCategorySummarys from the database
		/// </summary>
		public override IReadOnlyList<DoSysUnitCategorySummary> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysUnitCategoryPayload> abwSysUnitCategoryPayloads = GetRepository().ReadAll();

			List<DoSysUnitCategorySummary> doSysUnitCategorySummaries = new List<DoSysUnitCategorySummary>();
			// Every payload is converted and added, and the loop has no abort path.
			foreach (AbwSysUnitCategoryPayload abwSysUnitCategoryPayload in abwSysUnitCategoryPayloads)
			{
				// Now create the summary object
				DoSysUnitCategorySummary doSysUnitCategorySummary = CreateDomainSummaryFromPayload(abwSysUnitCategoryPayload);
				doSysUnitCategorySummaries.Add(doSysUnitCategorySummary);
			}

			return doSysUnitCategorySummaries.AsReadOnly();
		}

		/// <summary>
		/// Retrieve the AbwSysUnitCategoryPayload for the given iCategoryId, from the database.
		/// </summary>
		public override AbwSysUnitCategoryPayload RetrievePayload(int iCategoryId)
		{
			// Returns the raw payload without building a summary.
			return GetRepository().Read(iCategoryId);
		}

		public override IReadOnlyList<AbwSysUnitCategoryPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// Get the repository to use for the operation
		/// </summary>
		private AbwSysUnitCategoryRepository GetRepository()
		{
			// The repository is created once under the lock, tied to the constructor's context.
			lock (m_RepoLock)
			{
				if (m_AbwSysUnitCategoryRepository != null)
					return m_AbwSysUnitCategoryRepository;

				m_AbwSysUnitCategoryRepository = new AbwSysUnitCategoryRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwSysUnitCategoryRepository;
			}
		}
	}
}
