/*
 * Loads rating result summary rows for sets of bridge identifiers, optionally narrowed by event,
 * structure definition and vehicle, and turns each row into a domain summary. Every RetrieveBy
 * overload copies its inputs into lists and checks that parallel lists have equal length. It then
 * walks them in batches and sends one repository read per batch, using a SQL condition built from
 * the integers. The conditions keep rows whose spng_mbr_alt_event_id belongs to
 * abw_spng_mbr_alt_events rows matching the bridge and event keys. Rows from all batches are
 * gathered in order and converted through CreateDomainFromPayloadCache, and a single null
 * conversion makes the whole call return null.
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
    // ========================================================================
    // ========================================================================
    //
    internal class DoMemberRatingSummarySummaryManagerDatabase : Domain.Manager.BaseManagers.DoMemberRatingSummarySummaryManager
    {
        #region Fields
        // ........................................................................
        //
        private BrContext m_BrContext;
        /// <summary>
        /// Built once in the constructor over m_BrContext and used for every read. The base class
        /// OnRepositoryErrorAction is handed to it as its error callback.
        /// </summary>
        private AbwRatingResultsSummaryRepository m_AbwRatingResultsSummaryRepository;
        #endregion

        #region Constructors
        // ........................................................................
        //
        public DoMemberRatingSummarySummaryManagerDatabase()
        {
            // Both fields are set only here. The context must exist before the repository, which
            // takes it as a constructor argument and keeps using it for the life of this manager.
            DbConnection oDbConnection = SysDatabase.GetConnection();

            m_BrContext = new BrContext(oDbConnection);
            m_AbwRatingResultsSummaryRepository = new AbwRatingResultsSummaryRepository(m_BrContext, OnRepositoryErrorAction);
        }
        #endregion

        #region Methods
        // ........................................................................
        //
        public override IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable)
        {
            // Copying the enumerable once gives a stable list for the count and indexed access
            // below, and enumerates a deferred sequence only once.
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);

            int iCount = olBridgeIds.Count;

            List<AbwRatingResultsSummaryPayload> payloadList = new List<AbwRatingResultsSummaryPayload>();

            // Ids are sent 50 at a time in one IN list. For example, 120 ids give batches [0,50),
            // [50,100) and [100,120), so three reads. With no ids the loop never runs, and an
            // empty read-only list comes back without any query.
            int iSubListSize = 50;
            int iStart = 0;
            while (iStart < iCount)
            {
                int iEnd = System.Math.Min(iCount, iStart + iSubListSize);

                System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
                whereClause.Append("spng_mbr_alt_event_id IN ");
                whereClause.Append("(SELECT ASMAE.spng_mbr_alt_event_id FROM abw_spng_mbr_alt_events ASMAE WHERE ASMAE.bridge_id IN (");
                // The for loop advances iStart itself, which is why it has no initializer. When it
                // ends, iStart equals iEnd and the while loop moves on to the next batch.
                for (; iStart < iEnd; iStart++)
                {
                    int iBridgeId = olBridgeIds[iStart];

                    // Every id but the last in a batch is followed by a comma and space. The last
                    // id closes both the IN list and the subquery, so ids 7 and 9 yield "... WHERE
                    // ASMAE.bridge_id IN (7, 9))".
                    if (iStart < iEnd - 1)
                    {
                        whereClause.Append(string.Format("{0}, ", iBridgeId));
                    }
                    else
                    {
                        whereClause.Append(string.Format("{0}))", iBridgeId));
                    }
                }

                // Batches are read one after another and appended in input order. An id repeated
                // in different batches can bring back the same rows more than once, while repeats
                // inside one IN list do not multiply rows.
                IReadOnlyList<AbwRatingResultsSummaryPayload> payloadSubList = m_AbwRatingResultsSummaryRepository.ReadAllWhere(whereClause.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberRatingSummarySummary> summaryList = new List<DoMemberRatingSummarySummary>();
            foreach (AbwRatingResultsSummaryPayload summaryPayload in payloadList)
            {
                DoMemberRatingSummarySummary domainSummary = CreateDomainFromPayloadCache(summaryPayload);
                // A null from the conversion ends the whole call with null and discards summaries
                // already built, so callers must handle null as well as an empty list.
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
        public override IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable)
        {
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);
            List<int> olEventIds = new List<int>(eventIdEnumerable);

            // The lists are parallel: index i of each forms one key. Unequal lengths are reported
            // through SysError and return null before any query runs.
            if (olBridgeIds.Count != olEventIds.Count)
            {
                SysError.Add("Invalid arguments passed into DoMemberRatingSummarySummaryManager RetrieveBy.");
                return null;
            }

            int iCount = olBridgeIds.Count;

            List<AbwRatingResultsSummaryPayload> payloadList = new List<AbwRatingResultsSummaryPayload>();

            // Pair conditions are much longer than a bare id, so batches hold 20 keys. For
            // example, 45 pairs give reads of 20, 20 and 5 keys.
            int iSubListSize = 20;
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

                    // Each key becomes one parenthesized term, and the terms are joined by OR.
                    // Bridge 1 with event 4 and bridge 2 with event 6 become "(... bridge_id = 1
                    // AND ASMAE.event_id = 4)) OR (... bridge_id = 2 AND ASMAE.event_id = 6))".
                    if (iStart < iEnd - 1)
                    {
                        whereSubList.Append("(" + sWhereClause + ") OR ");
                    }
                    else
                    {
                        whereSubList.Append("(" + sWhereClause + ")");
                    }
                }

                IReadOnlyList<AbwRatingResultsSummaryPayload> payloadSubList = m_AbwRatingResultsSummaryRepository.ReadAllWhere(whereSubList.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberRatingSummarySummary> summaryList = new List<DoMemberRatingSummarySummary>();
            foreach (AbwRatingResultsSummaryPayload summaryPayload in payloadList)
            {
                DoMemberRatingSummarySummary domainSummary = CreateDomainFromPayloadCache(summaryPayload);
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
        public override IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable, IEnumerable<int> vehicleIdEnumerable)
        {
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);
            List<int> olEventIds = new List<int>(eventIdEnumerable);
            List<int> olVehicleIds = new List<int>(vehicleIdEnumerable);

            // Event and vehicle lists must both match the bridge list's length. Index i of each
            // makes up one bridge, event and vehicle key.
            if ((olBridgeIds.Count != olEventIds.Count) || (olBridgeIds.Count != olVehicleIds.Count))
            {
                SysError.Add("Invalid arguments passed into DoMemberRatingSummarySummaryManager RetrieveBy.");
                return null;
            }

            int iCount = olBridgeIds.Count;

            List<AbwRatingResultsSummaryPayload> payloadList = new List<AbwRatingResultsSummaryPayload>();

            int iSubListSize = 20;
            int iStart = 0;
            while (iStart < iCount)
            {
                int iEnd = System.Math.Min(iCount, iStart + iSubListSize);

                System.Text.StringBuilder whereClause = new System.Text.StringBuilder();

                for (; iStart < iEnd; iStart++)
                {
                    int iBridgeId = olBridgeIds[iStart];
                    int iEventId = olEventIds[iStart];
                    int iVehicleId = olVehicleIds[iStart];

                    // Bridge and event pick the parent event ids inside the subquery, while the
                    // vehicle is tested on vehicle_id of the summary rows themselves.
                    string sWhereClause = GetWhereClause(iBridgeId, iEventId, iVehicleId);

                    if (iStart < iEnd - 1)
                    {
                        // The parentheses keep each key's subquery test and its vehicle test
                        // together as a single OR term.
                        whereClause.Append("(" + sWhereClause + ") OR ");
                    }
                    else
                    {
                        whereClause.Append("(" + sWhereClause + ")");
                    }
                }

                IReadOnlyList<AbwRatingResultsSummaryPayload> payloadSubList = m_AbwRatingResultsSummaryRepository.ReadAllWhere(whereClause.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberRatingSummarySummary> summaryList = new List<DoMemberRatingSummarySummary>();
            foreach (AbwRatingResultsSummaryPayload summaryPayload in payloadList)
            {
                DoMemberRatingSummarySummary domainSummary = CreateDomainFromPayloadCache(summaryPayload);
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
        public override IReadOnlyList<DoMemberRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable, IEnumerable<int> vehicleIdEnumerable)
        {
            List<int> olBridgeIds = new List<int>(bridgeIdEnumerable);
            List<int> olStructDefIds = new List<int>(structDefIdEnumerable);
            List<int> olEventIds = new List<int>(eventIdEnumerable);
            List<int> olVehicleIds = new List<int>(vehicleIdEnumerable);

            // Structure definition, event and vehicle lists must all match the bridge list's
            // length, or the call logs through SysError and returns null before any query.
            if ((olBridgeIds.Count != olStructDefIds.Count) || (olBridgeIds.Count != olEventIds.Count) || (olBridgeIds.Count != olVehicleIds.Count))
            {
                SysError.Add("Invalid arguments passed into DoMemberRatingSummarySummaryManager RetrieveByBridgeIdAndEventId.");
                return null;
            }

            int iCount = olBridgeIds.Count;

            List<AbwRatingResultsSummaryPayload> payloadList = new List<AbwRatingResultsSummaryPayload>();

            int iSubListSize = 20;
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
                    int iVehicleId = olVehicleIds[iStart];

                    // Index i of all four lists forms one key. The structure definition joins
                    // bridge and event inside the subquery, and the vehicle is tested on the
                    // summary row.
                    string sWhereClause = GetWhereClause(iBridgeId, iStructDefId, iEventId, iVehicleId);

                    if (iStart < iEnd - 1)
                    {
                        whereSubList.Append("(" + sWhereClause + ") OR ");
                    }
                    else
                    {
                        whereSubList.Append("(" + sWhereClause + ")");
                    }
                }

                IReadOnlyList<AbwRatingResultsSummaryPayload> payloadSubList = m_AbwRatingResultsSummaryRepository.ReadAllWhere(whereSubList.ToString());

                payloadList.AddRange(payloadSubList);
            }

            List<DoMemberRatingSummarySummary> summaryList = new List<DoMemberRatingSummarySummary>();
            foreach (AbwRatingResultsSummaryPayload summaryPayload in payloadList)
            {
                DoMemberRatingSummarySummary domainSummary = CreateDomainFromPayloadCache(summaryPayload);
                if (domainSummary == null)
                {
                    return null;
                }

                summaryList.Add(domainSummary);
            }

            return summaryList.AsReadOnly();        
        }

        #region Helpers
        // ........................................................................
        //
        private string GetWhereClause(int iBridgeId)
        {
            // Returns only the subquery that selects event ids for one bridge, with no leading
            // column or IN. A caller would have to prefix it to get a full condition.
            string sWhereClause =
                string.Format("(SELECT ASMAE.spng_mbr_alt_event_id FROM abw_spng_mbr_alt_events ASMAE WHERE ASMAE.bridge_id = {0})", iBridgeId);

            return sWhereClause;
        }

        // ........................................................................
        //
        private string GetWhereClause(int iBridgeId, int iEventId)
        {
            System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
            whereClause.Append("spng_mbr_alt_event_id IN ");
            // Integers formatted into {0} and {1} become bare numeric literals, so no quoting is
            // needed. Rows pass when their event id is among that bridge's events with that
            // event_id.
            whereClause.Append(string.Format("(SELECT ASMAE.spng_mbr_alt_event_id FROM abw_spng_mbr_alt_events ASMAE WHERE ASMAE.bridge_id = {0} AND ASMAE.event_id = {1})", iBridgeId, iEventId));

            return whereClause.ToString();
        }

        // ........................................................................
        //
        private string GetWhereClause(int iBridgeId, int iEventId, int iVehicleId)
        {
            System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
            whereClause.Append("spng_mbr_alt_event_id IN ");
            // The trailing space after the subquery's closing parenthesis separates it from the
            // AND appended next.
            whereClause.Append(string.Format("(SELECT ASMAE.spng_mbr_alt_event_id FROM abw_spng_mbr_alt_events ASMAE WHERE ASMAE.bridge_id = {0} AND ASMAE.event_id = {1}) ", iBridgeId, iEventId));
            whereClause.Append(string.Format("AND vehicle_id = {0}", iVehicleId));

            return whereClause.ToString();
        }

        // ........................................................................
        //
        private string GetWhereClause(int iBridgeId, int iStructDefId, int iEventId, int iVehicleId)
        {
            System.Text.StringBuilder whereClause = new System.Text.StringBuilder();
            whereClause.Append("spng_mbr_alt_event_id IN ");
            // struct_def_id is a third subquery filter beside bridge and event, so all three must
            // match on the same abw_spng_mbr_alt_events row.
            whereClause.Append(string.Format("(SELECT ASMAE.spng_mbr_alt_event_id FROM abw_spng_mbr_alt_events ASMAE WHERE ASMAE.bridge_id = {0} AND ASMAE.struct_def_id = {1} AND ASMAE.event_id = {2}) ", iBridgeId, iStructDefId, iEventId));
            whereClause.Append(string.Format("AND vehicle_id = {0}", iVehicleId));

            return whereClause.ToString();
        }
        #endregion // Helpers
        #endregion
    }
}
