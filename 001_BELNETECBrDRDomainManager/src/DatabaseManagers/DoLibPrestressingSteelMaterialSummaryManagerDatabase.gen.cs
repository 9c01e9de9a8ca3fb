/*
 * Reads prestressing steel material records for summaries directly from a repository, with no
 * hooks or privilege checks. The constructor builds a database context from SysDatabase's
 * connection. The repository over that context is created on first use and shared by every read.
 * Two methods map payloads to summary objects, and the other two return the payloads as they come
 * from the repository.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using Db       = BrDR.Repository;
    using Lib      = BrDR.Domain.Library;
    using LibPl    = BrDR.Payload.Library;

    internal class DoLibPrestressingSteelMaterialSummaryManagerDatabase : BaseManagers.DoLibPrestressingSteelMaterialSummaryManager
    {
        private Db.BrContext m_BrContext;
        private Db.Library.AbwLibMatlStlPsRepository m_AbwLibMatlStlPsRepository;
        private object m_RepoLock = new object();

        /// <summary>
        /// Opens the context once, so the lazily built repository always works over this
        /// connection.
        /// </summary>
        public DoLibPrestressingSteelMaterialSummaryManagerDatabase()
        { 
            var conn = BrDR.Sys.Database.SysDatabase.GetConnection();
            m_BrContext = new Db.BrContext(conn);
        }

        public override Lib.DoLibPrestressingSteelMaterialSummary Retrieve(int iStlPsId)
        {
            // Read's result goes to CreateDomainSummaryFromPayload unchecked, so a missing id is
            // handled there.
            LibPl.AbwLibMatlStlPsPayload payload = GetRepository().Read(iStlPsId);
            return CreateDomainSummaryFromPayload(payload);
        }

        public override IReadOnlyList<Lib.DoLibPrestressingSteelMaterialSummary> RetrieveAll()
        {
            var payloadList = GetRepository().ReadAll();

            var doLibPrestressingSteelMaterialSummaryList = new List<Lib.DoLibPrestressingSteelMaterialSummary>();
            foreach (LibPl.AbwLibMatlStlPsPayload payload in payloadList)
            {
                Lib.DoLibPrestressingSteelMaterialSummary msSummary = CreateDomainSummaryFromPayload(payload);
                doLibPrestressingSteelMaterialSummaryList.Add(msSummary);
            }

            return doLibPrestressingSteelMaterialSummaryList.AsReadOnly();
        }

        public override LibPl.AbwLibMatlStlPsPayload RetrievePayload(int iStlPsId)
        {
            return GetRepository().Read(iStlPsId);
        }

        public override IReadOnlyList<LibPl.AbwLibMatlStlPsPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        /// <summary>
        /// The lock makes the first creation happen once; afterwards the stored repository is
        /// returned directly.
        /// </summary>
        private Db.Library.AbwLibMatlStlPsRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwLibMatlStlPsRepository != null)
                    return m_AbwLibMatlStlPsRepository;

                m_AbwLibMatlStlPsRepository = new Db.Library.AbwLibMatlStlPsRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwLibMatlStlPsRepository;
            }
        }
    }
}
