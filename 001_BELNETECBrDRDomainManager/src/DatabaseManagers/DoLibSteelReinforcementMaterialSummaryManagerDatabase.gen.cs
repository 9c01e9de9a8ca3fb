using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;

using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;

using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	/// <summary>
	/// Read-only summary manager for steel reinforcement materials; it owns a context opened on the
	/// connection obtained at construction.
	/// </summary>
	internal class DoLibSteelReinforcementMaterialSummaryManagerDatabase : DoLibSteelReinforcementMaterialSummaryManager
    {
        #region Constructors

        public DoLibSteelReinforcementMaterialSummaryManagerDatabase()
        {
            // create context
            System.Data.Common.DbConnection connection = SysDatabase.GetConnection();
            // The context is built once per manager and shared by the repository created later in
            // GetRepository.
            m_BrContext = new BrContext(connection);
        }

        #endregion

		#region Overridden Base Class Methods

		public override DoLibSteelReinforcementMaterialSummary Retrieve(int iStlReinfId)
		{
			// read payload
            AbwLibMatlStlReinfPayload payload = GetRepository().Read(iStlReinfId);
			// The payload is passed on even when the read finds nothing, so the null case is left
			// to CreateDomainSummaryFromPayload.
			return CreateDomainSummaryFromPayload(payload);
		}
		
		public override IReadOnlyList<DoLibSteelReinforcementMaterialSummary> RetrieveAll()
		{
			// reads all payloads
			IReadOnlyList<AbwLibMatlStlReinfPayload> payloads = GetRepository().ReadAll();

			// create domain objects
			List<DoLibSteelReinforcementMaterialSummary> oDomains = new List<DoLibSteelReinforcementMaterialSummary>();
			// Unlike the full manager, a summary is added without a null check and no
			// post-retrieve filters run.
			foreach (AbwLibMatlStlReinfPayload payload in payloads)
			{
				// create domain
				DoLibSteelReinforcementMaterialSummary domainObject = CreateDomainSummaryFromPayload(payload);

				// load array
				oDomains.Add(domainObject);
			}
			
			// return domains
			return oDomains.AsReadOnly();
		}

		/// <summary>
		/// Returns the raw payload without building a summary.
		/// </summary>
		public override AbwLibMatlStlReinfPayload RetrievePayload(int iStlReinfId)
		{
			// read payload
            return GetRepository().Read(iStlReinfId);
		}

		public override IReadOnlyList<AbwLibMatlStlReinfPayload> RetrieveAllPayloads()
		{
			// reads all payloads
            return GetRepository().ReadAll();
		}
	
		#endregion
        #region Private Methods

        /// <summary>
		/// Gets the repository.  If the repository can't be gotten then
		/// a default repository is provided.
		/// </summary>
		/// <returns>Repository.</returns>
		private AbwLibMatlStlReinfRepository GetRepository()
		{
            // lock for thread safety - 11/02/2010
            lock (m_RepoLock)
            {
                // if exists return it
                if (m_AbwLibMatlStlReinfRepository != null)
                    return m_AbwLibMatlStlReinfRepository;

                // fall back default repository
                m_AbwLibMatlStlReinfRepository = new AbwLibMatlStlReinfRepository(m_BrContext,
                    new RepositoryErrorAction(this.OnRepositoryErrorAction));

                // return the repository
                return m_AbwLibMatlStlReinfRepository;
            }
		}

        #endregion

		#region Data

        private BrContext m_BrContext = null;
        object m_RepoLock = new object();
        /// <summary>
        /// Created on first use under m_RepoLock so all calls share one repository bound to
        /// m_BrContext.
        /// </summary>
        AbwLibMatlStlReinfRepository m_AbwLibMatlStlReinfRepository = null;

        #endregion
    }  // end of DoLibSteelReinforcementMaterialSummaryManagerDatabase
}  // end of namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
