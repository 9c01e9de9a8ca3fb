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
	/// Summary manager for superstructure stages. It reads straight from the repository with no
	/// manager cache, so every call goes to the database.
	/// </summary>
	internal class DoSysSuperStructStageSummaryManagerDatabase : DoSysSuperStructStageSummaryManager
	{
		private BrContext m_BrContext = null;
		private AbwSysSuperStructStageRepository m_AbwSysSuperStructStageRepository = null;
		private object m_RepoLock = new object();

		/// <summary>
		/// Use this contructor to use a SummaryManager outside of the Domain Layer.
		/// </summary>
		public DoSysSuperStructStageSummaryManagerDatabase()
		{
			// The connection and context are opened when the object is constructed and are shared
			// by every repository call made through this instance.
			DbConnection dbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(dbConnection);
		}

		/// <summary>
		/// Retrieve the DoSysSuperStructStageSummary for the given iStageId, from the database.
		/// </summary>
		public override DoSysSuperStructStageSummary Retrieve(int iStageId)
		{
			// Retrieve from the database
			AbwSysSuperStructStagePayload abwSysSuperStructStagePayload = GetRepository().Read(iStageId);

			// Now create the summary object
			DoSysSuperStructStageSummary doSysSuperStructStageSummary = CreateDomainSummaryFromPayload(abwSysSuperStructStagePayload);

			// Whether a missing id yields null depends on what Read and
			// CreateDomainSummaryFromPayload do with a missing record.
			return doSysSuperStructStageSummary;
		}

		/// <summary>
		/// RetrieveAll() the DoSysSuperStructStageSummarys from the database
		/// </summary>
		public override IReadOnlyList<DoSysSuperStructStageSummary> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysSuperStructStagePayload> abwSysSuperStructStagePayloads = GetRepository().ReadAll();

			List<DoSysSuperStructStageSummary> doSysSuperStructStageSummaries = new List<DoSysSuperStructStageSummary>();
			// Unlike the cached manager, this loop never aborts, so whatever
			// CreateDomainSummaryFromPayload returns is added to the list.
			foreach (AbwSysSuperStructStagePayload abwSysSuperStructStagePayload in abwSysSuperStructStagePayloads)
			{
				// Now create the summary object
				DoSysSuperStructStageSummary doSysSuperStructStageSummary = CreateDomainSummaryFromPayload(abwSysSuperStructStagePayload);
				doSysSuperStructStageSummaries.Add(doSysSuperStructStageSummary);
			}

			return doSysSuperStructStageSummaries.AsReadOnly();
		}

		/// <summary>
		/// Retrieve the AbwSysSuperStructStagePayload for the given iStageId, from the database.
		/// </summary>
		public override AbwSysSuperStructStagePayload RetrievePayload(int iStageId)
		{
			// Returns the raw payload without turning it into a domain object.
			return GetRepository().Read(iStageId);
		}

		public override IReadOnlyList<AbwSysSuperStructStagePayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// Get the repository to use for the operation
		/// </summary>
		private AbwSysSuperStructStageRepository GetRepository()
		{
			// The repository is created once under the lock and bound to the context opened in the
			// constructor.
			lock (m_RepoLock)
			{
				if (m_AbwSysSuperStructStageRepository != null)
					return m_AbwSysSuperStructStageRepository;

				m_AbwSysSuperStructStageRepository = new AbwSysSuperStructStageRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwSysSuperStructStageRepository;
			}
		}
	}
}
