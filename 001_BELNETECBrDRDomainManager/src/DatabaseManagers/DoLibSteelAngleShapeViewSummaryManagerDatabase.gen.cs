/*
 * Turns steel angle shape view payloads into summary domain objects, or returns the payloads
 * unchanged. The constructor opens one database connection and wraps it in a BrContext.
 * GetRepository builds a single AbwVLibStlAngleRepository on that context under a lock and reuses
 * it afterwards. Only read-all operations are offered.
 */
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal partial class DoLibSteelAngleShapeViewSummaryManagerDatabase : DoLibSteelAngleShapeViewSummaryManager
	{
		#region ========================= CTOR

        public DoLibSteelAngleShapeViewSummaryManagerDatabase()
		{
			// m_BrContext has to be set before GetRepository is first called, because the
			// repository is built on it; all reads made by this instance share this one
			// connection.
			DbConnection oDbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(oDbConnection);
        }

        #endregion

        #region ========================= PUBLIC METHODS

        public override IReadOnlyList<DoLibSteelAngleShapeViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVLibStlAnglePayload> aoAbwVLibStlAnglePayload = GetRepository().ReadAll();

            List<DoLibSteelAngleShapeViewSummary> aoDoLibSteelAngleShapeViewSummary = new List<DoLibSteelAngleShapeViewSummary>();
            // Every payload is converted and added without a null check or hook call, so the count
            // and order match ReadAll.
            foreach (AbwVLibStlAnglePayload oAbwVLibStlAnglePayload in aoAbwVLibStlAnglePayload)
			{
				DoLibSteelAngleShapeViewSummary oDoLibSteelAngleShapeViewSummary = CreateDomainSummaryFromPayload(oAbwVLibStlAnglePayload);
                aoDoLibSteelAngleShapeViewSummary.Add(oDoLibSteelAngleShapeViewSummary);
			}
            return aoDoLibSteelAngleShapeViewSummary.AsReadOnly();
        }
        public override IReadOnlyList<AbwVLibStlAnglePayload> RetrieveAllPayloads()
        {
            // Gives the raw view payloads without converting them to summaries.
            return GetRepository().ReadAll();
        }
        #endregion

        #region ========================= PRIVATE METHODS


		private AbwVLibStlAngleRepository GetRepository()
        {
            // The lock stops concurrent first calls from building two repositories; after the
            // first call, the same instance is returned each time.
            lock (m_RepoLock)
            {
                if (m_AbwVLibStlAngleRepository != null)
                    return m_AbwVLibStlAngleRepository;

                // The repository is given OnRepositoryErrorAction as its error callback.
                m_AbwVLibStlAngleRepository = new AbwVLibStlAngleRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwVLibStlAngleRepository;
            }
        }

        #endregion

        #region ========================= MEMBER VARIABLES

        private BrContext m_BrContext;
        private AbwVLibStlAngleRepository m_AbwVLibStlAngleRepository;
        private object m_RepoLock = new object();
        #endregion
    } // eof DoLibSteelAngleShapeViewSummaryManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
