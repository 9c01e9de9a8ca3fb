/*
 * Serves read-only library bolt summaries and raw payloads from a context-based repository, not
 * the cache repository used for full bolt objects. The constructor opens a connection and wraps it
 * in a BrContext, and the repository built lazily from that context serves every read on this
 * instance. No Pre or Post hook and no privilege check is called here.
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
    /// Manager Database for LibBoltSummary
    /// </summary>
    internal class DoLibBoltSummaryManagerDatabase : DoLibBoltSummaryManager
    {
        /// <summary>
        /// Built once in the constructor and passed to the repository when it is first created.
        /// </summary>
        private BrContext m_BrContext;
        private AbwLibBoltRepository m_AbwLibBoltRepository = null;
        private Object m_RepoLock = new object();

        public DoLibBoltSummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);
        }

        public override DoLibBoltSummary Retrieve(int iLibBoltId)
        {
            var payload = this.GetRepository().Read(iLibBoltId);
            // The payload goes to CreateDomainSummaryFromPayload without a null check, even when
            // Read finds nothing.
            return this.CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<DoLibBoltSummary> RetrieveAll()
        {
            var payload = this.GetRepository().ReadAll();
            List<DoLibBoltSummary> libBoltlist = new List<DoLibBoltSummary>();

            foreach (AbwLibBoltPayload l in payload)
            {
                //Create DO and assign its payload 
                var libBoltSummary = this.CreateDomainSummaryFromPayload(l);
                // Each summary is added as returned, with no filtering.
                libBoltlist.Add(libBoltSummary);
            }
            return libBoltlist.AsReadOnly();
        }
        
        public override AbwLibBoltPayload RetrievePayload(int iLibBoltId)
        {
            // Returns the raw payload with no domain wrapper.
            return this.GetRepository().Read(iLibBoltId);
        }

        public override IReadOnlyList<AbwLibBoltPayload> RetrieveAllPayloads()
        {
            return this.GetRepository().ReadAll();
        }
        
        private AbwLibBoltRepository GetRepository()
        {
            // The lock ensures only one repository is created over m_BrContext, whichever method
            // asks first.
            lock (m_RepoLock)
            {
                //Is repository already instantiated?
                if (m_AbwLibBoltRepository != null)
                {
                    return m_AbwLibBoltRepository;
                }
                //Create new instance of repository
                m_AbwLibBoltRepository = new AbwLibBoltRepository(m_BrContext, new RepositoryErrorAction(OnRepositoryErrorAction));
                return m_AbwLibBoltRepository;
            }
        }
    }
}
