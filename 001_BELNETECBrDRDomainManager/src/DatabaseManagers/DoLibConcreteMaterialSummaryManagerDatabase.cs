/*
 * Serves read-only concrete material summaries and raw payloads from a repository built on a
 * BrContext. The constructor opens a database connection and wraps it in that context. The first
 * call to GetRepository then creates the repository that every later read on this instance reuses.
 * This manager calls no hooks and checks no privileges.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System;
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Library;
    using BELNETEC.BrDR.Sys.Database;
    
    /// <summary>
    /// Manager Database for LibConcreteMaterialSummary
    /// </summary>
    internal class DoLibConcreteMaterialSummaryManagerDatabase : DoLibConcreteMaterialSummaryManager
    {
        /// <summary>
        /// Created in the constructor; the repository built later depends on it.
        /// </summary>
        private BrContext m_BrContext;
        /// <summary>
        /// Null until GetRepository first runs.
        /// </summary>
        private AbwLibMatlConcRepository m_AbwLibMatlConcRepository = null;
        private Object m_RepoLock = new object();

        public DoLibConcreteMaterialSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override DoLibConcreteMaterialSummary Retrieve(int iConcId)
        {
            var payload = this.GetRepository().Read(iConcId);
            // The result of Read goes straight to CreateDomainSummaryFromPayload with no null
            // check when no record matches.
            return this.CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoLibConcreteMaterialSummary> RetrieveAll()
        {
            var payload = this.GetRepository().ReadAll();
            List<DoLibConcreteMaterialSummary> libConcreteMaterialList = new List<DoLibConcreteMaterialSummary>();

            foreach (AbwLibMatlConcPayload l in payload)
            {
                //Create DO and assign its payload 
                var libConcreteMaterialSummary = this.CreateDomainSummaryFromPayload(l);
                // Every converted summary is added unchanged; nothing is filtered out.
                libConcreteMaterialList.Add(libConcreteMaterialSummary);
            }
            return libConcreteMaterialList.AsReadOnly();
        }
        
        public override AbwLibMatlConcPayload RetrievePayload(int iConcId)
        {
            // Returns the payload itself, without building a summary object.
            return this.GetRepository().Read(iConcId);
        }

        public override IReadOnlyList<AbwLibMatlConcPayload> RetrieveAllPayloads()
        {
            return this.GetRepository().ReadAll();
        }
        
        private AbwLibMatlConcRepository GetRepository()
        {
            // The lock keeps concurrent first calls from building two repositories over the same
            // context.
            lock (m_RepoLock)
            {
                //Is repository already instantiated?
                if (m_AbwLibMatlConcRepository != null)
                {
                    return m_AbwLibMatlConcRepository;
                }
                //Create new instance of repository
                m_AbwLibMatlConcRepository = new AbwLibMatlConcRepository(m_BrContext, new RepositoryErrorAction(OnRepositoryErrorAction));
                return m_AbwLibMatlConcRepository;
            }
        }
}
}
