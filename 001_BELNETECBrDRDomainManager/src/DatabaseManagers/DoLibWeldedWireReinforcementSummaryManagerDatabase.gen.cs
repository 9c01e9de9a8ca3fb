/*
 * Reads welded wire reinforcement library records through an AbwLibWeldedWireReinfRepository built
 * over a BrContext, rather than through the repository cache. It returns them as
 * DoLibWeldedWireReinforcementSummary objects or as raw payloads. The context is created in the
 * constructor from the SysDatabase connection. GetRepository lazily builds one repository on top
 * of that context, and every read method uses it. There are no retrieve hooks, security checks or
 * write operations.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using BELNETEC.BrDR.Sys;
    using BELNETEC.BrDR.Sys.Security;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Database;
    using BELNETEC.BrDR.Sys.Geometry;

    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Payload.Source;

    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Cache;
    using BELNETEC.BrDR.Repository.Library;
    using BELNETEC.BrDR.Repository.Source;

    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Domain.Forwarding.Library;
    using BELNETEC.BrDR.Domain.Source;
    using BELNETEC.BrDR.Domain.Forwarding.Source;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;


    internal class DoLibWeldedWireReinforcementSummaryManagerDatabase : DoLibWeldedWireReinforcementSummaryManager
    {
        #region private variables
        /// <summary>
        /// Created once by the constructor and then used by the repository for all reads.
        /// </summary>
        private BrContext m_BrContext;
        private AbwLibWeldedWireReinfRepository m_AbwLibWeldedWireReinfRepository;
        private object m_RepoLock = new object();
        #endregion

        #region constructor
        /// <summary>
        /// Obtains the connection and builds the context as soon as the manager is constructed,
        /// before any read is asked for.
        /// </summary>
        public DoLibWeldedWireReinforcementSummaryManagerDatabase() : base()
        {
            System.Data.Common.DbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Passes whatever Read returns, null included, unchanged to
        /// CreateDomainSummaryFromPayload, and returns that method's result.
        /// </summary>
        public override DoLibWeldedWireReinforcementSummary Retrieve(int iWeldedWireId)
        {
            AbwLibWeldedWireReinfPayload payload = GetRepository().Read(iWeldedWireId);
 
            DoLibWeldedWireReinforcementSummary _doLibWeldedWireReinforcement = CreateDomainSummaryFromPayload(payload);

            return _doLibWeldedWireReinforcement;
        }

        /// <summary>
        /// Creates one summary for each payload, in the order ReadAll returns them. Every result is
        /// appended without a null check, so the list length always equals the payload count.
        /// </summary>
        public override IReadOnlyList<DoLibWeldedWireReinforcementSummary> RetrieveAll()
        {

            IReadOnlyList<AbwLibWeldedWireReinfPayload> payloads = GetRepository().ReadAll();

            List<DoLibWeldedWireReinforcementSummary> list = new List<DoLibWeldedWireReinforcementSummary>();

            foreach (var payload in payloads)
            {
                DoLibWeldedWireReinforcementSummary _doLibWeldedWireReinforcement = CreateDomainSummaryFromPayload(payload);

                list.Add(_doLibWeldedWireReinforcement);
            }

           return list.AsReadOnly();
        }

        /// <summary>
        /// Returns the repository payload itself, with no summary built from it.
        /// </summary>
        public override AbwLibWeldedWireReinfPayload RetrievePayload(int iWeldedWireId)
        {
            
            AbwLibWeldedWireReinfPayload payload = GetRepository().Read(iWeldedWireId);

            return payload;
        }

        /// <summary>
        /// Hands back the repository's list directly, without converting or copying it.
        /// </summary>
        public override IReadOnlyList<AbwLibWeldedWireReinfPayload> RetrieveAllPayloads()
        {
            IReadOnlyList<AbwLibWeldedWireReinfPayload> payloads = GetRepository().ReadAll();

            return payloads;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Creates the repository under m_RepoLock on the first call, from the shared context and
        /// the base class's OnRepositoryErrorAction. Later calls return the stored instance.
        /// </summary>
        private AbwLibWeldedWireReinfRepository GetRepository()
        {
            lock(m_RepoLock)
            {
                
                if (m_AbwLibWeldedWireReinfRepository != null)
                {
                    
                    return m_AbwLibWeldedWireReinfRepository;
                }

                m_AbwLibWeldedWireReinfRepository = new AbwLibWeldedWireReinfRepository(m_BrContext, OnRepositoryErrorAction);
                
                return m_AbwLibWeldedWireReinfRepository;
            }
        }
        #endregion
    }
}
