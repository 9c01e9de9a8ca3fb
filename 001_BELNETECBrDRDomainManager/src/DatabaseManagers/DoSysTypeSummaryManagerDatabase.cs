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
	/// Summary manager for system types. It has no manager cache and reads from the database on
	/// every call.
	/// </summary>
	internal class DoSysTypeSummaryManagerDatabase : DoSysTypeSummaryManager
	{
		private BrContext m_BrContext = null;
		private AbwSysTypeRepository m_AbwSysTypeRepository = null;
		private object m_RepoLock = new object();

		/// <summary>
		/// Use this contructor to use a SummaryManager outside of the Domain Layer.
		/// </summary>
		public DoSysTypeSummaryManagerDatabase()
		{
			// The connection is opened at construction and reused by the single repository.
			DbConnection dbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(dbConnection);
		}

		/// <summary>
		/// Retrieve the DoSysTypeSummary for the given iSysType, from the database.
		/// </summary>
		public override DoSysTypeSummary Retrieve(int iSysType)
		{
			// Retrieve from the database
			AbwSysTypePayload abwSysTypePayload = GetRepository().Read(iSysType);

			// Now create the summary object
			DoSysTypeSummary doSysTypeSummary = CreateDomainSummaryFromPayload(abwSysTypePayload);

			// The result for a missing id depends on how CreateDomainSummaryFromPayload handles
			// the payload.
			return doSysTypeSummary;
		}

		/// <summary>
		/// RetrieveAll() the DoSysTypeSummarys from the database
		/// </summary>
		public override IReadOnlyList<DoSysTypeSummary> RetrieveAll()
		{
			// Retrieve from the database
			IReadOnlyList<AbwSysTypePayload> abwSysTypePayloads = GetRepository().ReadAll();

			List<DoSysTypeSummary> doSysTypeSummaries = new List<DoSysTypeSummary>();
			// Each payload is added as converted, with no early exit.
			foreach (AbwSysTypePayload abwSysTypePayload in abwSysTypePayloads)
			{
				// Now create the summary object
				DoSysTypeSummary doSysTypeSummary = CreateDomainSummaryFromPayload(abwSysTypePayload);
				doSysTypeSummaries.Add(doSysTypeSummary);
			}

			return doSysTypeSummaries.AsReadOnly();
		}

		/// <summary>
		/// Retrieve the AbwSysTypePayload for the given iSysType, from the database.
		/// </summary>
		public override AbwSysTypePayload RetrievePayload(int iSysType)
		{
			// Returns the raw payload, skipping domain conversion.
			return GetRepository().Read(iSysType);
		}

		public override IReadOnlyList<AbwSysTypePayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		/// <summary>
		/// Get the repository to use for the operation
		/// </summary>
		private AbwSysTypeRepository GetRepository()
		{
			// Lazy creation under the lock, so all threads share one repository.
			lock (m_RepoLock)
			{
				if (m_AbwSysTypeRepository != null)
					return m_AbwSysTypeRepository;

				m_AbwSysTypeRepository = new AbwSysTypeRepository(m_BrContext, OnRepositoryErrorAction);
				return m_AbwSysTypeRepository;
			}
		}
	}
}
