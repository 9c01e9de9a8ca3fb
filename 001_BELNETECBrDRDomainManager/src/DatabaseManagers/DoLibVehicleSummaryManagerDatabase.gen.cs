/*
 * Reads vehicle rows from the database and returns them as summary domain objects or as
 * unconverted payloads. A BrContext is built over a SysDatabase connection in the constructor. The
 * repository on top of it is created lazily by GetRepository and then reused for every read. None
 * of the four public methods write, and each gets the repository through GetRepository.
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
	// Database manager class for DoLibVehicleSummary domain object class and the
	// AbwLibVehiclePayload payload record.
	// 
	// This class provides CRUD functions used to retrieve and maintain
	// DoLibVehicleSummary domain objects from and to the database.
	// ----------------------------------------------------------------------------
	internal class DoLibVehicleSummaryManagerDatabase : DoLibVehicleSummaryManager
	{
		#region Database Repositories
		// ------------------------------------------------------------------------
		// Repositories we'll use to read and write from the database
		//
		private BrContext m_BrContext;

        /// <summary>
        /// Remains null until GetRepository first needs it, then holds the single shared
        /// repository.
        /// </summary>
        private AbwLibVehicleRepository m_AbwLibVehicleRepository;

		/// <summary>
		/// Guards the check-and-create in GetRepository so concurrent first calls build only one
		/// repository.
		/// </summary>
		private object m_RepoLock = new object();
		#endregion ==========================================

        #region Constructors
		public DoLibVehicleSummaryManagerDatabase()
		{
			var conn = BELNETEC.BrDR.Sys.Database.SysDatabase.GetConnection();
			// The context is created once here and later passed to the repository, tying all reads
			// of this manager to this connection.
			m_BrContext = new BrContext(conn);
		}
    	#endregion

		#region IDoLibVehicleSummaryManager Methods
		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibVehicleSummary object
		//
		public override DoLibVehicleSummary Retrieve(int iVehicleId)
		{

            // The read result goes to CreateDomainSummaryFromPayload without a null check, so the
            // conversion decides the outcome for an unknown id.
            AbwLibVehiclePayload payload = GetRepository().Read(iVehicleId);
			return CreateDomainSummaryFromPayload(payload);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibVehicleSummary objects
		//
		public override IReadOnlyList<DoLibVehicleSummary> RetrieveAll()
		{
            IReadOnlyList<AbwLibVehiclePayload> payloadList = GetRepository().ReadAll();

			List<DoLibVehicleSummary> doLibVehicleSummaryList = new List<DoLibVehicleSummary>();
			foreach (AbwLibVehiclePayload payload in payloadList)
			{
				DoLibVehicleSummary doLibVehicleSummary = CreateDomainSummaryFromPayload(payload);
				doLibVehicleSummaryList.Add(doLibVehicleSummary);
			}

			// Wrapped read-only so the caller cannot change the list; an empty read gives an empty
			// list.
			return doLibVehicleSummaryList.AsReadOnly();
		}

		// ------------------------------------------------------------------------
		// Retrieves the specified DoLibVehicleSummary payload
		//
		public override AbwLibVehiclePayload RetrievePayload(int iVehicleId)
		{
            // Returns the raw repository record with no conversion.
            return GetRepository().Read(iVehicleId);
		}

		// ------------------------------------------------------------------------
		// Retrieves all DoLibVehicleSummary payloads
		//
		public override IReadOnlyList<AbwLibVehiclePayload> RetrieveAllPayloads()
		{
			return GetRepository().ReadAll();
		}

		// ------------------------------------------------------------------------
		// Get the DoLibVehicleSummary repository
		//
		private AbwLibVehicleRepository GetRepository()
		{
            // Holding the lock while testing and assigning means every caller receives the same
            // repository.
            lock (m_RepoLock)
            {
                if (m_AbwLibVehicleRepository == null)
                {
                    // The repository is given the shared context and the manager's error action.
                    m_AbwLibVehicleRepository = new AbwLibVehicleRepository(m_BrContext, OnRepositoryErrorAction);
                }

                return m_AbwLibVehicleRepository;
            }
		}
		#endregion
	}
}
