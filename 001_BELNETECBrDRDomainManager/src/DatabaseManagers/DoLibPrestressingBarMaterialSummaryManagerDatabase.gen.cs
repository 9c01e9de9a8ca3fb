/*
 * Reads prestressing bar material records for summaries straight from a repository built on a
 * database context, with no privilege checks or hooks. The constructor opens the context from
 * SysDatabase's connection. The repository is created on first use and shared by every read.
 * Retrieve and RetrieveAll convert payloads into summary objects, while RetrievePayload and
 * RetrieveAllPayloads hand back the raw payloads.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using Db       = BrDR.Repository;
    using Lib      = BrDR.Domain.Library;
    using LibPl    = BrDR.Payload.Library;

    internal class DoLibPrestressingBarMaterialSummaryManagerDatabase : BaseManagers.DoLibPrestressingBarMaterialSummaryManager
    {
        private Db.BrContext m_BrContext;
        private Db.Library.AbwLibMatlPsBarRepository m_AbwLibMatlPsBarRepository;
        private object m_RepoLock = new object();

        /// <summary>
        /// The context is made once here, so the repository this manager builds uses that one
        /// connection.
        /// </summary>
        public DoLibPrestressingBarMaterialSummaryManagerDatabase()
        { 
            var conn = BrDR.Sys.Database.SysDatabase.GetConnection();
            m_BrContext = new Db.BrContext(conn);
        }

        public override Lib.DoLibPrestressingBarMaterialSummary Retrieve(int iPsBarId)
        {
            // The payload is handed on without a check, so what a missing id yields depends on
            // Read and CreateDomainSummaryFromPayload.
            LibPl.AbwLibMatlPsBarPayload payload = GetRepository().Read(iPsBarId);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<Lib.DoLibPrestressingBarMaterialSummary> RetrieveAll()
        {
            var payloadList = GetRepository().ReadAll();

            var doLibPrestressingBarMaterialSummaryList = new List<Lib.DoLibPrestressingBarMaterialSummary>();
            foreach (LibPl.AbwLibMatlPsBarPayload payload in payloadList)
            {
                Lib.DoLibPrestressingBarMaterialSummary bmSummary = CreateDomainSummaryFromPayload(payload);
                doLibPrestressingBarMaterialSummaryList.Add(bmSummary);
            }

            return doLibPrestressingBarMaterialSummaryList.AsReadOnly();
        }

        public override LibPl.AbwLibMatlPsBarPayload RetrievePayload(int iPsBarId)
        {
            return GetRepository().Read(iPsBarId);
        }

        public override IReadOnlyList<LibPl.AbwLibMatlPsBarPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        /// <summary>
        /// The lock keeps concurrent first calls from building two repositories, and later calls
        /// return the stored one.
        /// </summary>
        private Db.Library.AbwLibMatlPsBarRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwLibMatlPsBarRepository != null)
                    return m_AbwLibMatlPsBarRepository;

                m_AbwLibMatlPsBarRepository = new Db.Library.AbwLibMatlPsBarRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwLibMatlPsBarRepository;
            }
        }
    }
}
