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
	| DO LIB NAIL SUMMARY MANAGER                                                    
	|                                                                               
	| This class manages DoLibNailSummary instances.
	*/

	internal class DoLibNailSummaryManagerDatabase : BELNETEC.BrDR.Domain.Manager.BaseManagers.DoLibNailSummaryManager
	{

		#region Attributes

		/********
		| LOCALS
		*/

		// Connection reference
		private BrContext m_BrContext;

		// Repositories
		private AbwLibNailRepository m_AbwLibNailRepository;

		// Repository locks
		private object m_RepoLock = new object();

		#endregion
		
		/********************
		| PUBLIC SAVE METHODS
		*/

		#region Public Save Methods

		public DoLibNailSummaryManagerDatabase()
		{
			// Get a connection to the database
			DbConnection conn = SysDatabase.GetConnection();

			// One context per manager instance. The repository created later reuses it.
			m_BrContext = new BrContext(conn);
		}


		// Retrieve from the database by an id.
		public override DoLibNailSummary Retrieve(int iNailId)
		{
			AbwLibNailPayload payload = GetRepository().Read(iNailId);

			return CreateDomainSummaryFromPayload(payload);
		}

		// Retrieve all DoLibNailSummary instances from the database.
		public override IReadOnlyList<DoLibNailSummary> RetrieveAll()
		{
			// Read the payloads from the database.
			IReadOnlyList<AbwLibNailPayload> payloadList = GetRepository().ReadAll();
			List<DoLibNailSummary> DoLibNailSummaryCollection = new List<DoLibNailSummary>();
			// There is no null check here, so whatever CreateDomainSummaryFromPayload returns is
			// added, null included.
			foreach (AbwLibNailPayload payload in payloadList)
			{
				// Pop out the domain component.
				DoLibNailSummary DoLibNailSummary = CreateDomainSummaryFromPayload(payload);
				DoLibNailSummaryCollection.Add(DoLibNailSummary);
			}

			return DoLibNailSummaryCollection.AsReadOnly();
		}

		#endregion
		#region TEMPORARY ACCESSORS

		/*************************
		| TEMPORARY ACCESSOR CODE
		*/

		// Data Component Accessors TEMPORARY - until we figure out how to improve this.  Dependent code relies on these, so don't remove without addressing those spots.
		// PLEASE DON'T USE THESE METHODS - this makes our domain object model leaky, and makes for problmatic dependencies that ultimately need to be removed!

		// Payload Accessors
		public override AbwLibNailPayload RetrievePayload(int iNailId)
		{
			// Returns the raw payload, bypassing domain conversion.
			return GetRepository().Read(iNailId);
		}
		public override IReadOnlyList<AbwLibNailPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}
		#endregion
		#region Repositories

		// Gets the right repository instance for this operation.
		AbwLibNailRepository GetRepository()
		{
			// Lazily builds the single repository for this manager under the lock.
			lock (m_RepoLock)
			{
				if (m_AbwLibNailRepository == null)
				{
					m_AbwLibNailRepository = new AbwLibNailRepository(m_BrContext, new BELNETEC.BrDR.Repository.RepositoryErrorAction(OnRepositoryErrorAction));
				}
				return m_AbwLibNailRepository;
			}
		}
		// -------------------------------------------------------------


		#endregion
	}
}
