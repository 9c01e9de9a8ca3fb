/*
 * Reads timber species rows and returns them either as summary domain objects or as raw payloads.
 * The constructor wraps a SysDatabase connection in a BrContext. GetRepository creates the
 * repository on that context the first time it is needed and reuses it afterwards. All four public
 * methods only read and share that single repository through GetRepository.
 */
using System.Linq;
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Common;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	using BELNETEC.BrDR.Payload.Library;
	using BELNETEC.BrDR.Repository.Library;
	using BELNETEC.BrDR.Domain.Library;
	using BELNETEC.BrDR.Domain.Manager.BaseManagers;
	
	// ----------------------------------------------------------------------------
	// Database manager class for DoLibTimberSpeciesSummary domain object class and
	// the AbwLibTimberSpeciesPayload payload record.
	// 
	// This class provides CRUD functions used to retrieve and maintain
	// DoLibTimberSpeciesSummary domain objects from and to the database.
	// ----------------------------------------------------------------------------
	internal class DoLibTimberSpeciesSummaryManagerDatabase : DoLibTimberSpeciesSummaryManager
	{
		#region Database Repositories
		// ------------------------------------------------------------------------
		// Repositories we'll use to read and write from the database
		//
		private BrContext m_BrContext;

        /// <summary>
        /// Null until GetRepository first runs; after that it is the repository every read uses.
        /// </summary>
        private AbwLibTimberSpeciesRepository m_AbwLibTimberSpeciesRepository;

		/// <summary>
		/// Lock object that keeps the lazy creation in GetRepository from building two repositories
		/// under concurrent calls.
		/// </summary>
		private object m_RepoLock = new object();
		#endregion ==========================================

        #region Constructors
		public DoLibTimberSpeciesSummaryManagerDatabase()
		{
			var conn = BELNETEC.BrDR.Sys.Database.SysDatabase.GetConnection();
			// One context per manager, created eagerly even though the repository that uses it is
			// created lazily.
			m_BrContext = new BrContext(conn);
		}
    	#endregion

		#region IDoLibTimberSpeciesSummaryManager Methods
		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibTimberSpeciesSummary object
		//
		public override DoLibTimberSpeciesSummary Retrieve(int iTimberSpeciesId)
		{

            // No null check happens before conversion, so a missing id is handled by whatever
            // CreateDomainSummaryFromPayload does with the read result.
            AbwLibTimberSpeciesPayload payload = GetRepository().Read(iTimberSpeciesId);
			return CreateDomainSummaryFromPayload(payload);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibTimberSpeciesSummary objects
		//
		public override IReadOnlyList<DoLibTimberSpeciesSummary> RetrieveAll()
		{
            IReadOnlyList<AbwLibTimberSpeciesPayload> payloadList = GetRepository().ReadAll();

			List<DoLibTimberSpeciesSummary> doLibTimberSpeciesSummaryList = new List<DoLibTimberSpeciesSummary>();
			foreach (AbwLibTimberSpeciesPayload payload in payloadList)
			{
				DoLibTimberSpeciesSummary doLibTimberSpeciesSummary = CreateDomainSummaryFromPayload(payload);
				// Every conversion result is added unfiltered; an empty read returns an empty
				// read-only list.
				doLibTimberSpeciesSummaryList.Add(doLibTimberSpeciesSummary);
			}

			return doLibTimberSpeciesSummaryList.AsReadOnly();
		}

		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibTimberSpeciesSummary payload
		//
		public override AbwLibTimberSpeciesPayload RetrievePayload(int iTimberSpeciesId)
		{
            // Gives the repository record back without converting it to a summary.
            return GetRepository().Read(iTimberSpeciesId);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibTimberSpeciesSummary payloads
		//
		public override IReadOnlyList<AbwLibTimberSpeciesPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		// ------------------------------------------------------------------------
		// Get the DoLibTimberSpeciesSummary repository
		//
		private AbwLibTimberSpeciesRepository GetRepository()
		{
            // Creation happens inside the lock, so callers on any thread get the same repository
            // instance.
            lock (m_RepoLock)
            {
                if (m_AbwLibTimberSpeciesRepository == null)
                {
                    // The repository receives the shared context and the manager's
                    // OnRepositoryErrorAction.
                    m_AbwLibTimberSpeciesRepository = new AbwLibTimberSpeciesRepository(m_BrContext, OnRepositoryErrorAction);
                }

                return m_AbwLibTimberSpeciesRepository;
            }
		}
		#endregion
	}
}
