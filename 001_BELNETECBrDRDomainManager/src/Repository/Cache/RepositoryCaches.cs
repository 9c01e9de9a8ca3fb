using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Repository.Cache
{
    public partial class AbwBridgeRepositoryCache
    {
        public int GetCount(bool bIncludeDeleted) => GetCountWhere(bIncludeDeleted ? null : "deleted_ind IS NULL OR deleted_ind <> 'T'");

        /// <summary>
        /// True when no bridge has the bridge id (agency code), in any case.
        /// </summary>
        public bool IsBridgeUnique(string sNewName) => GetCountWhere("UPPER(agency_code) = UPPER(" + Parameter0 + ")", sNewName ?? string.Empty) == 0;

        public bool IsBridgeUnique(string sExistingName, string sProposedName) => string.Equals(sExistingName, sProposedName, System.StringComparison.OrdinalIgnoreCase) || IsBridgeUnique(sProposedName);

        /// <summary>
        /// True when no bridge has the NBI structure number, in any case.
        /// </summary>
        public bool IsNbiStructureIdUnique(string sNewName) => GetCountWhere("UPPER(struct_num) = UPPER(" + Parameter0 + ")", sNewName ?? string.Empty) == 0;

        public bool IsNbiStructureIdUnique(string sExistingName, string sProposedName) => string.Equals(sExistingName, sProposedName, System.StringComparison.OrdinalIgnoreCase) || IsNbiStructureIdUnique(sProposedName);

        /// <summary>
        /// Marks a bridge recycled (or restores it).
        /// </summary>
        public bool SetDeletedInd(int iBridgeId, bool bDeleted) => InTransaction(() => PayloadSql.Execute(Connection, "UPDATE abw_bridge SET deleted_ind = " + Parameter0 + " WHERE bridge_id = " + Parameter(1), bDeleted, iBridgeId) == 1);
    }

    public partial class AbwBridgeExchangeRepositoryCache
    {
        /// <summary>
        /// Clears the latest-exchange flag of every exchange row of the bridge.
        /// </summary>
        public bool ResetLatestExchangeIndForBridge(IBrUnitOfWork brUnitOfWork, int? iBridgeId) => InTransaction(() => PayloadSql.Execute(Connection, "UPDATE abw_bridge_exchange SET latest_exchange_ind = 'F' WHERE bridge_id = " + Parameter0, iBridgeId) >= 0);
    }

    public partial class AbwLibConcRailingRepositoryCache
    {
        /// <summary>
        /// True when no other railing of the barrier type has the name, in any case.
        /// </summary>
        public bool IsUniqueNameByType(string sName, int? iBarrierTypeId, int iConcRailingId) => GetCountWhere("UPPER(name) = UPPER(" + Parameter0 + ") AND barrier_type = " + Parameter(1) + " AND conc_railing_id <> " + Parameter(2), sName ?? string.Empty, iBarrierTypeId, iConcRailingId) == 0;

        /// <summary>
        /// The first name of FindUniqueName's series that is unique among the railings of the barrier type.
        /// </summary>
        public string FindUniqueNameByType(string sName, int iBarrierTypeId, int iConcRailingId) => FindUniqueName(sName, n => IsUniqueNameByType(n, iBarrierTypeId, iConcRailingId));
    }

    public partial class AbwLibPsShapeRepositoryCache
    {
        public bool IsUniqueNameAndYear(string sName, int? iYear, int iPsShapeId) => GetCountWhere("UPPER(name) = UPPER(" + Parameter0 + ") AND year = " + Parameter(1) + " AND ps_shape_id <> " + Parameter(2), sName ?? string.Empty, iYear, iPsShapeId) == 0;
    }

    public partial class AbwLibStlShapeRepositoryCache
    {
        public bool IsUniqueNameAndYear(string sName, int? iYear, int iStlShapeId) => GetCountWhere("UPPER(name) = UPPER(" + Parameter0 + ") AND year = " + Parameter(1) + " AND stl_shape_id <> " + Parameter(2), sName ?? string.Empty, iYear, iStlShapeId) == 0;
    }

    public partial class AbwLibVehicleRepositoryCache
    {
        /// <summary>
        /// The id of the stored vehicle of the same name and library as the payload cache's, or 0.
        /// </summary>
        public int FindLibVehicle(AbwLibVehiclePayloadCache payloadCache)
        {
            var payload = payloadCache.LibVehiclePayloadRecord.Current;
            return Load("UPPER(name) = UPPER(" + Parameter0 + ") AND library_type = " + Parameter(1), payload.Name ?? string.Empty, payload.LibraryType).Select(c => c.VehicleId).FirstOrDefault();
        }
    }

    public partial class AbwParameterRepositoryCache
    {
        private static readonly string[] s_BridgeParameterColumns = { "district_param_id", "county_param_id", "funcclass_param_id", "nhs_ind_param_id", "adminarea_param_id", "maintainer_param_id", "owner_param_id" };

        /// <summary>
        /// Clears the bridges' references to the parameters.
        /// </summary>
        public bool RemoveParameterAssociations(IEnumerable<int> parameterIds) => InTransaction(() =>
        {
            foreach (var iParameterId in parameterIds)
                foreach (var sColumn in s_BridgeParameterColumns)
                    PayloadSql.Execute(Connection, "UPDATE abw_bridge SET " + sColumn + " = NULL WHERE " + sColumn + " = " + Parameter0, iParameterId);
            return true;
        });
    }

    /// <summary>
    /// The result caches of an analysis event hold results of one bridge each; an event can have results of several.
    /// </summary>
    public partial class AbwEventLrfdFactorRepositoryCache
    {
        public bool HasMultipleBridgeResults(IBrUnitOfWork brUnitOfWork, int iEventId) => BridgeCount(iEventId) > 1;
    }

    public partial class AbwResultsDlCaseRepositoryCache
    {
        public bool HasMultipleBridgeResults(IBrUnitOfWork brUnitOfWork, int iEventId) => BridgeCount(iEventId) > 1;
    }

    public partial class AbwSpngMbrAltEventsRepositoryCache
    {
        public bool HasMultipleBridgeResults(IBrUnitOfWork brUnitOfWork, int iEventId) => BridgeCount(iEventId) > 1;

        /// <summary>
        /// Marks the saved member results of the bridge as out of date.
        /// </summary>
        public bool SetResultsOutOfDate(IBrUnitOfWork brUnitOfWork, int iBridgeId) => InTransaction(() => PayloadSql.Execute(Connection, "UPDATE abw_spng_mbr_alt_events SET up_to_date_ind = 'F' WHERE bridge_id = " + Parameter0, iBridgeId) >= 0);
    }

    public partial class AbwDeckPanelAnalysisEventsRepositoryCache
    {
        public bool HasMultipleBridgeResults(IBrUnitOfWork brUnitOfWork, int iEventId) => BridgeCount(iEventId) > 1;
    }

    public partial class AbwVBridgeAnalysisEventsRepositoryCache
    {
        public int GetMaxEventId() => GetMaxEventIdWhere(null);

        public int GetMaxEventIdWhere(string sWhere) => Run(() => System.Convert.ToInt32(PayloadSql.Scalar(Connection, "SELECT COALESCE(MAX(event_id), 0) FROM " + RootTable.Name + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere))));
    }

    public partial class AbwSysAnalModuleFeatureRepositoryCache
    {
        /// <summary>
        /// True when the module has a feature of the component.
        /// </summary>
        public bool Exists(string sModuleGuid, string sComponentGuid) => GetCountWhere("module_guid = " + Parameter0 + " AND component_guid = " + Parameter(1), sModuleGuid, sComponentGuid) > 0;
    }

    public partial class AbwVMbrAltHierarchyRepositoryCache
    {
        /// <summary>
        /// The number of spanning member alternatives of the bridge.
        /// </summary>
        public int GetCount(int iBridgeId) => GetCountWhere("bridge_id = " + Parameter0, iBridgeId);
    }
}
