/*
 * Turns standard load group payloads into summary domain objects, and also hands out the raw
 * payloads. The constructor opens one database connection and wraps it in a BrContext.
 * GetRepository lazily creates a single AbwLibStandardLoadGroupRepository on that context, under a
 * lock, and reuses it afterwards. Retrieve and RetrieveAll convert payloads with
 * CreateDomainSummaryFromPayload. The payload methods return the repository results unchanged.
 */
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal partial class DoLibStandardLoadGroupSummaryManagerDatabase : DoLibStandardLoadGroupSummaryManager
	{
		#region ========================= CTOR

        public DoLibStandardLoadGroupSummaryManagerDatabase()
		{
			// The context must exist before GetRepository runs, because the repository is built on
			// m_BrContext; this one connection serves every read made by this instance.
			DbConnection oDbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(oDbConnection);
        }

        #endregion

        #region ========================= PUBLIC METHODS

        public override DoLibStandardLoadGroupSummary Retrieve(int iLoadGroupId)
		{
			AbwLibStandardLoadGroupPayload oAbwLibStandardLoadGroupPayload = GetRepository().Read(iLoadGroupId);
			// There is no null check on Read's result, so an unknown id is handled entirely by
			// CreateDomainSummaryFromPayload.
			return CreateDomainSummaryFromPayload(oAbwLibStandardLoadGroupPayload);
		}

        public override IReadOnlyList<DoLibStandardLoadGroupSummary> RetrieveAll()
        {
            IReadOnlyList<AbwLibStandardLoadGroupPayload> aoAbwLibStandardLoadGroupPayload = GetRepository().ReadAll();

            List<DoLibStandardLoadGroupSummary> aoDoLibStandardLoadGroupSummary = new List<DoLibStandardLoadGroupSummary>();
            // Each payload becomes one summary with no filtering and no hooks, so the output keeps
            // ReadAll's count and order.
            foreach (AbwLibStandardLoadGroupPayload oAbwLibStandardLoadGroupPayload in aoAbwLibStandardLoadGroupPayload)
			{
				DoLibStandardLoadGroupSummary oDoLibStandardLoadGroupSummary = CreateDomainSummaryFromPayload(oAbwLibStandardLoadGroupPayload);
                aoDoLibStandardLoadGroupSummary.Add(oDoLibStandardLoadGroupSummary);
			}
            return aoDoLibStandardLoadGroupSummary.AsReadOnly();
        }
        public override AbwLibStandardLoadGroupPayload RetrievePayload(int iLoadGroupId)
        {
            // Returns the repository's payload directly, for callers that need fields the summary
            // object does not carry.
            return GetRepository().Read(iLoadGroupId);
        }

        public override IReadOnlyList<AbwLibStandardLoadGroupPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }
        #endregion

        #region ========================= PRIVATE METHODS


		private AbwLibStandardLoadGroupRepository GetRepository()
        {
            // Double creation is prevented by this lock; once the repository is set, later calls
            // return it straight away.
            lock (m_RepoLock)
            {
                if (m_AbwLibStandardLoadGroupRepository != null)
                    return m_AbwLibStandardLoadGroupRepository;

                // The repository reports its errors through OnRepositoryErrorAction.
                m_AbwLibStandardLoadGroupRepository = new AbwLibStandardLoadGroupRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwLibStandardLoadGroupRepository;
            }
        }

        #endregion

        #region ========================= MEMBER VARIABLES

        private BrContext m_BrContext;
        private AbwLibStandardLoadGroupRepository m_AbwLibStandardLoadGroupRepository;
        private object m_RepoLock = new object();
        #endregion
    } // eof DoLibStandardLoadGroupSummaryManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
