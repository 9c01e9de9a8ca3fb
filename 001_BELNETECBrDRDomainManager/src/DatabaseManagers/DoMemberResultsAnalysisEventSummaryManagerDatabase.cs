/*
 * Reads member analysis event rows through a repository, either as raw payloads or converted to
 * domain summaries: by single id, in full, or filtered by bridge, event and structure definition
 * keys. Each instance creates a database context, while the repository over it is created lazily
 * under a lock on first use and reused afterwards. The filtered RetrieveBy overloads walk their
 * key lists in batches and issue one repository read per batch with an OR-joined condition. They
 * collect the rows in order and convert them through CreateDomainSummaryFromPayload, returning
 * null when any conversion does.
 */
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.BridgeResults;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    // ========================================================================
    //
    internal class DoMemberResultsAnalysisEventSummaryManagerDatabase : BaseManagers.DoMemberResultsAnalysisEventSummaryManager
    {
        #region Fields
        // ........................................................................
        //
        private BrContext m_BrContext;
        /// <summary>
        /// Guards the check-and-create in GetRepository so that concurrent first calls end up
        /// sharing one repository instance.
        /// </summary>
        private readonly object m_RepoLock = new object();
        /// <summary>
        /// Null until GetRepository first runs; read and set only inside that method's lock.
        /// </summary>
        private AbwSpngMbrAltEventsRepository m_AbwSpngMbrAltEventsRepository;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Only the context is built here; the repository waits for the first call that needs it.
        /// </summary>
        public DoMemberResultsAnalysisEventSummaryManagerDatabase()
        {
            DbConnection oDbConnection = SysDatabase.GetConnection();

            m_BrContext = new BrContext(oDbConnection);
        }
        #endregion // Constructors

        #region Methods
        // ........................................................................
        //
        public override DoMemberResultsAnalysisEventSummary Retrieve(int iSpngMbrAltEventId)
        {
            // The read result goes straight to the converter, so what a missing id yields is
            // decided by Read and CreateDomainSummaryFromPayload.
            AbwSpngMbrAltEventsPayload oPayload = GetRepository().Read(iSpngMbrAltEventId);

            DoMemberResultsAnalysisEventSummary oDoMemberResultsAnalysisEventSummary = CreateDomainSummaryFromPayload(oPayload);

            return oDoMemberResultsAnalysisEventSummary;
        }

        // ........................................................................
        //
        public override IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveAll()
        {
            IReadOnlyList<AbwSpngMbrAltEventsPayload> oPayloads = GetRepository().ReadAll();

            List<DoMemberResultsAnalysisEventSummary> oDomains = new List<DoMemberResultsAnalysisEventSummary>();

            // Here each converted value is added as it is, including a null, instead of ending the
            // call as the filtered overloads do.
            foreach (AbwSpngMbrAltEventsPayload oPayload in oPayloads)
            {
                DoMemberResultsAnalysisEventSummary oDoMemberResultsAnalysisEventSummary = CreateDomainSummaryFromPayload(oPayload);

                oDomains.Add(oDoMemberResultsAnalysisEventSummary);
            }

            return oDomains.AsReadOnly();
        }

        // ........................................................................
        //
        public override IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable)
        {
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);
            List<AbwSpngMbrAltEventsPayload> payloadList = new List<AbwSpngMbrAltEventsPayload>();

            // Fetching the repository once before the loop takes the lock a single time for all
            // batches.
            AbwSpngMbrAltEventsRepository repo = GetRepository();

            // Up to 50 bridges go into each read. For example, 51 ids give two reads, of 50 and 1.
            // An empty input gives an empty list with no read, though the repository has already
            // been created above.
            int iSubListSize = 50;
            int iCount = olBridgeIds.Count;
            int iStart = 0;
            while (iStart < iCount)
            {
                int iEnd = System.Math.Min(iCount, iStart + iSubListSize);

                System.Text.StringBuilder whereSubList = new System.Text.StringBuilder();

                for (; iStart < iEnd; iStart++)
                {
                    int iBridgeId = olBridgeIds[iStart];

                    string sWhereClause = GetWhereClause(iBridgeId);

                    // A single-column condition needs no parentheses. Bridges 3 and 5 give
                    // "bridge_id = 3  OR bridge_id = 5 ", because each clause already ends in a
                    // space.
                    if (iStart < iEnd - 1)
                    {
                        whereSubList.Append(sWhereClause + " OR ");
                    }
                    else
                    {
                        whereSubList.Append(sWhereClause + "");
                    }
                }

                IReadOnlyList<AbwSpngMbrAltEventsPayload> payloadSubList = repo.ReadAllWhere(whereSubList.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberResultsAnalysisEventSummary> summaryList = new List<DoMemberResultsAnalysisEventSummary>();
            foreach (AbwSpngMbrAltEventsPayload payload in payloadList)
            {
                DoMemberResultsAnalysisEventSummary domainSummary = CreateDomainSummaryFromPayload(payload);
                if (domainSummary == null)
                {
                    // One null conversion makes the whole call return null, dropping summaries
                    // already built.
                    return null;
                }

                summaryList.Add(domainSummary);
            }

            return summaryList.AsReadOnly();
        }

        // ........................................................................
        //
        public override IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable)
        {
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);
            List<int> olEventIds = new List<int>(eventIdEnumerable);

            // Index i of both lists makes one key. A length mismatch is logged through SysError
            // and returns null before GetRepository is called, so no read happens.
            if (olBridgeIds.Count != olEventIds.Count)
            {
                SysError.Add("Invalid arguments passed into DoMemberResultsAnalysisEventSummaryManagerDatabase RetrieveBy");
                return null;
            }

            List<AbwSpngMbrAltEventsPayload> payloadList = new List<AbwSpngMbrAltEventsPayload>();

            AbwSpngMbrAltEventsRepository repo = GetRepository();

            // Pair keys go 20 per read, each wrapped in parentheses and joined by OR. For example,
            // 21 pairs give reads of 20 and 1.
            int iSubListSize = 20;
            int iCount = olBridgeIds.Count;
            int iStart = 0;
            while (iStart < iCount)
            {
                int iEnd = System.Math.Min(iCount, iStart + iSubListSize);

                System.Text.StringBuilder whereSubList = new System.Text.StringBuilder();

                for (; iStart < iEnd; iStart++)
                {
                    int iBridgeId = olBridgeIds[iStart];
                    int iEventId = olEventIds[iStart];

                    string sWhereClause = GetWhereClause(iBridgeId, iEventId);

                    if (iStart < iEnd - 1)
                    {
                        whereSubList.Append("(" + sWhereClause + ") OR ");
                    }
                    else
                    {
                        whereSubList.Append("(" + sWhereClause + ")");
                    }
                }

                IReadOnlyList<AbwSpngMbrAltEventsPayload> payloadSubList = repo.ReadAllWhere(whereSubList.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberResultsAnalysisEventSummary> summaryList = new List<DoMemberResultsAnalysisEventSummary>();
            foreach (AbwSpngMbrAltEventsPayload payload in payloadList)
            {
                DoMemberResultsAnalysisEventSummary domainSummary = CreateDomainSummaryFromPayload(payload);
                if (domainSummary == null)
                {
                    return null;
                }

                summaryList.Add(domainSummary);
            }

            return summaryList.AsReadOnly();
        }

        // ........................................................................
        //
        public override IReadOnlyList<DoMemberResultsAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable)
        {
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);
            List<int> olStructDefIds = new List<int>(structDefIdEnumerable);
            List<int> olEventIds = new List<int>(eventIdEnumerable);

            // All three lists must share the bridge list's length, with index i giving one bridge,
            // structure definition and event key.
            if ((olBridgeIds.Count != olStructDefIds.Count) || (olBridgeIds.Count != olEventIds.Count))
            {
                SysError.Add("Invalid arguments passed into DoMemberResultsAnalysisEventSummaryManagerDatabase RetrieveBy");
                return null;
            }

            List<AbwSpngMbrAltEventsPayload> payloadList = new List<AbwSpngMbrAltEventsPayload>();

            AbwSpngMbrAltEventsRepository repo = GetRepository();

            int iSubListSize = 20;
            int iCount = olBridgeIds.Count;
            int iStart = 0;
            while (iStart < iCount)
            {
                int iEnd = System.Math.Min(iCount, iStart + iSubListSize);

                System.Text.StringBuilder whereSubList = new System.Text.StringBuilder();

                for (; iStart < iEnd; iStart++)
                {
                    int iBridgeId = olBridgeIds[iStart];
                    int iStructDefId = olStructDefIds[iStart];
                    int iEventId = olEventIds[iStart];

                    // Each key matches rows on all three columns at once; the keys in one batch
                    // are alternatives joined by OR.
                    string sWhereClause = GetWhereClause(iBridgeId, iStructDefId, iEventId);

                    if (iStart < iEnd - 1)
                    {
                        whereSubList.Append("(" + sWhereClause + ") OR ");
                    }
                    else
                    {
                        whereSubList.Append("(" + sWhereClause + ")");
                    }
                }

                IReadOnlyList<AbwSpngMbrAltEventsPayload> payloadSubList = repo.ReadAllWhere(whereSubList.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberResultsAnalysisEventSummary> summaryList = new List<DoMemberResultsAnalysisEventSummary>();
            foreach (AbwSpngMbrAltEventsPayload payload in payloadList)
            {
                DoMemberResultsAnalysisEventSummary domainSummary = CreateDomainSummaryFromPayload(payload);
                if (domainSummary == null)
                {
                    return null;
                }

                summaryList.Add(domainSummary);
            }

            return summaryList.AsReadOnly();
        }

        // ........................................................................
        //
        public override AbwSpngMbrAltEventsPayload RetrievePayload(int iSpngMbrAltEventId)
        {
            // Returns the repository's payload without conversion, so no domain summary is built.
            AbwSpngMbrAltEventsPayload oPayload = GetRepository().Read(iSpngMbrAltEventId);

            return oPayload;
        }

        // ........................................................................
        //
        public override IReadOnlyList<AbwSpngMbrAltEventsPayload> RetrieveAllPayloads()
        {
            // Returns every row as payloads, unconverted.
            IReadOnlyList<AbwSpngMbrAltEventsPayload> oPayloads = GetRepository().ReadAll();

            return oPayloads;
        }

        #region Helpers
        private string GetWhereClause(int iBridgeId)
        {
            // For bridge 12 this yields "bridge_id = 12 ", with the integer formatted as a bare
            // literal.
            string sWhereClause =
                string.Format("bridge_id = {0} ", iBridgeId);

            return sWhereClause;
        }

        private string GetWhereClause(int iBridgeId, int iEventId)
        {
            string sWhereClause =
                string.Format("bridge_id = {0} AND event_id = {1}", iBridgeId, iEventId);

            return sWhereClause;
        }

        private string GetWhereClause(int iBridgeId, int iStructDefId, int iEventId)
        {
            string sWhereClause =
                string.Format("bridge_id = {0} AND struct_def_id = {1} AND event_id = {2}", iBridgeId, iStructDefId, iEventId);

            return sWhereClause;
        }

        /// <summary>
        /// Checks and creates under one lock. The first call builds the repository over m_BrContext
        /// with the base class error callback, and every later call returns that same instance.
        /// </summary>
        private AbwSpngMbrAltEventsRepository GetRepository()
        {
            lock (m_RepoLock)
            {
                if (m_AbwSpngMbrAltEventsRepository != null)
                {
                    return m_AbwSpngMbrAltEventsRepository;
                }

                m_AbwSpngMbrAltEventsRepository = new AbwSpngMbrAltEventsRepository(m_BrContext, OnRepositoryErrorAction);

                return m_AbwSpngMbrAltEventsRepository;
            }
        }
        #endregion // Helpers
        #endregion // Methods
    }
}
