/*
 * Reads timber size classification rows from the database and turns them into summary domain
 * objects, or hands back the raw payloads unconverted. The constructor wraps a connection from
 * SysDatabase in one BrContext. GetRepository builds the repository on that context on first use,
 * and every read method then shares it. All four public methods only read, and each reaches the
 * database through GetRepository.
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
	// Database manager class for DoLibTimberSizeClassificationSummary domain object
	// class and the AbwLibTimberSizeClassPayload payload record.
	// 
	// This class provides CRUD functions used to retrieve and maintain
	// DoLibTimberSizeClassificationSummary domain objects from and to the database.
	// ----------------------------------------------------------------------------
	internal class DoLibTimberSizeClassificationSummaryManagerDatabase : DoLibTimberSizeClassificationSummaryManager
	{
		#region Database Repositories
		// ------------------------------------------------------------------------
		// Repositories we'll use to read and write from the database
		//
		private BrContext m_BrContext;

        /// <summary>
        /// Stays null until the first GetRepository call, then holds the one repository this
        /// manager uses from then on.
        /// </summary>
        private AbwLibTimberSizeClassRepository m_AbwLibTimberSizeClassRepository;

		/// <summary>
		/// Guards the lazy creation in GetRepository so that two threads calling at once cannot
		/// each build their own repository.
		/// </summary>
		private object m_RepoLock = new object();
		#endregion ==========================================

        #region Constructors
		public DoLibTimberSizeClassificationSummaryManagerDatabase()
		{
			var conn = BELNETEC.BrDR.Sys.Database.SysDatabase.GetConnection();
			// The context is built once per manager here and is later handed to the repository, so
			// every read of this manager goes through this one connection.
			m_BrContext = new BrContext(conn);
		}
    	#endregion

		#region IDoLibTimberSizeClassificationSummaryManager Methods
		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibTimberSizeClassificationSummary object
		//
		public override DoLibTimberSizeClassificationSummary Retrieve(int iTimberSizeClassificationId)
		{

            // The read result goes straight to CreateDomainSummaryFromPayload with no null check
            // here, so that conversion decides what an unknown id yields.
            AbwLibTimberSizeClassPayload payload = GetRepository().Read(iTimberSizeClassificationId);
			return CreateDomainSummaryFromPayload(payload);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibTimberSizeClassificationSummary objects
		//
		public override IReadOnlyList<DoLibTimberSizeClassificationSummary> RetrieveAll()
		{
            IReadOnlyList<AbwLibTimberSizeClassPayload> payloadList = GetRepository().ReadAll();

			List<DoLibTimberSizeClassificationSummary> doLibTimberSizeClassificationSummaryList = new List<DoLibTimberSizeClassificationSummary>();
			foreach (AbwLibTimberSizeClassPayload payload in payloadList)
			{
				DoLibTimberSizeClassificationSummary doLibTimberSizeClassificationSummary = CreateDomainSummaryFromPayload(payload);
				doLibTimberSizeClassificationSummaryList.Add(doLibTimberSizeClassificationSummary);
			}

			// AsReadOnly stops callers from adding or removing items through the returned
			// interface; an empty read gives an empty list, not null.
			return doLibTimberSizeClassificationSummaryList.AsReadOnly();
		}

		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibTimberSizeClassificationSummary payload
		//
		public override AbwLibTimberSizeClassPayload RetrievePayload(int iTimberSizeClassificationId)
		{
            // Returns the repository record without converting it to a summary object.
            return GetRepository().Read(iTimberSizeClassificationId);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibTimberSizeClassificationSummary payloads
		//
		public override IReadOnlyList<AbwLibTimberSizeClassPayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		// ------------------------------------------------------------------------
		// Get the DoLibTimberSizeClassificationSummary repository
		//
		private AbwLibTimberSizeClassRepository GetRepository()
		{
            // The null check and the creation both happen under the lock, so the repository is
            // built once and the same instance is returned on every later call.
            lock (m_RepoLock)
            {
                if (m_AbwLibTimberSizeClassRepository == null)
                {
                    // The repository gets the manager's OnRepositoryErrorAction together with the
                    // shared context.
                    m_AbwLibTimberSizeClassRepository = new AbwLibTimberSizeClassRepository(m_BrContext, OnRepositoryErrorAction);
                }

                return m_AbwLibTimberSizeClassRepository;
            }
		}
		#endregion
	}
}
