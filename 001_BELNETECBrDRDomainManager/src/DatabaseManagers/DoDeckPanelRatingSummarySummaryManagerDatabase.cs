/*
 * Loads deck panel rating result records and converts each payload to a
 * DoDeckPanelRatingSummarySummary using the base class's CreateDomainFromPayloadCache. The
 * repository is created once in the constructor and used directly by every RetrieveBy overload.
 * Each overload checks that its parallel id sequences have the same length, builds one filter per
 * tuple, joins the filters with OR in batches of 20, and collects the ReadAllWhere results before
 * converting them. Rating rows are not filtered on bridge or event columns of their own. Instead,
 * a subquery on abw_deck_panel_analysis_events selects the matching deck_panel_analysis_event_id
 * values, and vehicle_id is matched on the rating row itself.
 */
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.BridgeResults;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    class DoDeckPanelRatingSummarySummaryManagerDatabase : DoDeckPanelRatingSummarySummaryManager
    {
        /// <summary>
        /// The context is created from the SysDatabase connection and exists only to back the
        /// repository below.
        /// </summary>
        private BrContext m_BrContext;
        private AbwDeckPanelRatingResultsRepository m_AbwDeckPanelRatingResultsRepository;
        public DoDeckPanelRatingSummarySummaryManagerDatabase()
        {
            var conn = SysDatabase.GetConnection();
            m_BrContext = new BrContext(conn);

            // The repository is created eagerly here, so the RetrieveBy overloads use the field
            // directly with no lazy creation or lock.
            m_AbwDeckPanelRatingResultsRepository = new AbwDeckPanelRatingResultsRepository(m_BrContext, OnRepositoryErrorAction);
        }

        /// <summary>
        /// Position i of each sequence forms one (bridge, event) pair. Unequal lengths record a
        /// SysError and return null, while empty inputs return an empty list without querying.
        /// </summary>
        public override IReadOnlyList<DoDeckPanelRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable)
        {
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<int> eventIdList = new List<int>(eventIdEnumerable);

            if (bridgeIdList.Count != eventIdList.Count)
            {
                // The error text names the base manager type, not this database class.
                SysError.Add($"Invalid arguments passed into {nameof(DoDeckPanelRatingSummarySummaryManager)} RetrieveBy.", nameof(RetrieveBy));
                return null;
            }

            // Example with 25 pairs: the batches are [0,20) and [20,25), giving two ReadAllWhere
            // calls with 20 and 5 OR-joined clauses.
            int maxQuery = 20;
            int totalQuery = bridgeIdList.Count;
            List<AbwDeckPanelRatingResultsPayload> modPayloadList = new List<AbwDeckPanelRatingResultsPayload>();
            // Only the inner loop advances n, so each outer pass picks up at the first tuple not
            // yet queried.
            for (int n = 0; n < totalQuery;)
            {
                int iEndPoint = Math.Min(totalQuery, n + maxQuery);

                var queryBuilder = new StringBuilder();
                for (; n < iEndPoint; n++)
                {
                    int iBridgeId = bridgeIdList[n];
                    int iEventId = eventIdList[n];

                    var whereClause = GetWhereClause(iBridgeId, iEventId);

                    // Clauses are joined with " OR " except after the last one in the batch, which
                    // leaves a well-formed filter for any batch size from 1 to 20.
                    if(n < iEndPoint - 1)
                        queryBuilder.Append("(" + whereClause + ") OR ");
                    else
                        queryBuilder.Append("(" + whereClause + ")");
                }

                var payloadList = m_AbwDeckPanelRatingResultsRepository.ReadAllWhere(queryBuilder.ToString());
                modPayloadList.AddRange(payloadList);
            }

            List<DoDeckPanelRatingSummarySummary> modDomainList = new List<DoDeckPanelRatingSummarySummary>();
            foreach(var payload in modPayloadList)
            { 
                // One failed conversion makes the method return null, and any domains already
                // built are dropped.
                var domain = CreateDomainFromPayloadCache(payload);
                if (domain == null)
                    return null;

                modDomainList.Add(domain);
            }

            return modDomainList.AsReadOnly();
        }

        /// <summary>
        /// Each (bridge, event, vehicle) triple narrows the rating rows to one vehicle_id within
        /// the analysis events that the subquery finds. All three sequences must have the same
        /// length.
        /// </summary>
        public override IReadOnlyList<DoDeckPanelRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable, IEnumerable<int> vehicleIdEnumerable)
        {
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<int> eventIdList = new List<int>(eventIdEnumerable);
            List<int> vehicleIdList = new List<int>(vehicleIdEnumerable);

            if (bridgeIdList.Count != eventIdList.Count || bridgeIdList.Count != vehicleIdList.Count)
            {
                SysError.Add($"Invalid arguments passed into {nameof(DoDeckPanelRatingSummarySummaryManager)} RetrieveBy.", nameof(RetrieveBy));
                return null;
            }

            int maxQuery = 20;
            int totalQuery = bridgeIdList.Count;
            List<AbwDeckPanelRatingResultsPayload> modPayloadList = new List<AbwDeckPanelRatingResultsPayload>();
            for (int n = 0; n < totalQuery;)
            {
                int iEndPoint = Math.Min(totalQuery, n + maxQuery);

                var queryBuilder = new StringBuilder();
                for (; n < iEndPoint; n++)
                {
                    int iBridgeId = bridgeIdList[n];
                    int iEventId = eventIdList[n];
                    int iVehicleId = vehicleIdList[n];

                    var whereClause = GetWhereClause(iBridgeId, iEventId, iVehicleId);

                    if (n < iEndPoint - 1)
                        queryBuilder.Append("(" + whereClause + ") OR ");
                    else
                        queryBuilder.Append("(" + whereClause + ")");
                }

                var payloadList = m_AbwDeckPanelRatingResultsRepository.ReadAllWhere(queryBuilder.ToString());
                modPayloadList.AddRange(payloadList);
            }

            List<DoDeckPanelRatingSummarySummary> modDomainList = new List<DoDeckPanelRatingSummarySummary>();
            foreach (var payload in modPayloadList)
            {
                var domain = CreateDomainFromPayloadCache(payload);
                if (domain == null)
                    return null;

                modDomainList.Add(domain);
            }

            return modDomainList.AsReadOnly();
        }

        /// <summary>
        /// This overload adds struct_def_id inside the subquery, and all four sequences must have
        /// the same length or it returns null with a SysError.
        /// </summary>
        public override IReadOnlyList<DoDeckPanelRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable, IEnumerable<int> vehicleIdEnumerable)
        {
            List<int> bridgeIdList = new List<int>(bridgeIdEnumerable);
            List<int> structIdList = new List<int>(structDefIdEnumerable);
            List<int> eventIdList = new List<int>(eventIdEnumerable);
            List<int> vehicleIdList = new List<int>(vehicleIdEnumerable);


            if (bridgeIdList.Count != structIdList.Count || bridgeIdList.Count != eventIdList.Count || bridgeIdList.Count != vehicleIdList.Count)
            {
                SysError.Add($"Invalid arguments passed into {nameof(DoDeckPanelRatingSummarySummaryManager)} RetrieveBy.", nameof(RetrieveBy));
                return null;
            }

            int maxQuery = 20;
            int totalQuery = bridgeIdList.Count;
            List<AbwDeckPanelRatingResultsPayload> modPayloadList = new List<AbwDeckPanelRatingResultsPayload>();
            for (int n = 0; n < totalQuery;)
            {
                int iEndPoint = Math.Min(totalQuery, n + maxQuery);

                var queryBuilder = new StringBuilder();
                for (; n < iEndPoint; n++)
                {
                    int iBridgeId = bridgeIdList[n];
                    int iStructDefId = structIdList[n];
                    int iEventId = eventIdList[n];
                    int iVehicleId = vehicleIdList[n];

                    var whereClause = GetWhereClause(iBridgeId, iStructDefId, iEventId, iVehicleId);

                    if (n < iEndPoint - 1)
                        queryBuilder.Append("(" + whereClause + ") OR ");
                    else
                        queryBuilder.Append("(" + whereClause + ")");
                }
                    
                var payloadList = m_AbwDeckPanelRatingResultsRepository.ReadAllWhere(queryBuilder.ToString());
                modPayloadList.AddRange(payloadList);
            }

            List<DoDeckPanelRatingSummarySummary> modDomainList = new List<DoDeckPanelRatingSummarySummary>();
            foreach (var payload in modPayloadList)
            {
                var domain = CreateDomainFromPayloadCache(payload);
                if (domain == null)
                    return null;

                modDomainList.Add(domain);
            }

            return modDomainList.AsReadOnly();
        }

        /// <summary>
        /// Example: bridge 5 and event 9 give "deck_panel_analysis_event_id IN (SELECT
        /// ASMAE.deck_panel_analysis_event_id FROM abw_deck_panel_analysis_events ASMAE WHERE
        /// ASMAE.bridge_id = 5 AND ASMAE.event_id = 9)". This matches rating rows of every event
        /// row that has that pair.
        /// </summary>
        private string GetWhereClause(int iBridgeId, int iEventId)
        {
            var whereClause = new StringBuilder();

            whereClause.Append("deck_panel_analysis_event_id IN ");
            whereClause.Append($"(SELECT ASMAE.deck_panel_analysis_event_id FROM abw_deck_panel_analysis_events ASMAE WHERE ASMAE.bridge_id = {iBridgeId} AND ASMAE.event_id = {iEventId})");

            return whereClause.ToString();

        }

        private string GetWhereClause(int iBridgeId, int iEventId, int iVehicleId)
        {
            var whereClause = new StringBuilder();

            whereClause.Append("deck_panel_analysis_event_id IN ");
            // The trailing space after the closing parenthesis separates the subquery from the AND
            // vehicle_id condition appended next.
            whereClause.Append($"(SELECT ASMAE.deck_panel_analysis_event_id FROM abw_deck_panel_analysis_events ASMAE WHERE ASMAE.bridge_id = {iBridgeId} AND ASMAE.event_id = {iEventId}) ");
            // The vehicle filter applies to the rating row outside the subquery, so the subquery
            // still finds events by bridge and event alone.
            whereClause.Append($"AND vehicle_id = {iVehicleId}");


            return whereClause.ToString();
        }

        /// <summary>
        /// Same as the three-key clause, but struct_def_id further narrows the analysis events
        /// chosen by the subquery before vehicle_id is applied.
        /// </summary>
        private string GetWhereClause(int iBridgeId, int iStructDefId, int iEventId, int iVehicleId)
        {
            var whereClause = new StringBuilder();

            whereClause.Append("deck_panel_analysis_event_id IN ");
            whereClause.Append($"(SELECT ASMAE.deck_panel_analysis_event_id FROM abw_deck_panel_analysis_events ASMAE WHERE ASMAE.bridge_id = {iBridgeId} AND ASMAE.struct_def_id = {iStructDefId} AND ASMAE.event_id = {iEventId}) ");
            whereClause.Append($"AND vehicle_id = {iVehicleId}");


            return whereClause.ToString();
        }
    }
}
