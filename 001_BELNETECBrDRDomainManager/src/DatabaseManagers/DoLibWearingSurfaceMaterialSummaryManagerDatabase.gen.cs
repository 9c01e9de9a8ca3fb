/*
 * Reads wearing surface material rows from the database and returns them as summary domain objects
 * or as raw payloads. The constructor opens a connection through SysDatabase and wraps it in a
 * BrContext. On first use, GetRepository builds the repository on that context and caches it for
 * later calls. The four public methods only read, and each obtains the shared repository from
 * GetRepository.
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
	// Database manager class for DoLibWearingSurfaceMaterialSummary domain object
	// class and the AbwLibMatlWearingSurfacePayload payload record.
	// 
	// This class provides CRUD functions used to retrieve and maintain
	// DoLibWearingSurfaceMaterialSummary domain objects from and to the database.
	// ----------------------------------------------------------------------------
	internal class DoLibWearingSurfaceMaterialSummaryManagerDatabase : DoLibWearingSurfaceMaterialSummaryManager
	{
		#region Database Repositories
		// ------------------------------------------------------------------------
		// Repositories we'll use to read and write from the database
		//
		private BrContext m_BrContext;

        /// <summary>
        /// Null until the first GetRepository call; afterwards the one repository used by every
        /// read.
        /// </summary>
        private AbwLibMatlWearingSurfaceRepository m_AbwLibMatlWearingSurfaceRepository;

		/// <summary>
		/// Prevents concurrent first calls to GetRepository from each creating a repository.
		/// </summary>
		private object m_RepoLock = new object();
		#endregion ==========================================

        #region Constructors
		public DoLibWearingSurfaceMaterialSummaryManagerDatabase()
		{
			var conn = BELNETEC.BrDR.Sys.Database.SysDatabase.GetConnection();
			// The context is created once per manager and kept for the repository to use, so all
			// reads share this connection.
			m_BrContext = new BrContext(conn);
		}
    	#endregion

		#region IDoLibWearingSurfaceMaterialSummaryManager Methods
		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibWearingSurfaceMaterialSummary object
		//
		public override DoLibWearingSurfaceMaterialSummary Retrieve(int iLibMatlWearingSurfaceId)
		{

            // The payload is converted without a null check here, leaving the result for an
            // unknown id to CreateDomainSummaryFromPayload.
            AbwLibMatlWearingSurfacePayload payload = GetRepository().Read(iLibMatlWearingSurfaceId);
			return CreateDomainSummaryFromPayload(payload);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibWearingSurfaceMaterialSummary objects
		//
		public override IReadOnlyList<DoLibWearingSurfaceMaterialSummary> RetrieveAll()
		{
            IReadOnlyList<AbwLibMatlWearingSurfacePayload> payloadList = GetRepository().ReadAll();

			List<DoLibWearingSurfaceMaterialSummary> doLibWearingSurfaceMaterialSummaryList = new List<DoLibWearingSurfaceMaterialSummary>();
			foreach (AbwLibMatlWearingSurfacePayload payload in payloadList)
			{
				DoLibWearingSurfaceMaterialSummary doLibWearingSurfaceMaterialSummary = CreateDomainSummaryFromPayload(payload);
				doLibWearingSurfaceMaterialSummaryList.Add(doLibWearingSurfaceMaterialSummary);
			}

			// Returned read-only so callers cannot modify it; with no rows the list is empty
			// rather than null.
			return doLibWearingSurfaceMaterialSummaryList.AsReadOnly();
		}

		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibWearingSurfaceMaterialSummary payload
		//
		public override AbwLibMatlWearingSurfacePayload RetrievePayload(int iLibMatlWearingSurfaceId)
		{
            // Hands back the repository record as read, without building a summary.
            return GetRepository().Read(iLibMatlWearingSurfaceId);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibWearingSurfaceMaterialSummary payloads
		//
		public override IReadOnlyList<AbwLibMatlWearingSurfacePayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		// ------------------------------------------------------------------------
		// Get the DoLibWearingSurfaceMaterialSummary repository
		//
		private AbwLibMatlWearingSurfaceRepository GetRepository()
		{
            // Because the check and the creation happen under the lock, every caller gets the same
            // repository.
            lock (m_RepoLock)
            {
                if (m_AbwLibMatlWearingSurfaceRepository == null)
                {
                    // The shared context and the manager's OnRepositoryErrorAction are passed to
                    // the new repository.
                    m_AbwLibMatlWearingSurfaceRepository = new AbwLibMatlWearingSurfaceRepository(m_BrContext, OnRepositoryErrorAction);
                }

                return m_AbwLibMatlWearingSurfaceRepository;
            }
		}
		#endregion
	}
}
