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
	/// Summary manager for type categories. It has no manager cache, so each call reads from the
	/// database.
	/// </summary>
	internal class DoSysTypeCategorySummaryManagerDatabase : DoSysTypeCategorySummaryManager
	{
		private BrContext m_BrContext = null;
		private AbwSysTypeCategoryRepository m_AbwSysTypeCategoryRepository = null;
		private object m_RepoLock = new object();

		/// <summary>
		/// Use this contructor to use a SummaryManager outside of the Domain Layer.
		/// </summary>
		public DoSysTypeCategorySummaryManagerDatabase()
		{
			// The connection is taken at construction and is shared by all repository calls made
			// through this instance.
			DbConnection dbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(dbConnection);
		}

		/// <summary>
		/// Retrieve the DoSysTypeCategorySummary for the given iCategoryId, from the database.
		/// </summary>
		public override DoSysTypeCategorySummary Retrieve(int iCategoryId)
		{
			// Retrieve from the database
			AbwSysTypeCategoryPayload abwSysTypeCategoryPayload = GetRepository().Read(iCategoryId);

			// Now create the summary object
			DoSysTypeCategorySummary doSysTypeCategorySummary = CreateDomainSummaryFromPayload(abwSysTypeCategoryPayload);

			// A missing id is handled however CreateDomainSummaryFromPayload treats the payload it
			// receives.
			return doSysTypeCategorySummary;
		}

		/// <summary>
		/// RetrieveAll() the DoSysTypeCategorySummarys from the database
		/// </summary>
		public override IReadOnlyList<DoSysTypeCategorySummary> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysTypeCategoryPayload> abwSysTypeCategoryPayloads = GetRepository().ReadAll();

			List<DoSysTypeCategorySummary> doSysTypeCategorySummaries = new List<DoSysTypeCategorySummary>();
			// Every payload is converted and added, and nothing here skips or aborts.
			foreach (AbwSysTypeCategoryPayload abwSysTypeCategoryPayload in abwSysTypeCategoryPayloads)
			{
				// Now create the summary object
				DoSysTypeCategorySummary doSysTypeCategorySummary = CreateDomainSummaryFromPayload(abwSysTypeCategoryPayload);
				doSysTypeCategorySummaries.Add(doSysTypeCategorySummary);
			}

			return doSysTypeCategorySummaries.AsReadOnly();
		}

		/// <summary>
		/// Retrieve the AbwSysTypeCategoryPayload for the given iCategoryId, from the database.
		/// </summary>
		public override AbwSysTypeCategoryPayload RetrievePayload(int iCategoryId)
		{
			// Returns the unconverted payload for callers that need the raw record.
			return GetRepository().Read(iCategoryId);
		}

		public override IReadOnlyList<AbwSysTypeCategoryPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// Get the repository to use for the operation
		/// </summary>
		private AbwSysTypeCategoryRepository GetRepository()
		{
			// Creates the repository once under the lock and binds it to the constructor's
			// context.
			lock (m_RepoLock)
			{
				if (m_AbwSysTypeCategoryRepository != null)
					return m_AbwSysTypeCategoryRepository;

				m_AbwSysTypeCategoryRepository = new AbwSysTypeCategoryRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwSysTypeCategoryRepository;
			}
		}
	}
}
