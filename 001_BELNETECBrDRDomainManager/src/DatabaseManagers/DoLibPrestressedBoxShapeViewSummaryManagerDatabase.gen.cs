/*
 * Reads all records of the box-beam library view through one database repository and returns them
 * either as summary domain objects or as the raw payloads. The constructor builds a context on a
 * connection once per manager; both read methods reach the repository through GetRepository, which
 * creates it from that context and the inherited error callback on first use and reuses it
 * afterwards.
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
    /// <summary>Provides search capabilities on the BrDR Database for DoLibPrestressedBoxShapeView.</summary>
    internal class DoLibPrestressedBoxShapeViewSummaryManagerDatabase : DoLibPrestressedBoxShapeViewSummaryManager
    {
        #region Fields	
        private BrContext m_BrContext;
        /// <summary>
        /// Serializes the null check and creation in GetRepository so two threads making the first
        /// call cannot each build a repository.
        /// </summary>
        private object m_RepoLock = new object();
        private AbwVLibPsBoxBeamRepository m_AbwVLibPsBoxBeamRepository;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DoLibPrestressedBoxShapeViewSummaryManagerDatabase() : base()
        {
            IDbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        #endregion

        #region Methods

        /// <summary>Retrieves all AbwVLibPsBoxBeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<DoLibPrestressedBoxShapeViewSummary> RetrieveAll()
        {
            // Payloads are converted one for one in read order, with no null check on the result,
            // so the returned list is as long as the read; an empty read yields an empty list.
            IReadOnlyList<AbwVLibPsBoxBeamPayload> payloads = GetRepository().ReadAll();
            List<DoLibPrestressedBoxShapeViewSummary> doPrestressedLibBoxShapeViews = new List<DoLibPrestressedBoxShapeViewSummary>();

            foreach (AbwVLibPsBoxBeamPayload payload in payloads)
            {
                DoLibPrestressedBoxShapeViewSummary doSummary = CreateDomainSummaryFromPayload(payload);
                doPrestressedLibBoxShapeViews.Add(doSummary);
            }

            // AsReadOnly wraps the list so callers cannot add or remove entries through the
            // returned reference.
            return doPrestressedLibBoxShapeViews.AsReadOnly();
        }

        /// <summary>Retrieves all AbwVLibPsBoxBeamPayload from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<AbwVLibPsBoxBeamPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }
        #endregion

        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwVLibPsBoxBeamRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwVLibPsBoxBeamRepository != null)
                    return m_AbwVLibPsBoxBeamRepository;

                m_AbwVLibPsBoxBeamRepository = new AbwVLibPsBoxBeamRepository(m_BrContext, OnRepositoryErrorAction);

                return m_AbwVLibPsBoxBeamRepository;
            }
        }

        #endregion

    }
}
