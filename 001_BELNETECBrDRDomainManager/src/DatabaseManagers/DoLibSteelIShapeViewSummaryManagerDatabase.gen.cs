/*
 * Turns steel I-shape view payloads into summary domain objects, or returns the payloads
 * unchanged. The constructor opens one database connection and wraps it in a BrContext.
 * GetRepository builds a single AbwVLibStlIshapeRepository on that context the first time it is
 * needed, under a lock. Both public methods read all rows; one converts them to summaries and the
 * other does not.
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
	internal partial class DoLibSteelIShapeViewSummaryManagerDatabase : DoLibSteelIShapeViewSummaryManager
	{
		#region ========================= CTOR

        public DoLibSteelIShapeViewSummaryManagerDatabase()
		{
			// GetRepository builds the repository on m_BrContext, so the context must be set here
			// before any read; all reads by this instance use this connection.
			DbConnection oDbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(oDbConnection);
        }

        #endregion

        #region ========================= PUBLIC METHODS

        public override IReadOnlyList<DoLibSteelIShapeViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVLibStlIshapePayload> aoAbwVLibStlIshapePayload = GetRepository().ReadAll();

            List<DoLibSteelIShapeViewSummary> aoDoLibSteelIShapeViewSummary = new List<DoLibSteelIShapeViewSummary>();
            // Each payload is converted and added with no filtering or hook calls, so the output
            // matches ReadAll's count and order.
            foreach (AbwVLibStlIshapePayload oAbwVLibStlIshapePayload in aoAbwVLibStlIshapePayload)
			{
				DoLibSteelIShapeViewSummary oDoLibSteelIShapeViewSummary = CreateDomainSummaryFromPayload(oAbwVLibStlIshapePayload);
                aoDoLibSteelIShapeViewSummary.Add(oDoLibSteelIShapeViewSummary);
			}
            return aoDoLibSteelIShapeViewSummary.AsReadOnly();
        }
        public override IReadOnlyList<AbwVLibStlIshapePayload> RetrieveAllPayloads()
        {
            // Returns the raw payloads directly, skipping the summary conversion.
            return GetRepository().ReadAll();
        }
        #endregion

        #region ========================= PRIVATE METHODS


		private AbwVLibStlIshapeRepository GetRepository()
        {
            // The lock stops two threads from each creating a repository on their first call;
            // after that, the same one is returned.
            lock (m_RepoLock)
            {
                if (m_AbwVLibStlIshapeRepository != null)
                    return m_AbwVLibStlIshapeRepository;

                // The repository reports its errors through OnRepositoryErrorAction.
                m_AbwVLibStlIshapeRepository = new AbwVLibStlIshapeRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwVLibStlIshapeRepository;
            }
        }

        #endregion

        #region ========================= MEMBER VARIABLES

        private BrContext m_BrContext;
        private AbwVLibStlIshapeRepository m_AbwVLibStlIshapeRepository;
        private object m_RepoLock = new object();
        #endregion
    } // eof DoLibSteelIShapeViewSummaryManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
