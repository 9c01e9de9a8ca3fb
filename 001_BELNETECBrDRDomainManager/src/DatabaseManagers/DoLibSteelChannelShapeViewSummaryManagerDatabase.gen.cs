/*
 * Turns steel channel shape view payloads into summary domain objects, or returns the payloads as
 * they are. The constructor opens one database connection and wraps it in a BrContext.
 * GetRepository lazily creates one AbwVLibStlChannelRepository on that context, guarded by a lock.
 * Only read-all operations exist here: one converts the payloads and one returns them unconverted.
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
	internal partial class DoLibSteelChannelShapeViewSummaryManagerDatabase : DoLibSteelChannelShapeViewSummaryManager
	{
		#region ========================= CTOR

        public DoLibSteelChannelShapeViewSummaryManagerDatabase()
		{
			// The context is created up front because GetRepository passes m_BrContext into the
			// repository; every read made by this manager uses this one connection.
			DbConnection oDbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(oDbConnection);
        }

        #endregion

        #region ========================= PUBLIC METHODS

        public override IReadOnlyList<DoLibSteelChannelShapeViewSummary> RetrieveAll()
        {
            IReadOnlyList<AbwVLibStlChannelPayload> aoAbwVLibStlChannelPayload = GetRepository().ReadAll();

            List<DoLibSteelChannelShapeViewSummary> aoDoLibSteelChannelShapeViewSummary = new List<DoLibSteelChannelShapeViewSummary>();
            // Each payload maps to exactly one summary, with no null check and no hooks, so the
            // result keeps ReadAll's count and order.
            foreach (AbwVLibStlChannelPayload oAbwVLibStlChannelPayload in aoAbwVLibStlChannelPayload)
			{
				DoLibSteelChannelShapeViewSummary oDoLibSteelChannelShapeViewSummary = CreateDomainSummaryFromPayload(oAbwVLibStlChannelPayload);
                aoDoLibSteelChannelShapeViewSummary.Add(oDoLibSteelChannelShapeViewSummary);
			}
            return aoDoLibSteelChannelShapeViewSummary.AsReadOnly();
        }
        public override IReadOnlyList<AbwVLibStlChannelPayload> RetrieveAllPayloads()
        {
            // Returns the unconverted payload list, for callers that need the view's raw fields.
            return GetRepository().ReadAll();
        }
        #endregion

        #region ========================= PRIVATE METHODS


		private AbwVLibStlChannelRepository GetRepository()
        {
            // The lock makes the lazy creation happen once, even when several threads call for the
            // repository at the same time.
            lock (m_RepoLock)
            {
                if (m_AbwVLibStlChannelRepository != null)
                    return m_AbwVLibStlChannelRepository;

                // Errors raised inside the repository are routed to OnRepositoryErrorAction.
                m_AbwVLibStlChannelRepository = new AbwVLibStlChannelRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwVLibStlChannelRepository;
            }
        }

        #endregion

        #region ========================= MEMBER VARIABLES

        private BrContext m_BrContext;
        private AbwVLibStlChannelRepository m_AbwVLibStlChannelRepository;
        private object m_RepoLock = new object();
        #endregion
    } // eof DoLibSteelChannelShapeViewSummaryManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
