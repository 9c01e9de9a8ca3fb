/*
 * Builds bridge routing rating objects from bridge group rows and adds structure counts to them
 * from two hierarchy repositories. Each RetrieveAll overload first turns group rows into domain
 * objects keyed by bridge_id, logging and skipping any repeated bridge_id. It then walks the count
 * rows from both hierarchy repositories and adds each count onto the matching object. The filtered
 * overloads go through private helpers that split an id list into batches of up to 500 and run one
 * IN-clause query per batch. All three repositories share the single context opened in the
 * constructor.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.General;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using System.Collections.Generic;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Class to manage DO BRIDGE ROUTING RATING objects.
    /// </summary>
    internal class DoBridgeRoutingRatingManagerDatabase
        : DoBridgeRoutingRatingManager
    {
        #region Fields

        /// <summary>
        /// Opened once in the constructor and passed to all three repositories below, so all their
        /// reads share one context.
        /// </summary>
        private BrContext m_BrContext;
        /// <summary>
        /// Source of the group rows; every returned object starts from one of its payloads.
        /// </summary>
        private AbwVSqlBridgeGroupRepository m_AbwVSqlBridgeGroupRepository;
        /// <summary>
        /// Supplies per-bridge_id structure counts that are added onto objects built from the group
        /// rows.
        /// </summary>
        private AbwVExistMbrAltHierarchyRepository m_AbwVExistMbrAltHierarchyRepository;
        /// <summary>
        /// Second count source; its counts add to the same NumOfStructures total as those from the
        /// repository above.
        /// </summary>
        private AbwVExistCulvSegHierarchyRepository m_AbwVExistCulvSegHierarchyRepository;

        #endregion

        #region ctor

        /// <summary>
        /// Constructor.
        /// </summary>
        public DoBridgeRoutingRatingManagerDatabase()
        {
            var connection = SysDatabase.GetConnection();
            m_BrContext = new BrContext(connection);

            // Each repository gets the same context and the same OnRepositoryErrorAction callback.
            m_AbwVSqlBridgeGroupRepository = new AbwVSqlBridgeGroupRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwVExistMbrAltHierarchyRepository = new AbwVExistMbrAltHierarchyRepository(m_BrContext, OnRepositoryErrorAction);
            m_AbwVExistCulvSegHierarchyRepository = new AbwVExistCulvSegHierarchyRepository(m_BrContext, OnRepositoryErrorAction);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        public override IReadOnlyList<Domain.General.DoBridgeRoutingRating> RetrieveAll()
        {
            // result keeps read order, bridgeLookup maps bridge_id to the object for the count
            // loops, and bidHashSet detects repeated ids.
            var result = new List<Domain.General.DoBridgeRoutingRating>();
            var bridgeLookup = new Dictionary<int, Domain.General.DoBridgeRoutingRating>();
            var bidHashSet = new HashSet<int>();

            foreach (var abwSqlBridgeGroupPayload in m_AbwVSqlBridgeGroupRepository.ReadAll())
            {
                var doBridgeRoutingRating = new Domain.General.DoBridgeRoutingRating();
                // Create fills the object before the duplicate test, so a repeated row is built
                // and then dropped.
                doBridgeRoutingRating.Create(abwSqlBridgeGroupPayload);

                // The first row for a bridge_id wins; rows for ids 7, 9, 7 yield two objects, and
                // the second 7 is only logged through SysError.
                if (bidHashSet.Contains(abwSqlBridgeGroupPayload.BridgeId))
                {
                    SysError.Add(string.Format("Duplicate record found in DoBridgeRoutingRatingManager for bridge_id {0}!",
                        abwSqlBridgeGroupPayload.BridgeId),
                        "RetrieveAll", Utility.GetSourceFileDirectory(), Utility.GetSourceLineNumber());

                    continue;
                }

                bidHashSet.Add(abwSqlBridgeGroupPayload.BridgeId);
                result.Add(doBridgeRoutingRating);
                // Lookup entries point at the same instances held in result, so counts added below
                // show up in the returned list.
                bridgeLookup.Add(abwSqlBridgeGroupPayload.BridgeId, doBridgeRoutingRating);
            }

            // Counts are added with +=, so several rows for one bridge_id accumulate across both
            // loops: 2 here and 3 in the next loop add 5 to the value Create left.
            foreach (var abwNumberOfStructuresPayload in m_AbwVExistMbrAltHierarchyRepository.ReadAllNumberOfStructures())
            {
                // The dictionary indexer needs an entry for this bridge_id; a count row for an id
                // not read from the group view raises KeyNotFoundException.
                bridgeLookup[abwNumberOfStructuresPayload.BridgeId].NumOfStructures += abwNumberOfStructuresPayload.NumberOfStructures;
            }

            foreach (var abwNumberOfStructuresPayload in m_AbwVExistCulvSegHierarchyRepository.ReadAllNumberOfStructures())
            {
                bridgeLookup[abwNumberOfStructuresPayload.BridgeId].NumOfStructures += abwNumberOfStructuresPayload.NumberOfStructures;
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        public override IReadOnlyList<Domain.General.DoBridgeRoutingRating> RetrieveAll(IEnumerable<string> bridgeIdEnumerable)
        {
            var result = new List<Domain.General.DoBridgeRoutingRating>();
            var bridgeLookup = new Dictionary<int, Domain.General.DoBridgeRoutingRating>();
            // Copied so the batch helper can index it; that helper matches these strings against
            // agency_code, not bridge_id.
            var bridgeIdList = new List<string>(bridgeIdEnumerable);
            // Collects accepted bridge_ids in first-seen order; the count queries below are
            // limited to these ids.
            var bidList = new List<int>();

            var bidHashSet = new HashSet<int>();
            // Group rows come back batch by batch, following the order of the input strings.
            foreach (var abwSqlBridgeGroupPayload in GetSqlBridgeGroupPayloadList(bridgeIdList))
            {
                var doBridgeRoutingRating = new Domain.General.DoBridgeRoutingRating();
                doBridgeRoutingRating.Create(abwSqlBridgeGroupPayload);

                if (bidHashSet.Contains(abwSqlBridgeGroupPayload.BridgeId))
                {
                    SysError.Add(string.Format("Duplicate record found in DoBridgeRoutingRatingManager for bridge_id {0}!",
                        abwSqlBridgeGroupPayload.BridgeId),
                        "RetrieveAll", Utility.GetSourceFileDirectory(), Utility.GetSourceLineNumber());

                    continue;
                }

                bidList.Add(abwSqlBridgeGroupPayload.BridgeId);
                bidHashSet.Add(abwSqlBridgeGroupPayload.BridgeId);
                result.Add(doBridgeRoutingRating);
                bridgeLookup.Add(abwSqlBridgeGroupPayload.BridgeId, doBridgeRoutingRating);
            }
            
            // Because bidList holds only ids from accepted group rows, the count views are queried
            // just for bridges in the result, and each returned row has a lookup entry.
            foreach (var abwNumberOfStructuresPayload in GetExistMbrAltHierarchyPayloadList(bidList))
            {
                bridgeLookup[abwNumberOfStructuresPayload.BridgeId].NumOfStructures += abwNumberOfStructuresPayload.NumberOfStructures;
            }

            foreach (var abwNumberOfStructuresPayload in GetExistCulvSegHierarchyPayloadList(bidList))
            {
                bridgeLookup[abwNumberOfStructuresPayload.BridgeId].NumOfStructures += abwNumberOfStructuresPayload.NumberOfStructures;
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        public override IReadOnlyList<Domain.General.DoBridgeRoutingRating> RetrieveAll(IEnumerable<int> bidEnumerable)
        {
            var result = new List<Domain.General.DoBridgeRoutingRating>();
            var bridgeLookup = new Dictionary<int, Domain.General.DoBridgeRoutingRating>();
            // Copied to a List<int>, which also selects the integer overload of
            // GetSqlBridgeGroupPayloadList.
            var bidList = new List<int>(bidEnumerable);

            // As in the other overloads, a repeated bridge_id from the view is logged and skipped.
            foreach (var abwSqlBridgeGroupPayload in GetSqlBridgeGroupPayloadList(bidList))
            {
                var doBridgeRoutingRating = new Domain.General.DoBridgeRoutingRating();
                doBridgeRoutingRating.Create(abwSqlBridgeGroupPayload);

                // The lookup itself serves as the seen-set here, so no separate hash set is kept.
                if (bridgeLookup.ContainsKey(abwSqlBridgeGroupPayload.BridgeId))
                {
                    SysError.Add(string.Format("Duplicate record found in DoBridgeRoutingRatingManager for bridge_id {0}!",
                        abwSqlBridgeGroupPayload.BridgeId),
                        "RetrieveAll", Utility.GetSourceFileDirectory(), Utility.GetSourceLineNumber());

                    continue;
                }

                result.Add(doBridgeRoutingRating);
                bridgeLookup.Add(abwSqlBridgeGroupPayload.BridgeId, doBridgeRoutingRating);
            }

            // Only ids the group view returned are used, so every count row has a lookup entry.
            var acceptedBidList = new List<int>(bridgeLookup.Keys);
            foreach (var abwNumberOfStructuresPayload in GetExistMbrAltHierarchyPayloadList(acceptedBidList))
            {
                bridgeLookup[abwNumberOfStructuresPayload.BridgeId].NumOfStructures += abwNumberOfStructuresPayload.NumberOfStructures;
            }

            foreach (var abwNumberOfStructuresPayload in GetExistCulvSegHierarchyPayloadList(acceptedBidList))
            {
                bridgeLookup[abwNumberOfStructuresPayload.BridgeId].NumOfStructures += abwNumberOfStructuresPayload.NumberOfStructures;
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        private IReadOnlyList<Payload.General.AbwVSqlBridgeGroupPayload> GetSqlBridgeGroupPayloadList(List<string> bridgeIdList)
        {
            var result = new List<Payload.General.AbwVSqlBridgeGroupPayload>();
            // Largest number of values placed in one IN list; longer inputs are split into several
            // queries.
            var ABW_MAX_IN_CLAUSE = 500; //Assumes no decimals!

            //If the number of IDs is > than the maximum allowed for the Agency IN clause, break up into manageable parts.
            int count = 0;
            // count is the start index of the current batch; with 1201 strings it takes 0, 500 and
            // 1000, giving batches of 500, 500 and 201, and 1500 ends the loop. An empty list runs
            // no query and returns an empty list.
            while (count < bridgeIdList.Count)
            {
                var subList = new List<string>();
                // Min keeps the last batch from reading past the end of the list.
                var loopCount = System.Math.Min(ABW_MAX_IN_CLAUSE, (bridgeIdList.Count - count));
                for (int iCount = count; iCount < loopCount + count; iCount++)
                {
                    subList.Add(bridgeIdList[iCount]);
                }

                var sb = new StringBuilder();
                sb.Append("agency_code IN (");
                // Each value is wrapped in single quotes with embedded quotes doubled, so ab'c
                // becomes 'ab''c', and values are separated by commas with no trailing comma.
                for (int bridgeIdCount = 0; bridgeIdCount < subList.Count; bridgeIdCount++)
                {
                    sb.Append("'");
                    sb.Append(subList[bridgeIdCount]?.Replace("'", "''"));
                    sb.Append("'");
                    if (bridgeIdCount < subList.Count - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append(")");

                // One ReadAllWhere call per batch with the built text as its filter; results are
                // appended, so output follows batch order.
                var aList = m_AbwVSqlBridgeGroupRepository.ReadAllWhere(sb.ToString());
                result.AddRange(aList);
                // Steps by the full batch size; only the final batch can be shorter, and the while
                // test stops after it.
                count += ABW_MAX_IN_CLAUSE;
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        private IReadOnlyList<Payload.General.AbwVSqlBridgeGroupPayload> GetSqlBridgeGroupPayloadList(List<int> bidList)
        {
            var result = new List<Payload.General.AbwVSqlBridgeGroupPayload>();
            // Same 500-value batch limit as the string helper.
            var ABW_MAX_IN_CLAUSE = 500; //Assumes no decimals!

            //If the number of IDs is > than the maximum allowed for the Agency IN clause, break up into manageable parts.
            int count = 0;
            // Same batching walk as the string helper: 1201 ids give queries for 500, 500 and 201
            // ids.
            while (count < bidList.Count)
            {
                var subList = new List<int>();
                var loopCount = System.Math.Min(ABW_MAX_IN_CLAUSE, (bidList.Count - count));
                for (int iCount = count; iCount < loopCount + count; iCount++)
                {
                    subList.Add(bidList[iCount]);
                }

                var sb = new StringBuilder();
                // Ids are written as plain integers without quotes, for example bridge_id IN (3,
                // 8, 15).
                sb.Append("bridge_id IN (");
                for (int bidCount = 0; bidCount < subList.Count; bidCount++)
                {
                    sb.Append(subList[bidCount]);
                    if (bidCount < subList.Count - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append(")");

                // Runs against the group view, filtering on bridge_id instead of agency_code.
                var aList = m_AbwVSqlBridgeGroupRepository.ReadAllWhere(sb.ToString());
                result.AddRange(aList);

                count += ABW_MAX_IN_CLAUSE;
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        private IReadOnlyList<Payload.General.AbwNumberOfStructuresPayload> GetExistMbrAltHierarchyPayloadList(List<int> bidList)
        {
            // Same batching as the group helpers, but each batch goes to the count query of the
            // first hierarchy repository.
            var result = new List<Payload.General.AbwNumberOfStructuresPayload>();
            var ABW_MAX_IN_CLAUSE = 500; //Assumes no decimals!

            //If the number of IDs is > than the maximum allowed for the Agency IN clause, break up into manageable parts.
            int count = 0;
            while (count < bidList.Count)
            {
                var subList = new List<int>();
                var loopCount = System.Math.Min(ABW_MAX_IN_CLAUSE, (bidList.Count - count));
                for (int iCount = count; iCount < loopCount + count; iCount++)
                {
                    subList.Add(bidList[iCount]);
                }

                var sb = new StringBuilder();
                // Filters on bridge_id, so only counts for ids in bidList are returned.
                sb.Append("bridge_id IN (");
                for (int bidCount = 0; bidCount < subList.Count; bidCount++)
                {
                    sb.Append(subList[bidCount]);
                    if (bidCount < subList.Count - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append(")");

                // ReadAllWhereNumberOfStructures returns count rows, which the callers add onto
                // NumOfStructures by bridge_id.
                var aList = m_AbwVExistMbrAltHierarchyRepository.ReadAllWhereNumberOfStructures(sb.ToString());
                result.AddRange(aList);
                count += ABW_MAX_IN_CLAUSE;
            }

            return result.AsReadOnly();
        }

        /// <summary>
        /// Retrieve all.
        /// </summary>
        /// <returns>List of objects.</returns>
        private IReadOnlyList<Payload.General.AbwNumberOfStructuresPayload> GetExistCulvSegHierarchyPayloadList(List<int> bidList)
        {
            // Identical batching to the helper above, aimed at the second hierarchy repository.
            var result = new List<Payload.General.AbwNumberOfStructuresPayload>();
            var ABW_MAX_IN_CLAUSE = 500; //Assumes no decimals!

            //If the number of IDs is > than the maximum allowed for the Agency IN clause, break up into manageable parts.
            int count = 0;
            while (count < bidList.Count)
            {
                var subList = new List<int>();
                var loopCount = System.Math.Min(ABW_MAX_IN_CLAUSE, (bidList.Count - count));
                for (int iCount = count; iCount < loopCount + count; iCount++)
                {
                    subList.Add(bidList[iCount]);
                }

                var sb = new StringBuilder();
                // Unquoted integer list, as in the other bridge_id helpers.
                sb.Append("bridge_id IN (");
                for (int bidCount = 0; bidCount < subList.Count; bidCount++)
                {
                    sb.Append(subList[bidCount]);
                    if (bidCount < subList.Count - 1)
                    {
                        sb.Append(", ");
                    }
                }
                sb.Append(")");

                // Count rows from this repository are added to the same totals as those from the
                // first hierarchy repository.
                var aList = m_AbwVExistCulvSegHierarchyRepository.ReadAllWhereNumberOfStructures(sb.ToString());
                result.AddRange(aList);
                count += ABW_MAX_IN_CLAUSE;
            }

            return result.AsReadOnly();
        }
        #endregion
    }
}
