/*
 * Reads the U-beam library view records from the database and returns them as summary domain
 * objects or as raw payloads. The constructor creates a context on a connection once per manager;
 * GetRepository turns that context and the inherited error callback into a repository on the first
 * read and returns the same one for every read after it.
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
    /// <summary>Provides search capabilities on the BrDR Database for DoLibPrestressedUShapeView.</summary>
    internal class DoLibPrestressedUShapeViewSummaryManagerDatabase : DoLibPrestressedUShapeViewSummaryManager
    {
        #region Fields	
        /// <summary>
        /// Fixed in the constructor; the repository captures it when first built.
        /// </summary>
        private BrContext m_BrContext;
        private object m_RepoLock = new object();
        private AbwVLibPsUbeamRepository m_AbwVLibPsUbeamRepository;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DoLibPrestressedUShapeViewSummaryManagerDatabase() : base()
        {
            IDbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        #endregion

        #region Methods

        /// <summary>Retrieves all AbwVLibPsUbeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<DoLibPrestressedUShapeViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVLibPsUbeamPayload> payloads = GetRepository().ReadAll();
            List<DoLibPrestressedUShapeViewSummary> doPrestressedLibUShapeViews = new List<DoLibPrestressedUShapeViewSummary>();

            // Each payload yields one summary, added without checking for null, so the output has
            // as many entries as the read and is empty when the read is.
            foreach (AbwVLibPsUbeamPayload payload in payloads)
            {
                DoLibPrestressedUShapeViewSummary doSummary = CreateDomainSummaryFromPayload(payload);
                doPrestressedLibUShapeViews.Add(doSummary);
            }

            return doPrestressedLibUShapeViews.AsReadOnly();
        }

        /// <summary>Retrieves all AbwVLibPsUbeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<AbwVLibPsUbeamPayload> RetrieveAllPayloads()
        {
            // Returned without conversion, exactly as the repository reads them.
            return GetRepository().ReadAll();
        }
        #endregion

        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsUbeamRepository GetRepository()
        {
            // Holding the lock across the null check and the assignment means two threads calling
            // at once still end up with one shared repository.
            lock (m_RepoLock)
            {
                if (m_AbwVLibPsUbeamRepository != null)
                    return m_AbwVLibPsUbeamRepository;

                m_AbwVLibPsUbeamRepository = new AbwVLibPsUbeamRepository(m_BrContext, OnRepositoryErrorAction);

                return m_AbwVLibPsUbeamRepository;
            }
        }

        #endregion

    }
}
