/*
 * Declares, with no shared logic, the operations that import and export system-level templates and
 * library data as payload caches. Each data kind follows the same pattern: a bulk retrieve by a
 * list of keys, a Save that takes one payload cache and, depending on the kind, an Exists check by
 * key, a unique-name test and a FindUniqueName helper. Keys differ by kind: int ids for most
 * templates, string GUIDs for analysis modules and their parts, and three-string tuples for
 * parameters. Results come back as bool, string or int values.
 */
#region

using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Load;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoSystemImportExportManger : DoManagerBase
    {
        #region Data Members


        #endregion

        #region Methods

        /// <summary>
        /// Each bulk retrieve takes an IEnumerable of keys and returns a read-only list; the
        /// subclass decides how missing or duplicate keys are handled.
        /// </summary>
        public abstract IReadOnlyList<AbwAnalysisEventTemplatePayloadCache> RetrieveAllAnalysisEventTemplatePayloadCaches(
           IEnumerable<int> templateIdList);

        public abstract IReadOnlyList<AbwLoadcomboSettingTemplatePayloadCache> RetrieveAllLoadcomboSettingTemplatePayloadCaches(
             IEnumerable<int> loadComboTemplateIdList);

        public abstract IReadOnlyList<AbwLoadPaletteTemplatePayloadCache> RetrieveAllLoadPaletteTemplatePayloadCaches(
            IEnumerable<int> loadPaletteTemplateIdList);

        /// <summary>
        /// The library defaults come back as a single cache with no key argument, unlike the other
        /// kinds.
        /// </summary>
        public abstract AbwLibDefaultPayloadCache RetrieveLibDefaultPayloadCache();

        public abstract IReadOnlyList<AbwUnitTolerancePayloadCache> RetrieveAllUnitTolerancePayloadCaches(
            IEnumerable<int> unitToleranceIdList);

        public abstract IReadOnlyList<AbwGenprefTemplatePayloadCache> RetrieveAllGenprefTemplatePayloadCaches(
          IEnumerable<int> genprefTemplateIdList);

        /// <summary>
        /// Parameters are keyed by a tuple of three strings instead of an int id.
        /// </summary>
        public abstract IReadOnlyList<AbwParameterPayloadCache> RetrieveAllParametersPayloadCaches(
           IEnumerable<Tuple<string, string, string>> columnIdEnumerable);

        public abstract IReadOnlyList<AbwSysBridgeExplorerColumnPayloadCache> RetrieveAllSysBridgeExplorerColumnPayloadCaches(
            IEnumerable<int> columnIdList);

        public abstract IReadOnlyList<AbwLibVehiclePayloadCache> RetrieveAllLibVehiclePayloadCaches(
           IEnumerable<int> vehicleIdEnumerable);

        /// <summary>
        /// Analysis modules, components and features are keyed by GUID strings, and features are
        /// fetched by their module's GUID.
        /// </summary>
        public abstract IReadOnlyList<AbwSysAnalysisModulePayloadCache> RetrieveSysAnalysisModulePayloadCaches(
           IEnumerable<string> moduleGuidEnumerable);

        public abstract IReadOnlyList<AbwSysAnalModuleComponentPayloadCache> RetrieveSysAnalModuleComponentPayloadCaches(
            IEnumerable<string> componentGuidEnumerable);

        public abstract IReadOnlyList<AbwSysAnalModuleFeaturePayloadCache> RetrieveSysAnalModuleFeatureCachesByModuleGuid(
           IEnumerable<string> moduleGuidEnumerable);

        public abstract bool SaveAnalysisModuleTemplate(AbwSysAnalysisModulePayloadCache payloadCache);

        public abstract bool ExistsSysAnalysisModule(string sModuleGuid);

        public abstract bool SaveAnalysisModuleFeatureTemplate(AbwSysAnalModuleFeaturePayloadCache payloadCache);

        /// <summary>
        /// A feature is identified by the pair of its module GUID and its component GUID.
        /// </summary>
        public abstract bool ExistsSysAnalModuleFeature(string sModuleGuid, string sComponentGuid);

        public abstract bool SaveAnalysisModuleComponentTemplate(AbwSysAnalModuleComponentPayloadCache payloadCache);

        public abstract bool ExistsSysAnalModuleComponent(string sComponentGuid);

        public abstract bool SaveAnalysisEventTemplate(AbwAnalysisEventTemplatePayloadCache payloadCache);

        /// <summary>
        /// Named templates pair a unique-name test on the cache with a FindUniqueName that takes a
        /// name string and returns a string. A caller can therefore test a name and get a
        /// replacement string before saving.
        /// </summary>
        public abstract bool IsAnalysisEventTemplateUniqueName(AbwAnalysisEventTemplatePayloadCache payloadCache);

        public abstract string FindUniqueNameAnalysisEventTemplate(string sName);

        public abstract bool ExistsAnalysisTemplate(int iAnalysisTemplateId);

        public abstract bool SaveLoadcomboSettingTemplate(AbwLoadcomboSettingTemplatePayloadCache payloadCache);

        public abstract bool IsLoadcomboSettingTemplateUniqueName(AbwLoadcomboSettingTemplatePayloadCache payloadCache);

        public abstract string FindUniqueNameLoadcomboSettingTemplate(string sName);

        public abstract bool SaveLoadPaletteTemplate(AbwLoadPaletteTemplatePayloadCache payloadCache);

        public abstract bool IsLoadPaletteTemplateUniqueName(AbwLoadPaletteTemplatePayloadCache payloadCache);

        public abstract string FindUniqueNameLoadPaletteTemplate(string sName);

        public abstract bool SaveLibDefault(AbwLibDefaultPayloadCache payloadCache);

        /// <summary>
        /// Checks an id for LibLrfdRangeOfApp; this class has no matching save or retrieve for it.
        /// </summary>
        public abstract bool ExistsLibLrfdRangeOfApp(int iLibLrfdRangeOfAppId);

        public abstract bool SaveUnitTolerance(AbwUnitTolerancePayloadCache payloadCache);

        public abstract bool SaveGenprefTemplate(AbwGenprefTemplatePayloadCache payloadCache);

        public abstract bool IsGenprefTemplateUniqueName(AbwGenprefTemplatePayloadCache payloadCache);

        public abstract string FindUniqueNameGenprefTemplate(string sName);

        public abstract bool ExistsGeneralPreferenceTemplate(int iGeneralPreferenceTemplateId);

        public abstract bool SaveParameters(AbwParameterPayloadCache payloadCache);

        public abstract bool SaveSysBridgeExplorerColumn(AbwSysBridgeExplorerColumnPayloadCache payloadCache);

        public abstract bool SaveLibVehicle(AbwLibVehiclePayloadCache payloadCache);

        public abstract bool IsLibVehicleUniqueName(AbwLibVehiclePayloadCache payloadCache);

        /// <summary>
        /// Returns an int for a vehicle cache, unlike the bool Exists checks used for other kinds.
        /// </summary>
        public abstract int FindLibVehicle(AbwLibVehiclePayloadCache payloadCache);

        public abstract string FindUniqueNameLibVehicle(string sName);
       #endregion

    }
}
