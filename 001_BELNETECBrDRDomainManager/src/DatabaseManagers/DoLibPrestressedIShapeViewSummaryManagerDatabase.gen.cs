/*
 * Lists the I-beam library view records from the database, either converted into summary domain
 * objects or handed back as the repository's payloads. A context built on a connection in the
 * constructor stays fixed for the manager's life; GetRepository creates the repository from it and
 * the inherited error callback the first time either read method runs, then returns that same
 * instance.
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
    /// <summary>Provides search capabilities on the BrDR Database for DoLibPrestressedIShapeView.</summary>
    internal class DoLibPrestressedIShapeViewSummaryManagerDatabase : DoLibPrestressedIShapeViewSummaryManager
    {
        #region Fields	
        /// <summary>
        /// Assigned only in the constructor and captured by the repository when it is first built.
        /// </summary>
        private BrContext m_BrContext;
        private object m_RepoLock = new object();
        private AbwVLibPsIbeamRepository m_AbwVLibPsIbeamRepository;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DoLibPrestressedIShapeViewSummaryManagerDatabase() : base()
        {
            IDbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        #endregion

        #region Methods

        /// <summary>Retrieves all AbwVLibPsIbeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<DoLibPrestressedIShapeViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVLibPsIbeamPayload> payloads = GetRepository().ReadAll();
            List<DoLibPrestressedIShapeViewSummary> doPrestressedLibIShapeViews = new List<DoLibPrestressedIShapeViewSummary>();

            foreach (AbwVLibPsIbeamPayload payload in payloads)
            {
                // Each payload maps to one summary in read order and is added without a null
                // check; zero payloads give an empty list.
                DoLibPrestressedIShapeViewSummary doSummary = CreateDomainSummaryFromPayload(payload);
                doPrestressedLibIShapeViews.Add(doSummary);
            }

            return doPrestressedLibIShapeViews.AsReadOnly();
        }

        /// <summary>Retrieves all AbwVLibPsIbeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<AbwVLibPsIbeamPayload> RetrieveAllPayloads()
        {
            // No conversion here: callers get the payloads exactly as the repository returns them.
            return GetRepository().ReadAll();
        }
        #endregion

        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsIbeamRepository GetRepository()
        {
            // The lock makes the check and the creation one step, so concurrent first callers
            // share a single repository.
            lock (m_RepoLock)
            {
                if (m_AbwVLibPsIbeamRepository != null)
                    return m_AbwVLibPsIbeamRepository;

                m_AbwVLibPsIbeamRepository = new AbwVLibPsIbeamRepository(m_BrContext, OnRepositoryErrorAction);

                return m_AbwVLibPsIbeamRepository;
            }
        }

        #endregion

    }
}
