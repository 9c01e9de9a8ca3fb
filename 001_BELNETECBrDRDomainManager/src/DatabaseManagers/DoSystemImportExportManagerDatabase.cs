namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Payload.General;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Cache;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Security;

    /// <summary>
    /// DoSystemImportExportManagerDatabase class contains business logic responsible for performing database operations for use by the 
    /// system manager for setting the import export configurations and functions
    /// </summary>
    internal class DoSystemImportExportManagerDatabase : DoSystemImportExportManger
    {
        /// <summary>
        /// class variables
        /// </summary>
        #region Class Variables

        /// <summary>
        /// privilege id for import export
        /// </summary>
        private const int ImportExportPrivilegeId = 27;

        /// <summary>
        /// library type value for vehicles
        /// </summary>
        private const int VehicleLibraryType = 22902;

        /// <summary>
        /// class variable for abw_analysis_event_template data access
        /// </summary>
        private AbwAnalysisEventTemplateRepositoryCache m_AnalysisEventTemplateRepositoryCache;

        /// <summary>
        /// class variable for abw_loadcombo_setting_template data access
        /// </summary>
        private AbwLoadcomboSettingTemplateRepositoryCache m_LoadcomboSettingTemplateRepositoryCache;

        /// <summary>
        /// class variable for abw_load_palette_template data access
        /// </summary>
        private AbwLoadPaletteTemplateRepositoryCache m_LoadPaletteTemplateRepositoryCache;

        /// <summary>
        /// class variable for abw_lib_default data access
        /// </summary>
        private AbwLibDefaultRepositoryCache m_LibDefaultRepositoryCache;

        /// <summary>
        /// class variable for abw_unit_tolerance data access
        /// </summary>
        private AbwUnitToleranceRepositoryCache m_UnitToleranceRepositoryCache;

        /// <summary>
        /// class variable for abw_genpref_template data access
        /// </summary>
        private AbwGenprefTemplateRepositoryCache m_GenprefTemplateRepositoryCache;

        /// <summary>
        /// class variable for abw_parameter data access
        /// </summary>
        private AbwParameterRepositoryCache m_ParameterRepositoryCache;

        /// <summary>
        /// class variable for abw_sys_bridge_explorer_column data access
        /// </summary>
        private AbwSysBridgeExplorerColumnRepositoryCache m_SysBridgeExplorerColumnRepositoryCache;

        /// <summary>
        /// class variable for abw_lib_vehicle data access
        /// </summary>
        private AbwLibVehicleRepositoryCache m_LibVehicleRepositoryCache;

        /// <summary>
        /// class variable for abw_sys_analysis_module data access
        /// </summary>
        private AbwSysAnalysisModuleRepositoryCache m_SysAnalysisModuleRepositoryCache;

        /// <summary>
        /// class variable for abw_sys_anal_module_component data access
        /// </summary>
        private AbwSysAnalModuleComponentRepositoryCache m_SysAnalModuleComponentRepositoryCache;

        /// <summary>
        /// class variable for abw_sys_anal_module_feature data access
        /// </summary>
        private AbwSysAnalModuleFeatureRepositoryCache m_SysAnalModuleFeatureRepositoryCache;

        /// <summary>
        /// class variable for abw_lib_lrfd_range_of_app data access
        /// </summary>
        private AbwLibLrfdRangeOfAppRepositoryCache m_LibLrfdRangeOfAppRepositoryCache;

        #endregion Class Variables

        /// <summary>
        /// constructors
        /// </summary>
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DoSystemImportExportManagerDatabase" /> class.
        /// </summary>
        public DoSystemImportExportManagerDatabase()
            : base()
        {
            // Every repository cache reports errors through the same OnRepositoryErrorAction
            // callback. All caches are created together, so every method can assume its cache
            // exists.
            m_AnalysisEventTemplateRepositoryCache = new AbwAnalysisEventTemplateRepositoryCache(OnRepositoryErrorAction);
            m_LoadcomboSettingTemplateRepositoryCache = new AbwLoadcomboSettingTemplateRepositoryCache(OnRepositoryErrorAction);
            m_LoadPaletteTemplateRepositoryCache = new AbwLoadPaletteTemplateRepositoryCache(OnRepositoryErrorAction);
            m_LibDefaultRepositoryCache = new AbwLibDefaultRepositoryCache(OnRepositoryErrorAction);
            m_UnitToleranceRepositoryCache = new AbwUnitToleranceRepositoryCache(OnRepositoryErrorAction);
            m_GenprefTemplateRepositoryCache = new AbwGenprefTemplateRepositoryCache(OnRepositoryErrorAction);
            m_ParameterRepositoryCache = new AbwParameterRepositoryCache(OnRepositoryErrorAction);
            m_SysBridgeExplorerColumnRepositoryCache = new AbwSysBridgeExplorerColumnRepositoryCache(OnRepositoryErrorAction);
            m_LibVehicleRepositoryCache = new AbwLibVehicleRepositoryCache(OnRepositoryErrorAction);
            m_SysAnalysisModuleRepositoryCache = new AbwSysAnalysisModuleRepositoryCache(OnRepositoryErrorAction);
            m_SysAnalModuleComponentRepositoryCache = new AbwSysAnalModuleComponentRepositoryCache(OnRepositoryErrorAction);
            m_SysAnalModuleFeatureRepositoryCache = new AbwSysAnalModuleFeatureRepositoryCache(OnRepositoryErrorAction);
            m_LibLrfdRangeOfAppRepositoryCache = new AbwLibLrfdRangeOfAppRepositoryCache(OnRepositoryErrorAction);
        }

        #endregion Constructors

        /// <summary>
        /// public functions
        /// </summary>
        #region Public Functions

        /// <summary>
        /// RetrieveAllAnalysisEventTemplatePayloadCaches
        /// </summary>
        /// <param name="templateIdEnumerable">templateIdEnumerable</param>
        /// <returns>
        /// Analysis Event Template payload cache
        /// </returns>
        public override IReadOnlyList<AbwAnalysisEventTemplatePayloadCache> RetrieveAllAnalysisEventTemplatePayloadCaches(
            IEnumerable<int> templateIdEnumerable)
        {
            // Every read in this class is gated on the read right for ImportExportPrivilegeId. A
            // denied read adds an error and returns null, not an empty list, so callers must tell
            // the two apart.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                // Null here means the privilege was denied. An empty list means the user was
                // allowed to read but nothing was found.
                return null;
            }

            // Variable Definitions
            List<int> anTemplateIdList = new List<int>(templateIdEnumerable);

            List<AbwAnalysisEventTemplatePayloadCache>
                aAnalysisEventTemplatePayloadCacheList = new List<AbwAnalysisEventTemplatePayloadCache>();

            // Start splitting up the response by processing 100 templateIds at a time
            int ciBatchSize = 100;
            // The ids are read in slices of at most 100, so each IN list stays bounded. For
            // example, 250 ids give three reads of 100, 100 and 50. An empty input skips the loop
            // and returns an empty list.
            int ciStart = 0;
            while (ciStart < anTemplateIdList.Count)
            {
                // Append to the where clause the next set of templateIds
                List<int> anVehicleIdBatch = new List<int>();
                // The last slice is trimmed to the number of ids left, so GetRange never reads
                // past the end of the list.
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anTemplateIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anTemplateIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual analysisTemplateIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                aStringBuilder.Append("template_id IN (");
                // The separator is written only between items, so the list has no trailing comma.
                // Three ids 4, 7 and 9 give "template_id IN (4, 7, 9)".
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of templateIds
                IEnumerable<AbwAnalysisEventTemplatePayloadCache> aPartialPayloadIEnumerable =
                    m_AnalysisEventTemplateRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aAnalysisEventTemplatePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            // The list is wrapped read-only, so callers cannot add to it. The payload objects
            // themselves stay mutable.
            return aAnalysisEventTemplatePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveAllLoadcomboSettingTemplatePayloadCaches
        /// </summary>
        /// <param name="loadComboTemplateIdEnumerable">loadComboTemplateIdEnumerable</param>
        /// <returns>
        /// Loadcombo Setting Template payload cache
        /// </returns>
        public override IReadOnlyList<AbwLoadcomboSettingTemplatePayloadCache> RetrieveAllLoadcomboSettingTemplatePayloadCaches(
            IEnumerable<int> loadComboTemplateIdEnumerable)
        {
            // The read right is checked before anything is touched. A denied read records an error
            // and returns null.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<int> anTemplateIdList = new List<int>(loadComboTemplateIdEnumerable);

            List<AbwLoadcomboSettingTemplatePayloadCache>
                aLoadcomboSettingTemplatePayloadCacheList = new List<AbwLoadcomboSettingTemplatePayloadCache>();

            // Start splitting up the response by processing 100 templateIds at a time
            int ciBatchSize = 100;
            // Batches of up to 100 ids, for example 101 ids give reads of 100 and 1.
            int ciStart = 0;
            while (ciStart < anTemplateIdList.Count)
            {
                // Append to the where clause the next set of templateIds
                List<int> anVehicleIdBatch = new List<int>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anTemplateIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anTemplateIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual loadcombo setting templateIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The key column for this table is load_combo_template_id, not template_id.
                aStringBuilder.Append("load_combo_template_id IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of templateIds
                IEnumerable<AbwLoadcomboSettingTemplatePayloadCache> aPartialPayloadIEnumerable =
                    m_LoadcomboSettingTemplateRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aLoadcomboSettingTemplatePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aLoadcomboSettingTemplatePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveAllLoadPaletteTemplatePayloadCaches
        /// </summary>
        /// <param name="loadPaletteTemplateIdEnumerable">loadPaletteTemplateIdEnumerable</param>
        /// <returns>
        /// Load Palette Template payload cache
        /// </returns>
        public override IReadOnlyList<AbwLoadPaletteTemplatePayloadCache> RetrieveAllLoadPaletteTemplatePayloadCaches(
            IEnumerable<int> loadPaletteTemplateIdEnumerable)
        {
            // The same read-privilege gate applies here. Denial returns null, not an empty list.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<int> anTemplateIdList = new List<int>(loadPaletteTemplateIdEnumerable);

            List<AbwLoadPaletteTemplatePayloadCache>
                aLoadPaletteTemplatePayloadCacheList = new List<AbwLoadPaletteTemplatePayloadCache>();

            // Start splitting up the response by processing 100 templateIds at a time
            int ciBatchSize = 100;
            // Batches of up to 100 load palette ids, and the last batch holds the remainder.
            int ciStart = 0;
            while (ciStart < anTemplateIdList.Count)
            {
                // Append to the where clause the next set of templateIds
                List<int> anVehicleIdBatch = new List<int>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anTemplateIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anTemplateIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual LoadPalette setting templateIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The key column for this table is load_palette_template_id.
                aStringBuilder.Append("load_palette_template_id IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of templateIds
                IEnumerable<AbwLoadPaletteTemplatePayloadCache> aPartialPayloadIEnumerable =
                    m_LoadPaletteTemplateRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aLoadPaletteTemplatePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aLoadPaletteTemplatePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveLibDefaultPayloadCache
        /// </summary>
        /// <returns>
        /// LIB-Default payload cache object
        /// </returns>
        public override AbwLibDefaultPayloadCache RetrieveLibDefaultPayloadCache()
        {
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            IEnumerable<AbwLibDefaultPayloadCache> aIEnumerable = m_LibDefaultRepositoryCache.ReadAll();

            // Exactly one row is required. Zero rows or several rows both add an error and return
            // null, so callers must handle null as well as a valid payload.
            if (aIEnumerable.Count() != 1)
            {
                SysError.Add(
                    @"Expecting single row from abw_lib_default.  Unable to retrieve.");

                return null;
            }

            // The count check has already enumerated the sequence once, and ElementAt enumerates
            // it again. This holds only while the sequence returned by ReadAll gives the same rows
            // each time it is read.
            return aIEnumerable.ElementAt(0);
        }

        /// <summary>
        /// RetrieveAllUnitTolerancePayloadCaches
        /// </summary>
        /// <param name="unitToleranceIdEnumerable">unitToleranceIdEnumerable</param>
        /// <returns>
        /// Unit Tolerance payload cache
        /// </returns>
        public override IReadOnlyList<AbwUnitTolerancePayloadCache> RetrieveAllUnitTolerancePayloadCaches(
            IEnumerable<int> unitToleranceIdEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<int> anTemplateIdList = new List<int>(unitToleranceIdEnumerable);

            List<AbwUnitTolerancePayloadCache>
                aUnitTolerancePayloadCacheList = new List<AbwUnitTolerancePayloadCache>();

            // Start splitting up the response by processing 100 templateIds at a time
            int ciBatchSize = 100;
            // Batches of up to 100 ids, so 300 ids mean exactly three reads.
            int ciStart = 0;
            while (ciStart < anTemplateIdList.Count)
            {
                // Append to the where clause the next set of templateIds
                List<int> anVehicleIdBatch = new List<int>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anTemplateIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anTemplateIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual unit tolerance templateIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The ids are matched against unit_tolerance_id.
                aStringBuilder.Append("unit_tolerance_id IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of templateIds
                IEnumerable<AbwUnitTolerancePayloadCache> aPartialPayloadIEnumerable =
                    m_UnitToleranceRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aUnitTolerancePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aUnitTolerancePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveAllGenprefTemplatePayloadCaches
        /// </summary>
        /// <param name="genprefTemplateIdEnumerable">genprefTemplateIdEnumerable</param>
        /// <returns>
        /// general preference payload cache
        /// </returns>
        public override IReadOnlyList<AbwGenprefTemplatePayloadCache> RetrieveAllGenprefTemplatePayloadCaches(
            IEnumerable<int> genprefTemplateIdEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<int> anTemplateIdList = new List<int>(genprefTemplateIdEnumerable);

            List<AbwGenprefTemplatePayloadCache>
                aGenprefTemplatePayloadCacheList = new List<AbwGenprefTemplatePayloadCache>();

            // Start splitting up the response by processing 100 templateIds at a time
            int ciBatchSize = 100;
            // Batches of up to 100 general preference ids.
            int ciStart = 0;
            while (ciStart < anTemplateIdList.Count)
            {
                // Append to the where clause the next set of templateIds
                List<int> anVehicleIdBatch = new List<int>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anTemplateIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anTemplateIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual genpref templateIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The ids are matched against genpref_template_id.
                aStringBuilder.Append("genpref_template_id IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of templateIds
                IEnumerable<AbwGenprefTemplatePayloadCache> aPartialPayloadIEnumerable =
                    m_GenprefTemplateRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aGenprefTemplatePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aGenprefTemplatePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveAllParametersPayloadCaches
        /// </summary>
        /// <param name="columnIdEnumerable">columnIdEnumerable</param>
        /// <returns>
        /// Parameter payload cache
        /// </returns>
        public override IReadOnlyList<AbwParameterPayloadCache> RetrieveAllParametersPayloadCaches(
            IEnumerable<Tuple<string, string, string>> columnIdEnumerable)
        {
            // The read privilege is required before the fixed parameter query is run.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            HashSet<Tuple<string, string, string>> aRequestedParameterIdSet = new HashSet<Tuple<string, string, string>>(columnIdEnumerable);

            // payloads to return 
            List<AbwParameterPayloadCache>
                aParameterPayloadCacheList = new List<AbwParameterPayloadCache>();

            // The repository read is limited to these six field names, and the requested tuples
            // are then filtered in memory. A requested tuple whose field name is not one of these
            // six is never returned, even if a matching row exists.
            string wherePredicate = "field_name = 'district' OR field_name = 'county' OR field_name = 'custodian' OR field_name = 'adminarea' OR field_name = 'nhs_ind' OR field_name = 'funcclass'";

            // Read the parameter payloads
            IReadOnlyList<AbwParameterPayloadCache> aPartialPayloadIReadOnlyList =
                m_ParameterRepositoryCache.ReadAllWhere(
                    wherePredicate);

            foreach (AbwParameterPayloadCache aPayloadCacheInstance in aPartialPayloadIReadOnlyList)
            {
                // Only the Current record of each cached payload is compared against the request.
                AbwParameterPayload aPayloadInstance = aPayloadCacheInstance.ParameterPayloadRecord.Current;

                string tableName = aPayloadInstance.TableName;
                string fieldName = aPayloadInstance.FieldName;
                string parmvalue = aPayloadInstance.Parmvalue;

                // Each stored row is kept only if its exact (table, field, value) triple was
                // requested. The order of the result follows the repository read, not the order of
                // the request.
                if (aRequestedParameterIdSet.Contains(
                    new Tuple<string, string, string>(
                        tableName,
                        fieldName,
                        parmvalue)))
                {
                    aParameterPayloadCacheList.Add(
                        aPayloadCacheInstance);
                }
            }

            return aParameterPayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveAllSysBridgeExplorerColumnPayloadCaches
        /// </summary>
        /// <param name="columnIdEnumerable">columnIdEnumerable</param>
        /// <returns>
        /// Bridge Explorer Column settings payload cache
        /// </returns>
        public override IReadOnlyList<AbwSysBridgeExplorerColumnPayloadCache> RetrieveAllSysBridgeExplorerColumnPayloadCaches(
            IEnumerable<int> columnIdEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<int> anTemplateIdList = new List<int>(columnIdEnumerable);

            List<AbwSysBridgeExplorerColumnPayloadCache>
                aBridgeExplorerColumnPayloadCacheList = new List<AbwSysBridgeExplorerColumnPayloadCache>();

            // Start splitting up the response by processing 100 templateIds at a time
            int ciBatchSize = 100;
            // Batches of up to 100 column ids.
            int ciStart = 0;
            while (ciStart < anTemplateIdList.Count)
            {
                // Append to the where clause the next set of templateIds
                List<int> anVehicleIdBatch = new List<int>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anTemplateIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anTemplateIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual columnIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The ids are matched against column_id.
                aStringBuilder.Append("column_id IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of columnIds
                IEnumerable<AbwSysBridgeExplorerColumnPayloadCache> aPartialPayloadIEnumerable =
                    m_SysBridgeExplorerColumnRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aBridgeExplorerColumnPayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aBridgeExplorerColumnPayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveAllLibVehiclePayloadCaches
        /// </summary>
        /// <param name="vehicleIdEnumerable">vehicleIdEnumerable</param>
        /// <returns>
        /// LIB-Vehicle payload cache
        /// </returns>
        public override IReadOnlyList<AbwLibVehiclePayloadCache> RetrieveAllLibVehiclePayloadCaches(
            IEnumerable<int> vehicleIdEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<int> anVehicleIdList = new List<int>(vehicleIdEnumerable);

            List<AbwLibVehiclePayloadCache>
                aVehiclePayloadCacheList = new List<AbwLibVehiclePayloadCache>();

            // Start splitting up the response by processing 100 anVehicleIds at a time
            int ciBatchSize = 100;
            // Batches of up to 100 vehicle ids. The library type is stamped only after all batches
            // have been gathered.
            int ciStart = 0;
            while (ciStart < anVehicleIdList.Count)
            {
                // Append to the where clause the next set of anVehicleIds
                List<int> anVehicleIdBatch = new List<int>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anVehicleIdList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anVehicleIdList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual anVehicleIds.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The ids are matched against vehicle_id.
                aStringBuilder.Append("vehicle_id IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    aStringBuilder.Append(
                        anVehicleIdBatch[i]);

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of anVehicleIds
                IEnumerable<AbwLibVehiclePayloadCache> aPartialPayloadIEnumerable =
                    m_LibVehicleRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aVehiclePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            // This loop runs over the combined result of all batches, so no returned vehicle is
            // skipped.
            foreach (AbwLibVehiclePayloadCache aPayload in aVehiclePayloadCacheList)
            {
                aPayload.LibVehiclePayloadRecord.Current.LibraryType = VehicleLibraryType;
            }

            return aVehiclePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveSysAnalysisModulePayloadCaches
        /// </summary>
        /// <param name="moduleGuidEnumerable">moduleGuidEnumerable</param>
        /// <returns>
        /// System Analysis Module payload cache
        /// </returns>
        public override IReadOnlyList<AbwSysAnalysisModulePayloadCache> RetrieveSysAnalysisModulePayloadCaches(
            IEnumerable<string> moduleGuidEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<string> anModuleGuidList = new List<string>(moduleGuidEnumerable);

            List<AbwSysAnalysisModulePayloadCache>
                aSysAnalysisModulePayloadCacheList = new List<AbwSysAnalysisModulePayloadCache>();

            // Start splitting up the response by processing 100 moduleGuids at a time
            int ciBatchSize = 100;
            // Batches of up to 100 guids, so the IN list stays bounded.
            int ciStart = 0;
            while (ciStart < anModuleGuidList.Count)
            {
                // Append to the where clause the next set of moduleGuids
                List<string> anVehicleIdBatch = new List<string>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anModuleGuidList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anModuleGuidList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual moduleGuids.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                aStringBuilder.Append("module_guid IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    // Guids are text, so each one is quoted and escaped, unlike the integer ids in
                    // the other reads. Integers need no quoting because Append writes only digits
                    // and an optional minus sign.
                    aStringBuilder.Append("\'");
                    aStringBuilder.Append(
                        EscapeSqlText(anVehicleIdBatch[i]));
                    aStringBuilder.Append("\'");

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of moduleGuids
                IEnumerable<AbwSysAnalysisModulePayloadCache> aPartialPayloadIEnumerable =
                    m_SysAnalysisModuleRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aSysAnalysisModulePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aSysAnalysisModulePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveSysAnalModuleComponentPayloadCaches
        /// </summary>
        /// <param name="componentGuidEnumerable">componentGuidEnumerable</param>
        /// <returns>
        /// System Analysis Module Component payload cache
        /// </returns>
        public override IReadOnlyList<AbwSysAnalModuleComponentPayloadCache> RetrieveSysAnalModuleComponentPayloadCaches(
            IEnumerable<string> componentGuidEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<string> anComponentGuidList = new List<string>(componentGuidEnumerable);

            List<AbwSysAnalModuleComponentPayloadCache>
                aSysAnalysisModuleCompnentPayloadCacheList = new List<AbwSysAnalModuleComponentPayloadCache>();

            // Start splitting up the response by processing 100 anComponentGuids at a time
            int ciBatchSize = 100;
            // Batches of up to 100 component guids.
            int ciStart = 0;
            while (ciStart < anComponentGuidList.Count)
            {
                // Append to the where clause the next set of anComponentGuids
                List<string> anVehicleIdBatch = new List<string>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anComponentGuidList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anComponentGuidList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual anComponentGuids.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                aStringBuilder.Append("component_guid IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    // Component guids are quoted and escaped in the same way as module guids. This
                    // keeps a stray quote in a value from breaking the IN list.
                    aStringBuilder.Append("\'");
                    aStringBuilder.Append(
                        EscapeSqlText(anVehicleIdBatch[i]));
                    aStringBuilder.Append("\'");


                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of anComponentGuids
                IEnumerable<AbwSysAnalModuleComponentPayloadCache> aPartialPayloadIEnumerable =
                    m_SysAnalModuleComponentRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aSysAnalysisModuleCompnentPayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aSysAnalysisModuleCompnentPayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// RetrieveSysAnalModuleFeatureCachesByModuleGuid
        /// </summary>
        /// <param name="moduleGuidEnumerable">moduleGuidEnumerable</param>
        /// <returns>
        /// System Analysis Module Feature payload cache
        /// </returns>
        public override IReadOnlyList<AbwSysAnalModuleFeaturePayloadCache>
            RetrieveSysAnalModuleFeatureCachesByModuleGuid(
            IEnumerable<string> moduleGuidEnumerable)
        {
            // The read privilege is required. When it is missing, null is returned.
            if (!SysSecurity.CanRead(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" read privilege!");

                return null;
            }

            // Variable Definitions
            List<string> anModuleGuidList = new List<string>(moduleGuidEnumerable);

            List<AbwSysAnalModuleFeaturePayloadCache>
                aSysAnalModuleFeaturePayloadCacheList = new List<AbwSysAnalModuleFeaturePayloadCache>();

            // Start splitting up the response by processing 100 moduleGuids at a time
            int ciBatchSize = 100;
            // Features are selected by the module guid they belong to, 100 modules at a time. One
            // module may bring back many feature rows.
            int ciStart = 0;
            while (ciStart < anModuleGuidList.Count)
            {
                // Append to the where clause the next set of moduleGuids
                List<string> anVehicleIdBatch = new List<string>();
                int ciLocalBatchSize = Math.Min(
                    ciBatchSize,
                    anModuleGuidList.Count - ciStart);
                anVehicleIdBatch.AddRange(
                    anModuleGuidList.GetRange(
                        ciStart,
                        ciLocalBatchSize));

                // Passed in collection is a list of individual moduleGuids.
                // Build the where clause
                StringBuilder aStringBuilder = new StringBuilder();
                // The filter is on module_guid, so every feature of each listed module is
                // returned.
                aStringBuilder.Append("module_guid IN (");
                for (int i = 0; i < anVehicleIdBatch.Count; i++)
                {
                    // The verbatim "'" is the same single quote as "\'" in the other guid reads.
                    // Both forms produce the same SQL.
                    aStringBuilder.Append(@"'");
                    aStringBuilder.Append(
                        EscapeSqlText(anVehicleIdBatch[i]));
                    aStringBuilder.Append(@"'");

                    if (i < anVehicleIdBatch.Count - 1)
                    {
                        aStringBuilder.Append(
                            @", ");
                    }
                }

                aStringBuilder.Append(")");

                // Read the payloads for the next set of moduleGuids
                IEnumerable<AbwSysAnalModuleFeaturePayloadCache> aPartialPayloadIEnumerable =
                    m_SysAnalModuleFeatureRepositoryCache.ReadAllWhere(
                        aStringBuilder.ToString());

                // Include these payloads in the list of all payloads to return
                aSysAnalModuleFeaturePayloadCacheList.AddRange(
                    aPartialPayloadIEnumerable);

                // Increment the starting point
                ciStart = ciStart + ciBatchSize;
            }

            return aSysAnalModuleFeaturePayloadCacheList.AsReadOnly();
        }

        /// <summary>
        /// SaveAnalysisModuleTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveAnalysisModuleTemplate(
            AbwSysAnalysisModulePayloadCache payloadCache)
        {
            // A null payload returns false before the privilege check, so no privilege error is
            // recorded for it.
            if (payloadCache == null)
            {
                return false;
            }

            // Creating a module requires the create privilege on the import export privilege. A
            // failure records an error and returns false without touching the repository.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_SysAnalysisModuleRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// SaveAnalysisModuleFeatureTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveAnalysisModuleFeatureTemplate(AbwSysAnalModuleFeaturePayloadCache payloadCache)
        {
            // A null feature returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required. On denial, an error is recorded and false is
            // returned.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_SysAnalModuleFeatureRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// SaveAnalysisModuleComponentTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveAnalysisModuleComponentTemplate(AbwSysAnalModuleComponentPayloadCache payloadCache)
        {
            // A null component returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required. On denial, an error is recorded and false is
            // returned.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_SysAnalModuleComponentRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// SaveAnalysisEventTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveAnalysisEventTemplate(
            AbwAnalysisEventTemplatePayloadCache payloadCache)
        {
            // A null template returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required. Nothing is written on denial.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_AnalysisEventTemplateRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// FindUniqueNameAnalysisEventTemplate
        /// </summary>
        /// <param name="sName">sName</param>
        /// <returns>
        /// Unique name for analysis event template
        /// </returns>
        public override string FindUniqueNameAnalysisEventTemplate(
            string sName)
        {
            // A null, empty or whitespace-only name returns null without asking the repository.
            if (string.IsNullOrWhiteSpace(sName))
            {
                return null;
            }

            // The name check and the search are left to the repository cache, and no privilege
            // check is made here.
            return m_AnalysisEventTemplateRepositoryCache.FindUniqueName(
                    sName,
                    0);
        }

        /// <summary>
        /// IsAnalysisEventTemplateUniqueName
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool IsAnalysisEventTemplateUniqueName(
            AbwAnalysisEventTemplatePayloadCache payloadCache)
        {
            // A null payload is reported as not unique.
            if (payloadCache == null)
            {
                return false;
            }

            AbwAnalysisEventTemplatePayload
                aAbwAnalysisEventTemplatePayload = payloadCache.AnalysisEventTemplatePayloadRecord.Current;

            // Only the Name of the Current record is checked.
            return m_AnalysisEventTemplateRepositoryCache.IsUniqueName(
                aAbwAnalysisEventTemplatePayload.Name,
                0);
        }

        /// <summary>
        /// ExistsAnalysisTemplate
        /// </summary>
        /// <param name="iAnalysisTemplateId">iAnalysisTemplateId</param>
        /// <returns>
        /// true for found false for not
        /// </returns>
        public override bool ExistsAnalysisTemplate(
            int iAnalysisTemplateId)
        {
            // No privilege check is made, and the answer comes straight from the repository cache.
            return m_AnalysisEventTemplateRepositoryCache.Exists(
                iAnalysisTemplateId);
        }

        /// <summary>
        /// SaveLoadcomboSettingTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveLoadcomboSettingTemplate(
            AbwLoadcomboSettingTemplatePayloadCache payloadCache)
        {
            // A null template returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_LoadcomboSettingTemplateRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// IsLoadcomboSettingTemplateUniqueName
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool IsLoadcomboSettingTemplateUniqueName(
            AbwLoadcomboSettingTemplatePayloadCache payloadCache)
        {
            // A null payload is reported as not unique.
            if (payloadCache == null)
            {
                return false;
            }

            AbwLoadcomboSettingTemplatePayload
                aAbwLoadcomboSettingTemplatePayload = payloadCache.LoadcomboSettingTemplatePayloadRecord.Current;

            return m_LoadcomboSettingTemplateRepositoryCache.IsUniqueName(
                aAbwLoadcomboSettingTemplatePayload.Name,
                0);
        }

        /// <summary>
        /// FindUniqueNameLoadcomboSettingTemplate
        /// </summary>
        /// <param name="sName">sName</param>
        /// <returns>
        /// unique loadcombination template name
        /// </returns>
        public override string FindUniqueNameLoadcomboSettingTemplate(
            string sName)
        {
            // A blank or null name returns null.
            if (string.IsNullOrWhiteSpace(sName))
            {
                return null;
            }

            return m_LoadcomboSettingTemplateRepositoryCache.FindUniqueName(
                    sName,
                    0);
        }

        /// <summary>
        /// SaveLoadPaletteTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveLoadPaletteTemplate(
            AbwLoadPaletteTemplatePayloadCache payloadCache)
        {
            // A null template returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_LoadPaletteTemplateRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// IsLoadPaletteTemplateUniqueName
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool IsLoadPaletteTemplateUniqueName(
            AbwLoadPaletteTemplatePayloadCache payloadCache)
        {
            // A null payload is reported as not unique.
            if (payloadCache == null)
            {
                return false;
            }

            AbwLoadPaletteTemplatePayload
                aAbwLoadPaletteTemplatePayload = payloadCache.LoadPaletteTemplatePayloadRecord.Current;

            return m_LoadPaletteTemplateRepositoryCache.IsUniqueName(
                aAbwLoadPaletteTemplatePayload.Name,
                0);
        }

        /// <summary>
        /// FindUniqueNameLoadPaletteTemplate
        /// </summary>
        /// <param name="sName">sName</param>
        /// <returns>
        /// unique loadpalette template name
        /// </returns>
        public override string FindUniqueNameLoadPaletteTemplate(
            string sName)
        {
            // A blank or null name returns null.
            if (string.IsNullOrWhiteSpace(sName))
            {
                return null;
            }

            return m_LoadPaletteTemplateRepositoryCache.FindUniqueName(
                    sName,
                    0);
        }

        /// <summary>
        /// SaveLibDefault
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveLibDefault(
            AbwLibDefaultPayloadCache payloadCache)
        {
            // A null payload returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // Updates check the write privilege, while the template saves check the create
            // privilege. A user may therefore be able to do one and not the other.
            if (!SysSecurity.CanWrite(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" write privilege!");

                return false;
            }

            // The payload is marked Modified before Update so the repository treats it as a change
            // to an existing row. This method never creates a row.
            payloadCache.SetStatus(PayloadStatus.Modified);

            return m_LibDefaultRepositoryCache.Update(
                payloadCache);
        }

        /// <summary>
        /// ExistsSysAnalysisModule
        /// </summary>
        /// <param name="sModuleGuid">sModuleGuid</param>
        /// <returns>
        /// true for found false for not
        /// </returns>
        public override bool ExistsSysAnalysisModule(
            string sModuleGuid)
        {
            // No privilege check is made, and the answer comes straight from the repository cache.
            return m_SysAnalysisModuleRepositoryCache.Exists(
                sModuleGuid);
        }

        /// <summary>
        /// ExistsSysAnalModuleComponent
        /// </summary>
        /// <param name="sComponentGuid">sComponentGuid</param>
        /// <returns>
        /// true for found false for not
        /// </returns>
        public override bool ExistsSysAnalModuleComponent(
            string sComponentGuid)
        {
            // No privilege check is made, and the answer comes straight from the repository cache.
            return m_SysAnalModuleComponentRepositoryCache.Exists(
                sComponentGuid);
        }

        /// <summary>
        /// ExistsSysAnalModuleFeature
        /// </summary>
        /// <param name="sModuleGuid">sModuleGuid</param>
        /// <param name="sComponentGuid">sComponentGuid</param>
        /// <returns>
        /// true for found false for not
        /// </returns>
        public override bool ExistsSysAnalModuleFeature(
            string sModuleGuid,
            string sComponentGuid)
        {
            // A feature is identified by its module and component guids together.
            return m_SysAnalModuleFeatureRepositoryCache.Exists(
                sModuleGuid,
                sComponentGuid);
        }

        /// <summary>
        /// ExistsLibLrfdRangeOfApp
        /// </summary>
        /// <param name="iLibLrfdRangeOfAppId">iLibLrfdRangeOfAppId</param>
        /// <returns>
        /// true for found false for not
        /// </returns>
        public override bool ExistsLibLrfdRangeOfApp(
            int iLibLrfdRangeOfAppId)
        {
            // No privilege check is made, and the answer comes straight from the repository cache.
            return m_LibLrfdRangeOfAppRepositoryCache.Exists(
                iLibLrfdRangeOfAppId);
        }

        /// <summary>
        /// SaveUnitTolerance
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveUnitTolerance(
            AbwUnitTolerancePayloadCache payloadCache)
        {
            // A null payload returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The write privilege is required, because this is an update.
            if (!SysSecurity.CanWrite(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" write privilege!");

                return false;
            }

            // Unit tolerances are only ever updated here, never created. The payload is marked
            // Modified so the repository writes it as a change to an existing row.
            payloadCache.SetStatus(PayloadStatus.Modified);

            return m_UnitToleranceRepositoryCache.Update(
                payloadCache);
        }

        /// <summary>
        /// SaveGenprefTemplate
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveGenprefTemplate(
            AbwGenprefTemplatePayloadCache payloadCache)
        {
            // A null template returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            return m_GenprefTemplateRepositoryCache.Create(
                payloadCache);
        }

        /// <summary>
        /// IsGenprefTemplateUniqueName
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool IsGenprefTemplateUniqueName(
            AbwGenprefTemplatePayloadCache payloadCache)
        {
            // A null payload is reported as not unique.
            if (payloadCache == null)
            {
                return false;
            }

            AbwGenprefTemplatePayload
                aAbwGenprefTemplatePayload = payloadCache.GenprefTemplatePayloadRecord.Current;

            return m_GenprefTemplateRepositoryCache.IsUniqueName(
                aAbwGenprefTemplatePayload.Name,
                0);
        }

        /// <summary>
        /// FindUniqueNameGenprefTemplate
        /// </summary>
        /// <param name="sName">sName</param>
        /// <returns>
        /// unique genpref template name
        /// </returns>
        public override string FindUniqueNameGenprefTemplate(
            string sName)
        {
            // A blank or null name returns null.
            if (string.IsNullOrWhiteSpace(sName))
            {
                return null;
            }

            return m_GenprefTemplateRepositoryCache.FindUniqueName(
                    sName,
                    0);
        }

        /// <summary>
        /// ExistsGeneralPreferenceTemplate
        /// </summary>
        /// <param name="iGeneralPreferenceTemplateId">iGeneralPreferenceTemplateId</param>
        /// <returns>
        /// true for found false for not
        /// </returns>
        public override bool ExistsGeneralPreferenceTemplate(
            int iGeneralPreferenceTemplateId)
        {
            // No privilege check is made, and the answer comes straight from the repository cache.
            return m_GenprefTemplateRepositoryCache.Exists(
                iGeneralPreferenceTemplateId);
        }

        /// <summary>
        /// SaveParameters
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveParameters(AbwParameterPayloadCache payloadCache)
        {
            // Stays false unless a repository Update or Create call runs and reports success.
            bool bResult = false;

            // A null payload returns false before any privilege check or read.
            if (payloadCache == null)
            {
                return false;
            }

            // The write privilege covers both branches below, the update and the create. The
            // create privilege is not checked.
            if (!SysSecurity.CanWrite(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" write privilege!");

                return false;
            }

            // The incoming payload's current record supplies the table, field and value used as
            // the lookup key. The same record receives the existing ParameterId later on.
            AbwParameterPayload aPayload = payloadCache.ParameterPayloadRecord.Current;

            string tableName = aPayload.TableName;
            string fielName = aPayload.FieldName;
            string parmValue = aPayload.Parmvalue;

            // The three values are each passed through EscapeSqlText before being placed inside
            // quotes. A value such as O'Brien becomes O''Brien, so the quote cannot end the
            // literal early. The predicate matches on all three columns together, so a row counts
            // as existing only when table, field and value all agree.
            string wherePredicate = @"table_name ='" + EscapeSqlText(tableName) + @"' AND field_name = '" + EscapeSqlText(fielName) + @"' AND parmvalue = '" + EscapeSqlText(parmValue) + @"' ";

            // Payload ID default to -1
            int iPayloadId = -1;

            // Read from the repository with a where clause.
            IReadOnlyList<AbwParameterPayloadCache>
                aParameterPayloadCacheList = m_ParameterRepositoryCache.ReadAllWhere(
                    wherePredicate);

            // there will be a maximum of 1 row returned.
            if (aParameterPayloadCacheList.Count > 1)
            {
                SysError.Add(
                    @"Error reading existing parameter!");

                return false;
            }

            if (aParameterPayloadCacheList.Count > 0)
            {
                iPayloadId = aParameterPayloadCacheList[0].ParameterPayloadRecord.Current.ParameterId;
            }

            // -1 is the marker for no matching row. When a row exists, its id is copied onto the
            // incoming payload, so the update lands on that row and does not insert a duplicate.
            // When no row exists, the payload is created as new.
            if (iPayloadId != -1)
            {
                // The status is marked Modified and the existing ParameterId is set before Update
                // is called. If Update ran first, the payload would carry whatever id it arrived
                // with, not the id of the stored row.
                payloadCache.SetStatus(PayloadStatus.Modified);
                aPayload.ParameterId = iPayloadId;
                bResult = m_ParameterRepositoryCache.Update(
                    payloadCache);
            }
            else
            {
                bResult = m_ParameterRepositoryCache.Create(
                    payloadCache);
            }

            return bResult;
        }

        /// <summary>
        /// SaveSysBridgeExplorerColumn
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveSysBridgeExplorerColumn(
            AbwSysBridgeExplorerColumnPayloadCache payloadCache)
        {
            // A null payload returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The write privilege is required, because this is an update.
            if (!SysSecurity.CanWrite(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" write privilege!");

                return false;
            }

            // Explorer columns are only ever updated here, and the Modified status is what tells
            // the repository to write the change.
            payloadCache.SetStatus(PayloadStatus.Modified);

            return m_SysBridgeExplorerColumnRepositoryCache.Update(
                payloadCache);
        }

        /// <summary>
        /// SaveLibVehicle
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool SaveLibVehicle(
            AbwLibVehiclePayloadCache payloadCache)
        {
            // A null vehicle returns false with no error recorded.
            if (payloadCache == null)
            {
                return false;
            }

            // The create privilege is required.
            if (!SysSecurity.CanCreate(
                ImportExportPrivilegeId))
            {
                SysError.Add(
                    @"User does not have " +
                    SysSecurity.GetPrivilegeName(
                        ImportExportPrivilegeId) +
                    @" create privilege!");

                return false;
            }

            // The library type is stamped on before Create, so every vehicle saved here is stored
            // with VehicleLibraryType, whatever the caller set.
            payloadCache.LibVehiclePayloadRecord.Current.LibraryType = VehicleLibraryType;

            return m_LibVehicleRepositoryCache.Create(payloadCache);
        }

        /// <summary>
        /// IsLibVehicleUniqueName
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// true for success or false for failure
        /// </returns>
        public override bool IsLibVehicleUniqueName(
            AbwLibVehiclePayloadCache payloadCache)
        {
            // A null payload is reported as not unique.
            if (payloadCache == null)
            {
                return false;
            }

            AbwLibVehiclePayload
                aAbwLibVehiclePayload = payloadCache.LibVehiclePayloadRecord.Current;

            return m_LibVehicleRepositoryCache.IsUniqueName(
                aAbwLibVehiclePayload.Name,
                0);
        }

        /// <summary>
        /// FindLibVehicle
        /// </summary>
        /// <param name="payloadCache">payloadCache</param>
        /// <returns>
        /// libVehicle Id value
        /// </returns>
        public override int FindLibVehicle(
            AbwLibVehiclePayloadCache payloadCache)
        {
            // -1 is returned for a null payload, and no repository call is made.
            if (payloadCache == null)
            {
                return -1;
            }

            // The search itself is left to the repository cache.
            return m_LibVehicleRepositoryCache.FindLibVehicle(payloadCache);
        }

        /// <summary>
        /// FindUniqueNameLibVehicle
        /// </summary>
        /// <param name="sName">sName</param>
        /// <returns>
        /// unique lib vehicle name
        /// </returns>
        public override string FindUniqueNameLibVehicle(
            string sName)
        {
            // A blank or null name returns null.
            if (string.IsNullOrWhiteSpace(sName))
            {
                return null;
            }

            return m_LibVehicleRepositoryCache.FindUniqueName(
                    sName,
                    0);
        }

        #endregion Public Functions

        /// <summary>
        /// private functions
        /// </summary>
        #region Private Functions

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a quoted SQL literal
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>
        /// escaped value
        /// </returns>
        private static string EscapeSqlText(
            string value)
        {
            // Doubling single quotes is the only escaping done. The result is safe to use only
            // between single quotes in a SQL text literal. A null input returns null. When that
            // null is appended to a StringBuilder, nothing is added, so the literal becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion Private Functions
    }
}
