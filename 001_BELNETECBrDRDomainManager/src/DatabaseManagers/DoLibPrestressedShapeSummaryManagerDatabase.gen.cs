using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;
using System.Data;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>Provides search capabilities on the BrDR Database for DoLibPrestressedShape.</summary>
    internal class DoLibPrestressedShapeSummaryManagerDatabase : DoLibPrestressedShapeSummaryManager
    {
        #region Fields	
        /// <summary>
        /// Context built once in the constructor and shared by the repository created later in
        /// GetRepository.
        /// </summary>
        private BrContext m_BrContext;
        private object m_RepoLock = new object();
        private AbwLibPsShapeRepository m_AbwLibPsShapeRepository;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DoLibPrestressedShapeSummaryManagerDatabase() : base()
        {
            // The connection is obtained at construction, so building this manager touches the
            // database layer even if nothing is read.
            IDbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        #endregion

        #region Methods
        /// <summary>Retrieves the AbwLibPsShapePayload from the database</summary>
        /// <returns> AbwLibPsShapePayload for this Id</returns>
        public override DoLibPrestressedShapeSummary Retrieve(int iPsShapeId)
        {

            // A missing Id gives whatever Read returns, and that is passed to
            // CreateDomainSummaryFromPayload unchecked.
            AbwLibPsShapePayload payload = GetRepository().Read(iPsShapeId);
            return CreateDomainSummaryFromPayload(payload);

        }

        /// <summary>Retrieves all DoLibPrestressedShapeSummary from the database</summary>
        /// <returns>the read only list of all payloads</returns>
        public override IReadOnlyList<DoLibPrestressedShapeSummary> RetrieveAll()
        {
            IReadOnlyList<AbwLibPsShapePayload> payloads = GetRepository().ReadAll();
            List<DoLibPrestressedShapeSummary> doPrestressedLibShapeViews = new List<DoLibPrestressedShapeSummary>();

            foreach (AbwLibPsShapePayload payload in payloads)
            {
                // No PostRetrieve is run on summaries, unlike the full shape manager.
                DoLibPrestressedShapeSummary doSummary = CreateDomainSummaryFromPayload(payload);
                doPrestressedLibShapeViews.Add(doSummary);
            }

            return doPrestressedLibShapeViews.AsReadOnly();
        }

        /// <summary>Retrieve the  AbwLibPsShapePayload for this Id.</summary>
        /// <returns>returns the AbwLibPsShapePayload for this Id</returns>
        public override AbwLibPsShapePayload RetrievePayload(int iPsShapeId)
        {
            // Returns the raw payload with no summary built and no privilege check.
            return GetRepository().Read(iPsShapeId);
        }

        /// <summary>Retrieves all Generic Conc Prestressed Library payloads from the database</summary>
        public override IReadOnlyList<AbwLibPsShapePayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }
        #endregion

        #region Private Methods

        /// <summary>Gets the repository </summary>
        private AbwLibPsShapeRepository GetRepository()
        {
            // The lock stops two threads on first use from each building a repository.
            lock (m_RepoLock)
            {
                if (m_AbwLibPsShapeRepository != null)
                    return m_AbwLibPsShapeRepository;

                m_AbwLibPsShapeRepository = new AbwLibPsShapeRepository(m_BrContext, OnRepositoryErrorAction);


                return m_AbwLibPsShapeRepository;
            }
        }

        #endregion
    }

}
