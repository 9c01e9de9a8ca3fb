/*
 * Builds an export of selected system components and saves it to a file. The user must hold read
 * privilege 27; then a new SystemImportExportDocument passes through ten steps in a fixed order,
 * each clearing its own section, fetching payload caches through the manager and appending them.
 * The first step that returns false ends the run, and Save is never reached. The last two steps
 * add no selected items; they scan the analysis event templates added by the first step and pull
 * in the vehicles, analysis modules, features and components those templates reference. The first
 * step must therefore stay ahead of both.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport
{
    /// <summary>
    /// Driver for system component export.
    /// </summary>
    public class SystemExportDriver
    {
        /// <summary>
        /// Resolved once in the constructor and used by every retrieval step, so one driver
        /// instance always exports through the same manager.
        /// </summary>
        private DoSystemImportExportManger m_SystemImportExportManager;

        /// <summary>
        /// Instantiates an instance of the SystemExportDriver class.
        /// </summary>
        public SystemExportDriver()
        {
            // Each driver takes its manager at construction; a driver built before the manager is
            // available would keep whatever GetManager returned here.
            m_SystemImportExportManager = BRIDGEWare.GetManager<DoSystemImportExportManger>();
        }

        /// <summary>
        /// Exports the components within the specified SystemExportSettings
        /// </summary>
        /// <param name="systemExportSettings">The settings naming the components to export</param>
        /// <param name="sFilePath">The file path to store the output</param>
        /// <returns>True if the export method succeeded.</returns>
        public bool Export(SystemExportSettings systemExportSettings, string sFilePath)
        {
            // The privilege is checked before any document is created, so a refused user gets one
            // SysError entry naming the privilege and no export work is done.
            if (SysSecurity.CanRead(27) == false)
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(27) + " read privileges!");
                return false;
            }

            try
            {
                // A new document per call means nothing from an earlier export can leak into this
                // file, even apart from the per-section clearing in each step.
                SystemImportExportDocument systemImportExportDocument = new SystemImportExportDocument();
                
                // This step must run first: ExportLibVehicleDependency and
                // ExportAnalysisModuleComponentFeatureDependency read the event templates it
                // places in the document.
                if (!ExportSystemAnalysisEventTemplate(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                
                if (!ExportSystemLoadcomboSettingsTemplate(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                if (!ExportSystemLoadPaletteTemplate(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                // Unlike the list-based steps, this one adds at most one cache, and only when
                // HasSystemDefaults is set.
                if (!ExportSystemLibDefault(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                if (!ExportSystemUnitToleranace(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                if (!ExportSystemGenPrefTemplate(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                if (!ExportParamtrs(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                if (!ExportSystemCustomAgencyFields(systemExportSettings, systemImportExportDocument))
                {
                    return false;
                }
                // Vehicles are not chosen in the settings; they are derived from the event
                // templates already in the document.
                if (!ExportLibVehicleDependency(systemImportExportDocument))
                {
                    return false;
                }
                // Runs last among the steps; like the vehicle step, it takes its input from the
                // event templates rather than from the settings.
                if (!ExportAnalysisModuleComponentFeatureDependency(systemImportExportDocument))
                {
                    return false;
                }

                // Reached only after all ten steps returned true; a false from Save is passed on
                // to the caller unchanged.
                if (!systemImportExportDocument.Save(sFilePath))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions that escape the steps' own handlers, such as those thrown
                // while scanning records in the two dependency steps outside their try blocks, and
                // any thrown by Save.
                SysError.Add("Error saving system export file!", ex);
                return false;
            }

            return true;
        }

        private bool ExportSystemAnalysisEventTemplate(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            // Clearing first keeps a second call on the same document from duplicating templates.
            document.AnalysisEventTemplatePayloadCacheList.Clear();

            try
            {
                // A null result counts as failure, but only the exception path adds a SysError
                // entry, so a null return fails the export without a message from this method.
                var analysisEventTemplatePayloadCachList = m_SystemImportExportManager.RetrieveAllAnalysisEventTemplatePayloadCaches(systemExportSettings.AnalysisEventTemplateIdList);
                if (analysisEventTemplatePayloadCachList == null)
                {
                    return false;
                }

                foreach (AbwAnalysisEventTemplatePayloadCache item in analysisEventTemplatePayloadCachList)
                {
                    // The retrieved records are changed in place: OwnerId and PrivateInd are
                    // nulled on each one before it goes into the document, so exported templates
                    // carry neither value.
                    item.AnalysisEventTemplatePayloadRecord.Current.OwnerId = null;
                    item.AnalysisEventTemplatePayloadRecord.Current.PrivateInd = null;
                    document.AnalysisEventTemplatePayloadCacheList.Add(item);
                }
            }
            catch(Exception ex)
            {
                SysError.Add("Error retrieving AnalysisEventTemplatePayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportSystemLoadcomboSettingsTemplate(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            document.LoadcomboSettingTemplatePayloadCacheList.Clear();

            try
            {
                var loadComboTempaltePayloadCacheList = m_SystemImportExportManager.RetrieveAllLoadcomboSettingTemplatePayloadCaches(systemExportSettings.LoadComboTemplateIdList);
                if (loadComboTempaltePayloadCacheList == null)
                {
                    return false;
                }

                foreach (AbwLoadcomboSettingTemplatePayloadCache item in loadComboTempaltePayloadCacheList)
                {
                    // Load combo setting templates are copied as retrieved; unlike event
                    // templates, no fields are cleared.
                    document.LoadcomboSettingTemplatePayloadCacheList.Add(item);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLoadcomboSettingTemplatePayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportSystemLoadPaletteTemplate(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            document.LoadPaletteTemplatePayloadCacheList.Clear();

            try
            {
                var loadPaletteTempaltePayloadCacheList = m_SystemImportExportManager.RetrieveAllLoadPaletteTemplatePayloadCaches(systemExportSettings.LoadPaletteTemplateIdList);
                if (loadPaletteTempaltePayloadCacheList == null)
                {
                    return false;
                }

                foreach (AbwLoadPaletteTemplatePayloadCache item in loadPaletteTempaltePayloadCacheList)
                {
                    // Load palette templates are likewise added without changes.
                    document.LoadPaletteTemplatePayloadCacheList.Add(item);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLoadPaletteTemplatePayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportSystemLibDefault(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            // Reset before the check so that, when defaults are not requested, the document holds
            // null rather than a value from an earlier run.
            document.LibDefaultPayloadCache = null;
            try
            {
                if (systemExportSettings.HasSystemDefaults)
                {
                    var libDefaultPayloadCache = m_SystemImportExportManager.RetrieveLibDefaultPayloadCache();
                    if (libDefaultPayloadCache == null)
                    {
                        // When defaults were requested, a null result fails the whole export
                        // rather than quietly omitting them.
                        return false;
                    }
                    document.LibDefaultPayloadCache = libDefaultPayloadCache;
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibDefaultPayloadCache during system export!", ex);
                return false;
            }
            return true;
        }

        private bool ExportSystemUnitToleranace(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            document.UnitTolerancePayloadCacheList.Clear();

            try
            {
                // Unit tolerances are fetched by the ids in UnitToleranceIdList, following the
                // same clear, fetch and append pattern as the other template steps.
                var unitTolerancePayloadCacheList = m_SystemImportExportManager.RetrieveAllUnitTolerancePayloadCaches(systemExportSettings.UnitToleranceIdList);
                if (unitTolerancePayloadCacheList == null)
                {
                    return false;
                }

                foreach (AbwUnitTolerancePayloadCache item in unitTolerancePayloadCacheList)
                {
                    document.UnitTolerancePayloadCacheList.Add(item);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwUnitTolerancePayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportSystemGenPrefTemplate(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            document.GenprefTemplatePayloadCacheList.Clear();

            try
            {
                // Genpref templates are selected by id, and a null result stops the export like
                // the other list steps.
                var genprefTempalte = m_SystemImportExportManager.RetrieveAllGenprefTemplatePayloadCaches(systemExportSettings.GenprefTemplateIdList);
                if (genprefTempalte == null)
                {
                    return false;
                }

                foreach (AbwGenprefTemplatePayloadCache item in genprefTempalte)
                {
                    document.GenprefTemplatePayloadCacheList.Add(item);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwGenprefTemplatePayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportParamtrs(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            document.ParameterPayloadCacheList.Clear();

            try
            {
                // Parameters are chosen by three-string tuples from ParamtrsPayloadList rather
                // than by integer ids.
                var paramterPayloadCacheList = m_SystemImportExportManager.RetrieveAllParametersPayloadCaches(systemExportSettings.ParamtrsPayloadList);
                if (paramterPayloadCacheList == null)
                {
                    return false;
                }

                foreach (AbwParameterPayloadCache item in paramterPayloadCacheList)
                {
                    document.ParameterPayloadCacheList.Add(item);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwParameterPayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportSystemCustomAgencyFields(SystemExportSettings systemExportSettings, SystemImportExportDocument document)
        {
            document.SysBridgeExplorerColumnPayloadCachList.Clear();

            try
            {
                // Custom agency fields are exported as the SysBridgeExplorerColumn caches named by
                // CustomAgencyColumnIdList.
                var sysBridgeExplorerColumnPayloadCacheList = m_SystemImportExportManager.RetrieveAllSysBridgeExplorerColumnPayloadCaches(systemExportSettings.CustomAgencyColumnIdList);
                if (sysBridgeExplorerColumnPayloadCacheList == null)
                {
                    return false;
                }

                foreach (AbwSysBridgeExplorerColumnPayloadCache item in sysBridgeExplorerColumnPayloadCacheList)
                {
                    document.SysBridgeExplorerColumnPayloadCachList.Add(item);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwSysBridgeExplorerColumnPayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportLibVehicleDependency(SystemImportExportDocument document)
        {
            document.LibVehiclePayloadCacheDependencyList.Clear();
            // The list keeps vehicle ids in first-seen order and the hash set gives quick
            // duplicate checks. Example: vehicle ids 5, 3, 5, 7 across all event vehicle records
            // give the list [5, 3, 7].
            List<int> vehicleIdList = new List<int>();
            HashSet<int> vehicleIdHash = new HashSet<int>();
            foreach (var analysisEventTemplatePayloadCache in document.AnalysisEventTemplatePayloadCacheList)
            {
                foreach (var eventVehicleTemplatePayloadRecord in analysisEventTemplatePayloadCache.EventVehicleTemplatePayloadRecordList)
                {
                    var vehicleId = new int?(eventVehicleTemplatePayloadRecord.Current.VehicleId);
                    //first make sure it has a value, then make sure that we haven't already added it.
                    if (vehicleId.HasValue && !vehicleIdHash.Contains(vehicleId.Value))
                    {
                        vehicleIdList.Add(vehicleId.Value);
                        vehicleIdHash.Add(vehicleId.Value);
                    }

                }
            }

            try
            {
                // If no event templates were exported, an empty id list is passed here, and the
                // outcome depends on what the manager returns for it.
                var libVehiclePayloadCacheList = m_SystemImportExportManager.RetrieveAllLibVehiclePayloadCaches(vehicleIdList);
                if (libVehiclePayloadCacheList == null)
                {
                    return false;
                }

                foreach (var libVehiclePayloadCache in libVehiclePayloadCacheList)
                {
                    // These go into a dependency list kept separate from the user-selected
                    // sections.
                    document.LibVehiclePayloadCacheDependencyList.Add(libVehiclePayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwLibVehiclePayloadCache(s) during system export!", ex);
                return false;
            }

            return true;
        }

        private bool ExportAnalysisModuleComponentFeatureDependency(SystemImportExportDocument document)
        {
            // All three dependency lists are cleared up front. If a later lookup fails, the
            // earlier lists stay filled, but Export then returns false and the document is not
            // saved.
            document.SysAnalysisModulePayloadCacheDependencyList.Clear();
            document.SysAnalModuleFeaturePayloadCacheDependencyList.Clear();
            document.SysAnalModuleComponentPayloadCacheDependencyList.Clear();
            // Same ordered, de-duplicated collection as for vehicles, keyed by module guid string.
            // Blank or whitespace guids are skipped. Example: "A", "", "A", "B" give ["A", "B"].
            List<string> analysisModuleGuidList = new List<string>();
            HashSet<string> analysisModuleGuidHash = new HashSet<string>();
            foreach (var analysisEventTemplatePayloadCache in document.AnalysisEventTemplatePayloadCacheList)
            {
                foreach (var eventComponentTemplatePayloadRecord in analysisEventTemplatePayloadCache.EventComponentTemplatePayloadRecordList)
                {
                    var analysisModuleGuid = eventComponentTemplatePayloadRecord.Current.AnalysisModuleGuid;
                    //first make sure it has a value, then make sure that we haven't already added it.
                    if (!string.IsNullOrWhiteSpace(analysisModuleGuid) && !analysisModuleGuidHash.Contains(analysisModuleGuid))
                    {
                        analysisModuleGuidList.Add(analysisModuleGuid);
                        analysisModuleGuidHash.Add(analysisModuleGuid);
                    }

                }
            }

            try
            {
                // Modules are fetched by the guids collected from the event component records.
                var sysAnalysisModulePayloadCacheList = m_SystemImportExportManager.RetrieveSysAnalysisModulePayloadCaches(analysisModuleGuidList);
                if (sysAnalysisModulePayloadCacheList == null)
                {
                    return false;
                }

                foreach (var sysAnalysisModulePayloadCache in sysAnalysisModulePayloadCacheList)
                {
                    document.SysAnalysisModulePayloadCacheDependencyList.Add(sysAnalysisModulePayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwSysAnalysisModulePayloadCache(s) during system export!", ex);
                return false;
            }
            
            //Now go over all the analysis module features that are needed. 
            try
            {
                // Features are looked up by the same module guid list, so every feature of each
                // referenced module is included, not only features named by the templates.
                var sysAnalModuleFeaturePayloadCacheList = m_SystemImportExportManager.RetrieveSysAnalModuleFeatureCachesByModuleGuid(analysisModuleGuidList);
                if (sysAnalModuleFeaturePayloadCacheList == null)
                {
                    return false;
                }

                foreach (var sysAnalModuleFeaturePayloadCache in sysAnalModuleFeaturePayloadCacheList)
                {
                    document.SysAnalModuleFeaturePayloadCacheDependencyList.Add(sysAnalModuleFeaturePayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwSysAnalModuleFeaturePayloadCache(s) during system export!", ex);
                return false;
            }

            //Now need to scratch out a list of the analysis module components referenced by the list of analysis module features we have.
            List<string> analysisModuleComponentGuidList = new List<string>();
            // Component guids come from the features just added to the document, so this scan has
            // to follow the feature retrieval above.
            HashSet<string> analysisModuleCompoentGuidHash = new HashSet<string>();
            foreach (var sysAnalModuleFeaturePayloadCache in document.SysAnalModuleFeaturePayloadCacheDependencyList)
            {
                // Comparisons are exact string matches, so guids differing only in letter case
                // count as separate entries.
                var analysisModuleComponentGuid = sysAnalModuleFeaturePayloadCache.SysAnalModuleFeaturePayloadRecord.Current.ComponentGuid;
                //first make sure it has a value, then make sure that we haven't already added it.
                if (!string.IsNullOrWhiteSpace(analysisModuleComponentGuid) && !analysisModuleCompoentGuidHash.Contains(analysisModuleComponentGuid))
                {
                    analysisModuleComponentGuidList.Add(analysisModuleComponentGuid);
                    analysisModuleCompoentGuidHash.Add(analysisModuleComponentGuid);
                }
            }

            //And now do a final set of references for the analysis module component for our analysis module features.
            try
            {
                // Components are the final link, module to feature to component, and are fetched
                // only for guids some retrieved feature names.
                var sysAnalModuleComponentPayloadCacheList = m_SystemImportExportManager.RetrieveSysAnalModuleComponentPayloadCaches(analysisModuleComponentGuidList);
                if (sysAnalModuleComponentPayloadCacheList == null)
                {
                    return false;
                }

                foreach (var sysAnalModuleComponentPayloadCache in sysAnalModuleComponentPayloadCacheList)
                {
                    document.SysAnalModuleComponentPayloadCacheDependencyList.Add(sysAnalModuleComponentPayloadCache);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Error retrieving AbwSysAnalModuleComponentPayloadCache(s) during system export!", ex);
                return false;
            }

            // True only when all three lookups returned non-null results and none threw.
            return true;
        }

    }
}
