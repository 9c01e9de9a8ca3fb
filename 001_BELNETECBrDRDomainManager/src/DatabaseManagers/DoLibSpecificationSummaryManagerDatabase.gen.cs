/*
 * Turns specification payload rows into summary domain objects, and also hands out the raw
 * payloads. The constructor opens one database connection and wraps it in a BrContext.
 * GetRepository then builds one AbwLibSpecRepository on that context the first time it is called
 * and reuses it afterwards. Retrieve and RetrieveAll convert each payload with
 * CreateDomainSummaryFromPayload. RetrievePayload and RetrieveAllPayloads return the repository
 * results without converting them.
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
	internal partial class DoLibSpecificationSummaryManagerDatabase : DoLibSpecificationSummaryManager
	{
		#region ========================= CTOR

        public DoLibSpecificationSummaryManagerDatabase()
		{
			// The context is built here, before any GetRepository call, because GetRepository
			// passes m_BrContext to the repository it creates; every repository this instance
			// makes shares this one connection.
			DbConnection oDbConnection = SysDatabase.GetConnection();
			m_BrContext = new BrContext(oDbConnection);
        }

        #endregion

        #region ========================= PUBLIC METHODS

        public override DoLibSpecificationSummary Retrieve(int iSpecId)
		{
			// Read's result goes straight to the converter with no null check here, so what an
			// unknown id yields depends on CreateDomainSummaryFromPayload.
			AbwLibSpecPayload oAbwLibSpecPayload = GetRepository().Read(iSpecId);
			return CreateDomainSummaryFromPayload(oAbwLibSpecPayload);
		}

        public override IReadOnlyList<DoLibSpecificationSummary> RetrieveAll()
        {
            IReadOnlyList<AbwLibSpecPayload> aoAbwLibSpecPayload = GetRepository().ReadAll();

            List<DoLibSpecificationSummary> aoDoLibSpecificationSummary = new List<DoLibSpecificationSummary>();
            // Every payload is converted and added, and nothing is filtered, so the result has the
            // same count and order as ReadAll's list.
            foreach (AbwLibSpecPayload oAbwLibSpecPayload in aoAbwLibSpecPayload)
			{
				DoLibSpecificationSummary oDoLibSpecificationSummary = CreateDomainSummaryFromPayload(oAbwLibSpecPayload);
                aoDoLibSpecificationSummary.Add(oDoLibSpecificationSummary);
			}
            return aoDoLibSpecificationSummary.AsReadOnly();
        }
        public override AbwLibSpecPayload RetrievePayload(int iSpecId)
        {
            // Skips the domain conversion, for callers that need the payload fields themselves.
            return GetRepository().Read(iSpecId);
        }

        public override IReadOnlyList<AbwLibSpecPayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }
        #endregion

        #region ========================= PRIVATE METHODS


		private AbwLibSpecRepository GetRepository()
        {
            // The lock makes sure concurrent first calls create only one repository, and that all
            // callers then share it.
            lock (m_RepoLock)
            {
                if (m_AbwLibSpecRepository != null)
                    return m_AbwLibSpecRepository;

                // OnRepositoryErrorAction is passed as the callback the repository uses to report
                // errors.
                m_AbwLibSpecRepository = new AbwLibSpecRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwLibSpecRepository;
            }
        }

        #endregion

        #region ========================= MEMBER VARIABLES

        private BrContext m_BrContext;
        private AbwLibSpecRepository m_AbwLibSpecRepository;
        /// <summary>
        /// Guards only the lazy creation of m_AbwLibSpecRepository; the calls made on the
        /// repository run outside it.
        /// </summary>
        private object m_RepoLock = new object();
        #endregion
    } // eof DoLibSpecificationSummaryManagerDatabase
} // eof namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
