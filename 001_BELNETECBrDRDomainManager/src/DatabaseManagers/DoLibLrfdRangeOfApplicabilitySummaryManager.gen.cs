using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;
using System.Data.Common;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/***********************
	| DO LIB LRFD RANGE OF APPLICABILITY SUMMARY MANAGER                                                    
	|                                                                               
	| This class manages DoLibLrfdRangeOfApplicabilitySummary instances.
	*/

	internal class DoLibLrfdRangeOfApplicabilitySummaryManagerDatabase : BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibLrfdRangeOfApplicabilitySummaryManager
	{

		#region Attributes

		/********
		| LOCALS
		*/

		// Connection reference
		private BrContext m_BrContext;

		// Repositories
		private AbwLibLrfdRangeOfAppRepository m_AbwLibLrfdRangeOfAppRepository;

		// Repository locks
		private object m_RepoLock = new object();

		#endregion
		
		/********************
		| PUBLIC SAVE METHODS
		*/

		#region Public Save Methods

		public DoLibLrfdRangeOfApplicabilitySummaryManagerDatabase()
		{
			// Get a connection to the database
			DbConnection conn = SysDatabase.GetConnection();

			// The connection is taken once per manager and held in m_BrContext for the repository
			// built later.
			m_BrContext = new BrContext(conn);
		}


		// Retrieve from the database by an id.
		public override DoLibLrfdRangeOfApplicabilitySummary Retrieve(int iLibLrfdRangeOfAppId)
		{
			AbwLibLrfdRangeOfAppPayload payload = GetRepository().Read(iLibLrfdRangeOfAppId);

			return CreateDomainSummaryFromPayload(payload);
		}

		// Retrieve all DoLibLrfdRangeOfApplicabilitySummary instances from the database.
		public override IReadOnlyList<DoLibLrfdRangeOfApplicabilitySummary> RetrieveAll()
		{
			// Read the payloads from the database.
			IReadOnlyList<AbwLibLrfdRangeOfAppPayload> payloadList = GetRepository().ReadAll();
			List<DoLibLrfdRangeOfApplicabilitySummary> DoLibLrfdRangeOfApplicabilitySummaryCollection = new List<DoLibLrfdRangeOfApplicabilitySummary>();
			// Unlike the cached manager, this loop does no null check, so a summary that fails to
			// convert is added to the list as it comes back.
			foreach (AbwLibLrfdRangeOfAppPayload payload in payloadList)
			{
				// Pop out the domain component.
				DoLibLrfdRangeOfApplicabilitySummary DoLibLrfdRangeOfApplicabilitySummary = CreateDomainSummaryFromPayload(payload);
				DoLibLrfdRangeOfApplicabilitySummaryCollection.Add(DoLibLrfdRangeOfApplicabilitySummary);
			}

			return DoLibLrfdRangeOfApplicabilitySummaryCollection.AsReadOnly();
		}

		#endregion
		#region TEMPORARY ACCESSORS

		/*************************
		| TEMPORARY ACCESSOR CODE
		*/

		// Data Component Accessors TEMPORARY - until we figure out how to improve this.  Dependent code relies on these, so don't remove without addressing those spots.
		// PLEASE DON'T USE THESE METHODS - this makes our domain object model leaky, and makes for problmatic dependencies that ultimately need to be removed!

		// Payload Accessors
		public override AbwLibLrfdRangeOfAppPayload RetrievePayload(int iLibLrfdRangeOfAppId)
		{
			// Gives the raw payload with no domain wrapping and no Pre/PostRetrieve hooks.
			return GetRepository().Read(iLibLrfdRangeOfAppId);
		}
		public override IReadOnlyList<AbwLibLrfdRangeOfAppPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}
		#endregion
		#region Repositories

		// Gets the right repository instance for this operation.
		AbwLibLrfdRangeOfAppRepository GetRepository()
		{
			// The repository is created lazily under this lock and bound to the context built in
			// the constructor.
			lock (m_RepoLock)
			{
				if (m_AbwLibLrfdRangeOfAppRepository == null)
				{
					m_AbwLibLrfdRangeOfAppRepository = new AbwLibLrfdRangeOfAppRepository(m_BrContext, new BELNETEC.BrDR.Repository.RepositoryErrorAction(OnRepositoryErrorAction));
				}
				return m_AbwLibLrfdRangeOfAppRepository;
			}
		}
		// -------------------------------------------------------------


		#endregion
	}
}
