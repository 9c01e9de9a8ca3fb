using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Bridge;
using BELNETEC.BrDR.Sys.Database;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Class to manage DO BRIDGE SUMMARY objects.
    /// </summary>
    internal class DoBridgeSummaryManagerDatabase
        : DoBridgeSummaryManager
    {
        #region Fields

        /// <summary>
        /// The context is created eagerly in the constructor, but the repository is built only on
        /// first use.
        /// </summary>
        private BrContext m_BrContext;

        //Object instances of repositories and lock.
        private AbwBridgeRepository m_AbwBridgeRepository;
        /// <summary>
        /// This guards the lazy creation, so that concurrent callers share one repository instance.
        /// </summary>
        private object m_RepoLock = new object();

        #endregion

        #region ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        public DoBridgeSummaryManagerDatabase()
        {
            var connection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(connection);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieve object.
        /// </summary>
        /// <returns>Object instance.</returns>
        public override Bridge.DoBridgeSummary Retrieve(int iBridgeId)
        {
            //Get the required data
            var payload = GetRepository().Read(iBridgeId);

            //Map back to domain
            return CreateDomainSummaryFromPayload(payload);
        }

        /// <summary>
        /// Retrieve all objects.
        /// </summary>
        /// <returns>Object list.</returns>
        public override IReadOnlyList<Bridge.DoBridgeSummary> RetrieveAll()
        {
            //Get the required data
            var payloadList = GetRepository().ReadAll();

            //Map back to domain
            List<Bridge.DoBridgeSummary> iList = new List<Bridge.DoBridgeSummary>();
            foreach (var payload in payloadList)
            {
                var item = CreateDomainSummaryFromPayload(payload);
                iList.Add(item);
            }
            return iList.AsReadOnly();
        }

        /// <summary>
        /// Retrieve by Codes
        /// </summary>
        /// <returns>Object list.</returns>
        public override IReadOnlyList<Bridge.DoBridgeSummary> RetrieveAllByAgencyCode(IEnumerable<string> agencyCodes)
        {
            //Get the required data
            var payloadList = GetRepository().ReadAllByAgencyCode(agencyCodes);
            
            //Map back to domain
            var iList = new List<Bridge.DoBridgeSummary>();
            foreach (var payload in payloadList)
            {
                var item = CreateDomainSummaryFromPayload(payload);
                iList.Add(item);
            }
            return iList.AsReadOnly();
        }

        /// <summary>
        /// Retrieves the record directly from the DB as a payload.
        /// </summary>
        /// <param name="iBridgeId">Primary key of payload to retrieve.  If 0 no errors will occur, but null supplied as result.</param>
        /// <returns>Payload for the specific ID.  Null if not found or error occurred.</returns>
        public override Payload.Bridge.AbwBridgePayload RetrievePayload(int iBridgeId)
        {
            return GetRepository().Read(iBridgeId);
        }

        /// <summary>
        /// Retrieves all records directly from the DB as a payload.
        /// </summary>
        /// <returns>List of all records in the database.</returns>
        public override IReadOnlyList<Payload.Bridge.AbwBridgePayload> RetrieveAllPayloads()
        {
            return GetRepository().ReadAll();
        }

        /// <summary>
        /// Get repository instance.
        /// </summary>
        /// <returns>Repository instance.</returns>
        private AbwBridgeRepository GetRepository()
        {
            // Check and create happen under the lock, so two threads cannot each build a
            // repository.
            lock (m_RepoLock)
            {
                //Already have instance?
                if (m_AbwBridgeRepository != null)
                {
                    return m_AbwBridgeRepository;
                }

                //Create repository instance
                m_AbwBridgeRepository = new AbwBridgeRepository(m_BrContext, OnRepositoryErrorAction);
                return m_AbwBridgeRepository;
            }
        }

        #endregion
    }
}
