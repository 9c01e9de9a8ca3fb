/*
 * Reads weld material library records through an AbwLibMatlWeldRepository built over a BrContext,
 * rather than through the repository cache. It returns them either as DoLibWeldMaterialSummary
 * objects or as raw payloads. The constructor creates the context from the SysDatabase connection.
 * GetRepository lazily builds a single repository over that context, and all four read methods
 * share it. No retrieve hooks or security checks take part in any of these reads.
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


    internal class DoLibWeldMaterialSummaryManagerDatabase : DoLibWeldMaterialSummaryManager
    {
        #region private variables
        /// <summary>
        /// Built once in the constructor and then reused by the repository for every read.
        /// </summary>
        private BrContext m_BrContext;
        private AbwLibMatlWeldRepository m_AbwLibMatlWeldRepository;
        private object m_RepoLock = new object();
        #endregion

        #region constructor
        /// <summary>
        /// Obtains the connection and builds the context at construction time, before any read is
        /// requested.
        /// </summary>
        public DoLibWeldMaterialSummaryManagerDatabase() : base()
        {
            System.Data.Common.DbConnection conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Whatever Read returns for the id, null included, is passed unchanged to
        /// CreateDomainSummaryFromPayload, which determines the result.
        /// </summary>
        public override DoLibWeldMaterialSummary Retrieve(int iLibMatlWeldId)
        {
            AbwLibMatlWeldPayload payload = GetRepository().Read(iLibMatlWeldId);
 
            DoLibWeldMaterialSummary _doLibWeldMaterial = CreateDomainSummaryFromPayload(payload);

            return _doLibWeldMaterial;
        }

        /// <summary>
        /// Builds one summary for each payload, in the order ReadAll returns them. Every result is
        /// added without a null check, so the list length always equals the payload count.
        /// </summary>
        public override IReadOnlyList<DoLibWeldMaterialSummary> RetrieveAll()
        {

            IReadOnlyList<AbwLibMatlWeldPayload> payloads = GetRepository().ReadAll();

            List<DoLibWeldMaterialSummary> list = new List<DoLibWeldMaterialSummary>();

            foreach (var payload in payloads)
            {
                DoLibWeldMaterialSummary _doLibWeldMaterial = CreateDomainSummaryFromPayload(payload);

                list.Add(_doLibWeldMaterial);
            }

           return list.AsReadOnly();
        }

        /// <summary>
        /// Returns the payload itself, without building a summary from it.
        /// </summary>
        public override AbwLibMatlWeldPayload RetrievePayload(int iLibMatlWeldId)
        {
            
            AbwLibMatlWeldPayload payload = GetRepository().Read(iLibMatlWeldId);

            return payload;
        }

        /// <summary>
        /// Returns the repository's list directly, with no conversion or copying.
        /// </summary>
        public override IReadOnlyList<AbwLibMatlWeldPayload> RetrieveAllPayloads()
        {
            IReadOnlyList<AbwLibMatlWeldPayload> payloads = GetRepository().ReadAll();

            return payloads;
        }

        #endregion

        #region private methods
        /// <summary>
        /// Creates the repository under m_RepoLock on the first call, passing it the shared context
        /// and the base class's OnRepositoryErrorAction. Later calls return the same instance.
        /// </summary>
        private AbwLibMatlWeldRepository GetRepository()
        {
            lock(m_RepoLock)
            {
                
                if (m_AbwLibMatlWeldRepository != null)
                {
                    
                    return m_AbwLibMatlWeldRepository;
                }

                m_AbwLibMatlWeldRepository = new AbwLibMatlWeldRepository(m_BrContext, OnRepositoryErrorAction);
                
                return m_AbwLibMatlWeldRepository;
            }
        }
        #endregion
    }
}
