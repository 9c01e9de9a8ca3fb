using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Sys;

namespace BELNETEC.BrDR.Repository.Bridge
{
    public partial class AbwBridgeRepository
    {
        /// <summary>
        /// The bridges of the bridge ids (agency codes).
        /// </summary>
        public IReadOnlyList<AbwBridgePayload> ReadAllByAgencyCode(IEnumerable<string> agencyCodes) => Run(() =>
        {
            var codes = agencyCodes.ToArray();
            return codes.Length == 0 ? new List<AbwBridgePayload>().AsReadOnly() : PayloadSql.Select<AbwBridgePayload>(Context.Connection, "agency_code IN (" + string.Join(", ", codes.Select((c, i) => Parameter(i))) + ")", codes).AsReadOnly();
        });
    }
}

namespace BELNETEC.BrDR.Repository.Sys
{
    public partial class AbwSysDataDictionaryRepository
    {
        /// <summary>
        /// The dictionary row of a table's attribute, or null.
        /// </summary>
        public AbwSysDataDictionaryPayload Read(string sTableName, string sAttributeName) => Run(() => PayloadSql.Select<AbwSysDataDictionaryPayload>(Context.Connection, "LOWER(table_name) = LOWER(" + Parameter(0) + ") AND LOWER(attribute_name) = LOWER(" + Parameter(1) + ")", sTableName, sAttributeName).FirstOrDefault());
    }
}

namespace BELNETEC.BrDR.Repository.General
{
    /// <summary>
    /// The bridges of the explicit bridge groups.
    /// </summary>
    public partial class AbwVBridgeGroupRepository
    {
        public int GetCountByGroupId(int iGroupId) => Count("group_id = " + Parameter(0), iGroupId);

        /// <summary>
        /// The rows of the group from the start position to the end position (both counted from 0), by bridge id.
        /// </summary>
        public IReadOnlyList<AbwVBridgeGroupPayload> ReadAllRange(int iGroupId, int? iStartRange, int? iEndRange, bool bIncludeDeleted) =>
            Range(ReadAllWhere("group_id = " + iGroupId + (bIncludeDeleted ? "" : " AND (deleted_ind IS NULL OR deleted_ind <> 'T')")), iStartRange, iEndRange, p => p.BridgeId);
    }

    /// <summary>
    /// The bridges that a group's SQL selects: every bridge, filtered by the group's fragment.
    /// </summary>
    public partial class AbwVSqlBridgeGroupRepository
    {
        private const string NotDeleted = "(deleted_ind IS NULL OR deleted_ind <> 'T')";

        public int GetCount() => Count(null);

        public int GetCountWhereNotIncludeDeleteBridges(string sWhere) => Count(string.IsNullOrWhiteSpace(sWhere) ? NotDeleted : "(" + sWhere + ") AND " + NotDeleted);

        public int GetDeletedBridgesCount() => Count("deleted_ind = 'T'");

        public IReadOnlyList<AbwVSqlBridgeGroupPayload> ReadAllRange(string sWhere, int? iStartRange, int? iEndRange, bool bIncludeDeleted)
        {
            var sFilter = bIncludeDeleted ? sWhere : string.IsNullOrWhiteSpace(sWhere) ? NotDeleted : "(" + sWhere + ") AND " + NotDeleted;
            return Range(ReadAllWhere(sFilter), iStartRange, iEndRange, p => p.BridgeId);
        }
    }

    public partial class AbwVExistMbrAltHierarchyRepository
    {
        public IReadOnlyList<AbwNumberOfStructuresPayload> ReadAllNumberOfStructures() => ReadAllWhereNumberOfStructures(null);

        /// <summary>
        /// The number of existing spanning member alternatives of each bridge that matches.
        /// </summary>
        public IReadOnlyList<AbwNumberOfStructuresPayload> ReadAllWhereNumberOfStructures(string sWhere) => NumberOfStructures(sWhere);
    }

    public partial class AbwVExistCulvSegHierarchyRepository
    {
        public IReadOnlyList<AbwNumberOfStructuresPayload> ReadAllNumberOfStructures() => ReadAllWhereNumberOfStructures(null);

        /// <summary>
        /// The number of existing culvert segments of each bridge that matches.
        /// </summary>
        public IReadOnlyList<AbwNumberOfStructuresPayload> ReadAllWhereNumberOfStructures(string sWhere) => NumberOfStructures(sWhere);
    }
}
