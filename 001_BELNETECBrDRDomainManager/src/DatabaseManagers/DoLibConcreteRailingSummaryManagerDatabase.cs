/*
 * Serves read-only concrete railing summaries and raw payloads from a repository built on a
 * BrContext. The constructor opens a connection and wraps it in that context. GetRepository then
 * creates the repository once, and every read on this instance goes through it. Unlike the
 * cache-backed managers, this one calls no hooks and checks no privileges.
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
    /// Manager Database for LibConcreteRailingSummary
    /// </summary>
    internal class DoLibConcreteRailingSummaryManagerDatabase : DoLibConcreteRailingSummaryManager
    {
        /// <summary>
        /// Built once from SysDatabase.GetConnection in the constructor and handed to the
        /// repository.
        /// </summary>
        private BrContext m_BrContext;
        /// <summary>
        /// Null until the first call to GetRepository.
        /// </summary>
        private AbwLibConcRailingRepository m_AbwLibConcRailingRepository = null;
        private Object m_RepoLock = new object();

        public DoLibConcreteRailingSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override DoLibConcreteRailingSummary Retrieve(int iConcRailingId)
        {
            var payload = this.GetRepository().Read(iConcRailingId);
            // Whatever Read returns, including null, is passed to CreateDomainSummaryFromPayload
            // unchecked.
            return this.CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoLibConcreteRailingSummary> RetrieveAll()
        {
            var payload = this.GetRepository().ReadAll();
            List<DoLibConcreteRailingSummary> libConcreteRailingList = new List<DoLibConcreteRailingSummary>();

            foreach (AbwLibConcRailingPayload l in payload)
            {
                //Create DO and assign its payload 
                var libConcreteRailingSummary = this.CreateDomainSummaryFromPayload(l);
                // Summaries are added in repository order without filtering.
                libConcreteRailingList.Add(libConcreteRailingSummary);
            }
            return libConcreteRailingList.AsReadOnly();
        }
        
        public override AbwLibConcRailingPayload RetrievePayload(int iConcRailingId)
        {
            // Gives callers the payload directly, without a summary wrapper.
            return this.GetRepository().Read(iConcRailingId);
        }

        public override IReadOnlyList<AbwLibConcRailingPayload> RetrieveAllPayloads()
        {
            return this.GetRepository().ReadAll();
        }
        
        private AbwLibConcRailingRepository GetRepository()
        {
            // Serialises the first creation so one repository, wired to OnRepositoryErrorAction,
            // serves the whole instance.
            lock (m_RepoLock)
            {
                //Is repository already instantiated?
                if (m_AbwLibConcRailingRepository != null)
                {
                    return m_AbwLibConcRailingRepository;
                }
                //Create new instance of repository
                m_AbwLibConcRailingRepository = new AbwLibConcRailingRepository(m_BrContext, new RepositoryErrorAction(OnRepositoryErrorAction));
                return m_AbwLibConcRailingRepository;
            }
        }
}
}
