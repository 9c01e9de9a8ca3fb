/*
 * Returns the tee-beam library view records from the database either as summary domain objects or
 * as the payloads the repository reads. One context on a connection is set up in the constructor,
 * and GetRepository builds the repository from that context and the inherited error callback on
 * first use, so every later read goes through the same instance.
 */
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;
using System.Data;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>Provides search capabilities on the BrDR Database for DoLibPrestressedTeeShapeView.</summary>
    internal class DoLibPrestressedTeeShapeViewSummaryManagerDatabase : DoLibPrestressedTeeShapeViewSummaryManager
    {
        #region Fields	
        private BrContext m_BrContext;
        /// <summary>
        /// Lock object for GetRepository; it keeps concurrent first calls from each creating their
        /// own repository.
        /// </summary>
        private object m_RepoLock = new object();
        private AbwVLibPsTeeBeamRepository m_AbwVLibPsTeeBeamRepository;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DoLibPrestressedTeeShapeViewSummaryManagerDatabase() : base()
        {
            IDbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        #endregion

        #region Methods

        /// <summary>Retrieves all AbwVLibPsTeeBeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<DoLibPrestressedTeeShapeViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVLibPsTeeBeamPayload> payloads = GetRepository().ReadAll();
            List<DoLibPrestressedTeeShapeViewSummary> doPrestressedLibTeeShapeViews = new List<DoLibPrestressedTeeShapeViewSummary>();

            // Conversion is one summary per payload, in read order, with no null filtering, so the
            // count matches the read and an empty read gives an empty list.
            foreach (AbwVLibPsTeeBeamPayload payload in payloads)
            {
                DoLibPrestressedTeeShapeViewSummary doSummary = CreateDomainSummaryFromPayload(payload);
                doPrestressedLibTeeShapeViews.Add(doSummary);
            }

            return doPrestressedLibTeeShapeViews.AsReadOnly();
        }

        /// <summary>Retrieves all AbwVLibPsTeeBeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<AbwVLibPsTeeBeamPayload> RetrieveAllPayloads()
        {
            // Skips conversion and passes the repository's list straight through.
            return GetRepository().ReadAll();
        }
        #endregion

        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsTeeBeamRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwVLibPsTeeBeamRepository != null)
                    return m_AbwVLibPsTeeBeamRepository;

                // Only reached while the field is still null, so this runs at most once per
                // manager.
                m_AbwVLibPsTeeBeamRepository = new AbwVLibPsTeeBeamRepository(m_BrContext, OnRepositoryErrorAction);

                return m_AbwVLibPsTeeBeamRepository;
            }
        }

        #endregion

    }
}
