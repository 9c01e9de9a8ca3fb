/*
 * Imports system-level records from a prepared SystemImportSettings into the target system through
 * a DoSystemImportExportManger. Save checks privileges and then runs a fixed series of import
 * steps. Analysis modules, components and features come first, then library vehicles, then
 * analysis event templates, followed by the remaining template, default, tolerance, parameter and
 * column data. The vehicle step fills m_VehicleIdImportMap, and the event-template step reads it
 * to rewrite vehicle references, so those two steps must run in that order. Each step adds its
 * successful saves to the shared SystemImportResult.ImportCount and adds rename or fallback
 * notices to its WarningMessageList.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System;
using System.Collections.Generic;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport {
   /// <summary>
   /// Class which encapsulates the logic for importing system level data
   /// </summary>
   public class SystemImportDriver {
      /// <summary>
      /// Library type value given to every imported vehicle that is saved as new. Vehicles that
      /// match an existing target vehicle keep whatever they already have.
      /// </summary>
      private const int SystemLibraryType = 22902;

      /// <summary>
      /// Performs every existence check, uniqueness check, name lookup and save against the target
      /// system. It is obtained once per driver instance in the constructor.
      /// </summary>
      private DoSystemImportExportManger m_SystemImportExportManager;
      /// <summary>
      /// Maps each vehicle id from the import data (key) to the id of the matching or newly saved
      /// vehicle in the target system (value). ImportLibVehicleDependency fills it, and
      /// ImportAnalysisEventTemplate reads it to rewrite vehicle references.
      /// </summary>
      private Dictionary<int, int> m_VehicleIdImportMap;

      /// <summary>
      /// Each driver holds its own manager reference and an empty vehicle id map. Save clears the
      /// map, so one instance can run several imports one after another.
      /// </summary>
      public SystemImportDriver() {
         m_SystemImportExportManager = BRIDGEWare.GetManager<DoSystemImportExportManger>();
         m_VehicleIdImportMap = new Dictionary<int, int>();
      }

      /// <summary>
      /// Saves the system imports in the defined order to maintain foreign key integrity
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      public bool Save(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // The SYSTEM_UPDATE privilege must allow create, read and write. If any one is missing,
         // the method records an error and returns false before anything is saved. ImportCount is
         // then left unchanged, because it is reset only inside the try block.
         if (!SysSecurity.CanCreate((int)SysSecurity.PrivilegeId.SYSTEM_UPDATE) || !SysSecurity.CanRead((int)SysSecurity.PrivilegeId.SYSTEM_UPDATE) ||
                !SysSecurity.CanWrite((int)SysSecurity.PrivilegeId.SYSTEM_UPDATE)) {
            SysError.Add(
               "User does not have " + SysSecurity.GetPrivilegeName((int)SysSecurity.PrivilegeId.SYSTEM_UPDATE) + " create, read, and write privileges!");
            return false;
         }

         // Each step is combined with &= rather than &&. Every step therefore runs even after an
         // earlier one has failed, and the overall result is true only if all steps returned true.
         bool isSuccess = true;
         try {
            m_VehicleIdImportMap.Clear();
            // Counts saved top-level items across all steps. Saved analysis modules, components,
            // features and dependency vehicles are not added to it.
            systemImportResult.ImportCount = 0;
            // Module, component and feature dependencies are saved before the event templates and
            // library defaults that are checked against them later.
            isSuccess &= ImportAnalysisModuleComponentFeatureDependency(systemImportSettings, systemImportResult);
            // Must run before ImportAnalysisEventTemplate, because it fills the vehicle id map
            // that the event templates are remapped with.
            isSuccess &= ImportLibVehicleDependency(systemImportSettings, systemImportResult);
            isSuccess &= ImportAnalysisEventTemplate(systemImportSettings, systemImportResult);
            isSuccess &= ImportLoadcomboSettingTemplate(systemImportSettings, systemImportResult);
            isSuccess &= ImportLoadPaletteTemplate(systemImportSettings, systemImportResult);
            // Library defaults are checked here against the analysis modules present in the target
            // system, which by this point include the modules imported in the first step.
            isSuccess &= ImportLibDefault(systemImportSettings, systemImportResult);
            isSuccess &= ImportUnitTolerance(systemImportSettings, systemImportResult);
            isSuccess &= ImportGenprefTemplateTemplate(systemImportSettings, systemImportResult);
            isSuccess &= ImportParamtrs(systemImportSettings, systemImportResult);
            isSuccess &= ImportSysBridgeExplorerColumn(systemImportSettings, systemImportResult);
         } catch (Exception e) {
            SysError.Add("Error importing system item(s)!", e);
            return false;
         }

         return isSuccess;
      }

      /// <summary>
      /// Saves the AnalysisModuleComponentFeature dependencies
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportAnalysisModuleComponentFeatureDependency(SystemImportSettings systemImportSettings,
          SystemImportResult systemImportResult) {
         // Narrows the supplied dependency lists to the records that the imported event templates
         // actually reach. It goes from event components to modules, from modules to features, and
         // from features to components. It then saves the missing ones in the order modules,
         // components, features.
         bool isSuccess = true;

         // Find all module guids in event templates
         List<string> eventModuleGuidList = new List<string>();
         // Holds every non-blank module guid that appears on an event component in any imported
         // event template. Blank or whitespace guids are skipped.
         var uniqueEventModuleGuids = new HashSet<string>();
         foreach (var analysisEventTemplatePayload in systemImportSettings.AnalysisEventTemplatePayloadCacheList) {
            foreach (var eventComponentTemplatePayloadRecord in analysisEventTemplatePayload.EventComponentTemplatePayloadRecordList) {
               var moduleGuid = eventComponentTemplatePayloadRecord.Current.AnalysisModuleGuid;

               if (!string.IsNullOrWhiteSpace(moduleGuid) && !uniqueEventModuleGuids.Contains(moduleGuid)) {
                  eventModuleGuidList.Add(moduleGuid);
                  uniqueEventModuleGuids.Add(moduleGuid);
               }
            }
         }

         // Keeps the first dependency record for each module guid that the event templates
         // reference. For example, a dependency list of A, B, A with only A referenced yields a
         // single A.
         List<AbwSysAnalysisModulePayloadCache> uniqueSysAnalysisModulePayloadCacheDependencyList = new List<AbwSysAnalysisModulePayloadCache>();
         var uniqueModuleGuids = new HashSet<string>();
         foreach (var sysAnalysisModulePayloadCacheDependency in systemImportSettings.SysAnalysisModulePayloadCacheDependencyList) {
            var moduleGuid = sysAnalysisModulePayloadCacheDependency.ModuleGuid;
            // A module that no event template references is never imported, even if it appears in
            // the dependency list.
            if (uniqueEventModuleGuids.Contains(moduleGuid) && !uniqueModuleGuids.Contains(moduleGuid)) {
               uniqueSysAnalysisModulePayloadCacheDependencyList.Add(sysAnalysisModulePayloadCacheDependency);
               uniqueModuleGuids.Add(moduleGuid);
            }
         }

         // Features are kept when their ModuleGuid belongs to a kept module. The feature's
         // ComponentGuid is collected so that only components reached through those features are
         // imported.
         List<AbwSysAnalModuleFeaturePayloadCache> uniqueSysAnalModuleFeaturePayloadCacheDependencyList = new List<AbwSysAnalModuleFeaturePayloadCache>();
         var uniqueFeatureModuleGuids = new HashSet<string>();
         foreach (var sysAnalModuleFeaturePayloadCacheDependency in systemImportSettings.SysAnalModuleFeaturePayloadCacheDependencyList) {
            AbwSysAnalModuleFeaturePayload sysAnalModuleFeaturePayload = sysAnalModuleFeaturePayloadCacheDependency.SysAnalModuleFeaturePayloadRecord.Current;
            if (uniqueModuleGuids.Contains(sysAnalModuleFeaturePayload.ModuleGuid)) {
               uniqueSysAnalModuleFeaturePayloadCacheDependencyList.Add(sysAnalModuleFeaturePayloadCacheDependency);

               // For example, the features (A, c1) and (B, c2) with only module A kept add just c1
               // to the component filter.
               if (!uniqueFeatureModuleGuids.Contains(sysAnalModuleFeaturePayload.ComponentGuid)) {
                  uniqueFeatureModuleGuids.Add(sysAnalModuleFeaturePayload.ComponentGuid);
               }
            }
         }

         // Keeps the first component dependency record for each component guid collected from the
         // kept features.
         List<AbwSysAnalModuleComponentPayloadCache> uniqueAbwSysAnalModuleComponentPayloadCacheDependencyList = new List<AbwSysAnalModuleComponentPayloadCache>();
         var uniqueComponentGuids = new HashSet<string>();
         foreach (var sysAnalModuleFeaturePayloadCacheDependency in systemImportSettings.SysAnalModuleComponentPayloadCacheDependencyList) {
            var componentGuid = sysAnalModuleFeaturePayloadCacheDependency.ComponentGuid;
            if (uniqueFeatureModuleGuids.Contains(componentGuid) && !uniqueComponentGuids.Contains(componentGuid)) {
               uniqueAbwSysAnalModuleComponentPayloadCacheDependencyList.Add(sysAnalModuleFeaturePayloadCacheDependency);
               uniqueComponentGuids.Add(componentGuid);
            }
         }

         // Modules are saved first, and only those absent from the target system. A module that
         // already exists is left as it is and does not affect the result.
         foreach (AbwSysAnalysisModulePayloadCache sysAnalysisModulePayloadDependency in uniqueSysAnalysisModulePayloadCacheDependencyList) {
            string moduleGuid = sysAnalysisModulePayloadDependency.ModuleGuid;
            if (!m_SystemImportExportManager.ExistsSysAnalysisModule(moduleGuid)) {
               var status = m_SystemImportExportManager.SaveAnalysisModuleTemplate(sysAnalysisModulePayloadDependency);
               isSuccess &= status;
            }
         }

         // Components are saved after modules and before features, again only when the component
         // guid is not already present.
         foreach (AbwSysAnalModuleComponentPayloadCache sysAnalModuleComponentPayloadCacheDependency in uniqueAbwSysAnalModuleComponentPayloadCacheDependencyList) {
            string componentGuid = sysAnalModuleComponentPayloadCacheDependency.ComponentGuid;
            if (!m_SystemImportExportManager.ExistsSysAnalModuleComponent(componentGuid)) {
               var status = m_SystemImportExportManager.SaveAnalysisModuleComponentTemplate(sysAnalModuleComponentPayloadCacheDependency);
               isSuccess &= status;
            }
         }

         // Features are saved last. At that point both the module and the component each feature
         // names have had their chance to be created.
         foreach (AbwSysAnalModuleFeaturePayloadCache sysAnalysisModuleFeaturePayloadDependency in uniqueSysAnalModuleFeaturePayloadCacheDependencyList) {
            AbwSysAnalModuleFeaturePayload sysAnalysisModuleFeaturePayload = sysAnalysisModuleFeaturePayloadDependency.SysAnalModuleFeaturePayloadRecord.Current;
            string moduleGuid = sysAnalysisModuleFeaturePayload.ModuleGuid;
            string featureGuid = sysAnalysisModuleFeaturePayload.ComponentGuid;

            // A feature's existence is checked by the pair of module guid and component guid, not
            // by either one alone.
            if (!m_SystemImportExportManager.ExistsSysAnalModuleFeature(moduleGuid, featureGuid)) {
               var status = m_SystemImportExportManager.SaveAnalysisModuleFeatureTemplate(sysAnalysisModuleFeaturePayloadDependency);
               isSuccess &= status;
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Saves the lib vehicle dependencies
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportLibVehicleDependency(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         bool isSuccess = true;
         // The map is cleared here as well, so its contents always reflect only the vehicles
         // handled by this call.
         m_VehicleIdImportMap.Clear();

         // Find all vehicle ids in event templates
         HashSet<int> vehicleIdListToImport = new HashSet<int>();
         // Collects every VehicleId and AdjacentVehicleId referenced by any imported event
         // template. Null ids are ignored.
         foreach (var analysisEventTemplatePayloadCache in systemImportSettings.AnalysisEventTemplatePayloadCacheList) {
            foreach (var eventVehicleTemplatePayloadRecord in analysisEventTemplatePayloadCache.EventVehicleTemplatePayloadRecordList) {
               AbwEventVehicleTemplatePayload abwEventVehicleTemplatePayload = eventVehicleTemplatePayloadRecord.Current;
               int? vehicleId = abwEventVehicleTemplatePayload.VehicleId;
               // A vehicle referenced only as an adjacent vehicle is still collected for import.
               if (vehicleId.HasValue && !vehicleIdListToImport.Contains(vehicleId.Value)) {
                  vehicleIdListToImport.Add(vehicleId.Value);
               }
               int? adjacentVehicleId = abwEventVehicleTemplatePayload.AdjacentVehicleId;
               if (adjacentVehicleId.HasValue && !vehicleIdListToImport.Contains(adjacentVehicleId.Value)) {
                  vehicleIdListToImport.Add(adjacentVehicleId.Value);
               }
            }
         }

         // Keeps the first dependency record for each referenced vehicle id. Because of this, the
         // map Add calls below never see the same import id twice.
         List<AbwLibVehiclePayloadCache> uniqueVehicleList = new List<AbwLibVehiclePayloadCache>();
         HashSet<int> vehicleIdSet = new HashSet<int>();
         foreach (var vehicleCache in systemImportSettings.LibVehiclePayloadCacheDependencyList) {
            var vehicleId = vehicleCache.VehicleId;
            if (vehicleIdListToImport.Contains(vehicleId) && !vehicleIdSet.Contains(vehicleId)) {
               vehicleIdSet.Add(vehicleId);
               uniqueVehicleList.Add(vehicleCache);
            }
         }

         foreach (var vehicleCache in uniqueVehicleList) {
            // A positive result is taken as the id of an existing target vehicle that matches this
            // record. Zero or a negative result means no match was found.
            int vehicleId = m_SystemImportExportManager.FindLibVehicle(vehicleCache);
            int importVehicleId = vehicleCache.VehicleId;

            // A match is reused rather than copied. Only the id mapping is recorded, and nothing
            // is saved.
            if (vehicleId > 0) {
               m_VehicleIdImportMap.Add(importVehicleId, vehicleId);
            } else {
               // A new vehicle is stored as a system library entry. The owner and private flag are
               // cleared, and the library type is set to SystemLibraryType.
               vehicleCache.LibVehiclePayloadRecord.Current.OwnerId = null;
               vehicleCache.LibVehiclePayloadRecord.Current.LibraryType = SystemLibraryType;
               vehicleCache.LibVehiclePayloadRecord.Current.PrivateInd = null;

               // importVehicleId was captured before the save. After a successful save, VehicleId
               // on the cache is read again and used as the vehicle's id in the target system.
               if (m_SystemImportExportManager.IsLibVehicleUniqueName(vehicleCache)) {
                  bool isVehicleSaved = m_SystemImportExportManager.SaveLibVehicle(vehicleCache);
                  isSuccess &= isVehicleSaved;

                  if (isVehicleSaved) {
                     // If the save fails, no mapping is added. Event template references to this
                     // vehicle then keep their import-side id.
                     int newVehicleId = vehicleCache.VehicleId;
                     m_VehicleIdImportMap.Add(importVehicleId, newVehicleId);
                  }
               } else {
                  // On a name clash, the vehicle is renamed to a unique name from the manager.
                  // This rename adds no warning; only the fallback below does.
                  AbwLibVehiclePayload libVehiclePayload = vehicleCache.LibVehiclePayloadRecord.Current;
                  string originalVehicleName = libVehiclePayload.Name;
                  string uniqueName = m_SystemImportExportManager.FindUniqueNameLibVehicle(originalVehicleName);

                  // A blank or whitespace result counts as no usable name. The vehicle is then
                  // named from the "Unknown vehicle" base, and a warning records the name it had.
                  if (!string.IsNullOrWhiteSpace(uniqueName)) {
                     libVehiclePayload.Name = uniqueName;
                  } else {
                     string genericName = m_SystemImportExportManager.FindUniqueNameLibVehicle("Unknown vehicle");
                     systemImportResult.WarningMessageList.Add("Unable to generate name for dependency Vehicle: " + libVehiclePayload.Name + ".  Importing as " + genericName + ".");
                     libVehiclePayload.Name = genericName;
                  }

                  // Once a name has been chosen, the save and mapping follow the same rules as the
                  // unique-name branch above.
                  bool isVehicleSaved = m_SystemImportExportManager.SaveLibVehicle(vehicleCache);
                  isSuccess &= isVehicleSaved;

                  if (isVehicleSaved) {
                     int newVehicleId = vehicleCache.VehicleId;
                     m_VehicleIdImportMap.Add(importVehicleId, newVehicleId);
                  }
               }
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwAnalysisEventTemplate entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportAnalysisEventTemplate(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Remaps each event template's vehicle references to target ids and drops templates where
         // two different import vehicles would collapse onto one target vehicle. The remaining
         // templates are saved, and each name clash is resolved by renaming.
         bool isSuccess = true;

         List<AbwAnalysisEventTemplatePayloadCache> filteredAnalysisEventTemplatePayloadCacheList = new List<AbwAnalysisEventTemplatePayloadCache>();

         foreach (var analysisEventTemplatePayloadCache in systemImportSettings.AnalysisEventTemplatePayloadCacheList) {
            var vehiclePayloadRecordList = analysisEventTemplatePayloadCache.EventVehicleTemplatePayloadRecordList;
            AbwAnalysisEventTemplatePayload analysisEventTemplatePayloadCurrent = analysisEventTemplatePayloadCache.AnalysisEventTemplatePayloadRecord.Current;
            string name = analysisEventTemplatePayloadCurrent.Name;
            // Imported event templates are given no owner and no private flag before they are
            // validated or saved.
            analysisEventTemplatePayloadCurrent.OwnerId = null;
            analysisEventTemplatePayloadCurrent.PrivateInd = null;

            // Maps each target vehicle id to the import vehicle id that first claimed it within
            // this template. It is rebuilt for every template.
            Dictionary<int, int> findMap = new Dictionary<int, int>();
            bool isMappingValid = true;
            foreach (AbwEventVehicleTemplatePayloadRecord vehiclePayloadRecord in vehiclePayloadRecordList) {
               AbwEventVehicleTemplatePayload abwEventVehicleTemplatePayload = vehiclePayloadRecord.Current;
               int? vehicleId = abwEventVehicleTemplatePayload.VehicleId;
               // Only ids present in the vehicle map are rewritten. An id whose vehicle was
               // neither matched nor saved keeps its original value.
               if (vehicleId.HasValue && m_VehicleIdImportMap.ContainsKey(vehicleId.Value)) {
                  int newId = this.m_VehicleIdImportMap[vehicleId.Value];
                  int oldId = abwEventVehicleTemplatePayload.VehicleId;
                  abwEventVehicleTemplatePayload.VehicleId = newId;

                  // For example, if import vehicles 5 and 7 both map to target vehicle 12, then 5
                  // claims 12 first, and 7 finds findMap[12] = 5 ≠ 7. The template is then marked
                  // invalid and a warning is added.
                  if (!findMap.ContainsKey(newId)) {
                     findMap.Add(newId, oldId);
                  } else if (findMap[newId] != oldId) {
                     isMappingValid = false;
                     StringBuilder warningMessage = new StringBuilder();
                     warningMessage.AppendLine("Analysis Event Template: \"" + name + "\" contains multiple vehicles which map");
                     warningMessage.AppendLine("to a single vehicle in the target system.  This issue may occur when two or more");
                     warningMessage.AppendLine("vehicles in the template have identical properties.");
                     systemImportResult.WarningMessageList.Add(warningMessage.ToString());
                     // The break stops processing the rest of this template's vehicles. References
                     // already rewritten keep their new ids, but the template is not saved.
                     break;
                  }
               }
               // Adjacent vehicle ids share the same findMap, so a vehicle id and an adjacent
               // vehicle id that map to the same target are checked against each other too.
               var adjacentVehicleId = abwEventVehicleTemplatePayload.AdjacentVehicleId;
               if (adjacentVehicleId.HasValue && m_VehicleIdImportMap.ContainsKey(adjacentVehicleId.Value)) {
                  var newId = m_VehicleIdImportMap[adjacentVehicleId.Value];
                  var oldId = adjacentVehicleId.Value;
                  abwEventVehicleTemplatePayload.AdjacentVehicleId = newId;

                  if (!findMap.ContainsKey(newId)) {
                     findMap.Add(newId, oldId);
                  } else if (findMap[newId] != oldId) {
                     isMappingValid = false;
                     StringBuilder warningMessage = new StringBuilder();
                     warningMessage.AppendLine("Analysis Event Template: \"" + name + "\" contains multiple vehicles which map");
                     warningMessage.AppendLine("to a single vehicle in the target system.  This issue may occur when two or more");
                     warningMessage.AppendLine("vehicles in the template have identical properties.");
                     systemImportResult.WarningMessageList.Add(warningMessage.ToString());
                     break;
                  }
               }
            }

            // Only templates with a consistent vehicle mapping are saved. Rejected templates
            // produce a warning and do not reduce isSuccess.
            if (isMappingValid) {
               filteredAnalysisEventTemplatePayloadCacheList.Add(analysisEventTemplatePayloadCache);
            }
         }

         foreach (AbwAnalysisEventTemplatePayloadCache analysisEventTemplatePayloadCache in filteredAnalysisEventTemplatePayloadCacheList) {

            // A template with a unique name is saved as is. Each successful save adds one to
            // ImportCount.
            if (m_SystemImportExportManager.IsAnalysisEventTemplateUniqueName(analysisEventTemplatePayloadCache)) {
               bool status = m_SystemImportExportManager.SaveAnalysisEventTemplate(analysisEventTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            } else {
               // A name clash is resolved by renaming, and the rename is reported as a warning.
               AbwAnalysisEventTemplatePayload abwAnalysisEventTemplatePayload = analysisEventTemplatePayloadCache.AnalysisEventTemplatePayloadRecord.Current;

               string originalName = abwAnalysisEventTemplatePayload.Name;
               string uniqueName = m_SystemImportExportManager.FindUniqueNameAnalysisEventTemplate(originalName);

               if (!string.IsNullOrWhiteSpace(uniqueName)) {
                  systemImportResult.WarningMessageList.Add("Analysis Event Template: " + originalName + " name is not unique.  Importing as " + uniqueName + ".");

                  abwAnalysisEventTemplatePayload.Name = uniqueName;
               } else {
                  // If no unique name can be derived, a generic unique name from the "Unknown
                  // template" base is used, and a warning records the name it had.
                  string genericName = m_SystemImportExportManager.FindUniqueNameAnalysisEventTemplate("Unknown template");
                  systemImportResult.WarningMessageList.Add("Unable to generate name for Analysis Event Template: " + abwAnalysisEventTemplatePayload.Name + ".  Importing as " + genericName + ".");

                  abwAnalysisEventTemplatePayload.Name = genericName;
               }

               bool status = m_SystemImportExportManager.SaveAnalysisEventTemplate(analysisEventTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwLoadcomboSettingTemplate entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportLoadcomboSettingTemplate(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Saves each load combination settings template. Name clashes are resolved with the same
         // rename and fallback pattern used for event templates.
         bool isSuccess = true;

         foreach (AbwLoadcomboSettingTemplatePayloadCache loadcomboSettingTemplatePayloadCache in systemImportSettings.LoadcomboSettingTemplatePayloadCacheList) {
            // Uniqueness is checked per record against the target system. Records earlier in this
            // same list that were already saved are part of that system by then.
            if (m_SystemImportExportManager.IsLoadcomboSettingTemplateUniqueName(loadcomboSettingTemplatePayloadCache)) {
               bool status = m_SystemImportExportManager.SaveLoadcomboSettingTemplate(loadcomboSettingTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            } else {
               AbwLoadcomboSettingTemplatePayload loadcomboSettingTemplatePayload = loadcomboSettingTemplatePayloadCache.LoadcomboSettingTemplatePayloadRecord.Current;

               string originalName = loadcomboSettingTemplatePayload.Name;
               // For example, a clash on the name "Std" yields whatever unique name the manager
               // returns for "Std". The warning then records both names.
               string uniqueName = m_SystemImportExportManager.FindUniqueNameLoadcomboSettingTemplate(originalName);

               if (!string.IsNullOrWhiteSpace(uniqueName)) {
                  systemImportResult.WarningMessageList.Add("Load Combination Settings Template: " + originalName + " name is not unique.  Importing as " + uniqueName + ".");

                  loadcomboSettingTemplatePayload.Name = uniqueName;
               } else {
                  string genericName = m_SystemImportExportManager.FindUniqueNameLoadcomboSettingTemplate("Unknown template");
                  systemImportResult.WarningMessageList.Add("Unable to generate name for Load Combination Settings Template: " + loadcomboSettingTemplatePayload.Name + ".  Importing as " + genericName + ".");

                  loadcomboSettingTemplatePayload.Name = genericName;
               }

               bool status = m_SystemImportExportManager.SaveLoadcomboSettingTemplate(loadcomboSettingTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwLoadPaletteTemplate entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportLoadPaletteTemplate(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Saves each load palette template. Name clashes are resolved by renaming, with a
         // fallback to a generic unique name.
         bool isSuccess = true;

         foreach (AbwLoadPaletteTemplatePayloadCache loadPaletteTemplatePayloadCache in systemImportSettings.LoadPaletteTemplatePayloadCacheList) {
            // Each successful save, whether renamed or not, adds one to ImportCount. A failed save
            // clears isSuccess but does not stop the loop.
            if (m_SystemImportExportManager.IsLoadPaletteTemplateUniqueName(loadPaletteTemplatePayloadCache)) {
               bool status = m_SystemImportExportManager.SaveLoadPaletteTemplate(loadPaletteTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            } else {
               AbwLoadPaletteTemplatePayload loadPaletteTemplatePayload = loadPaletteTemplatePayloadCache.LoadPaletteTemplatePayloadRecord.Current;

               string originalName = loadPaletteTemplatePayload.Name;
               // A blank or whitespace result from the name lookup selects the "Unknown template"
               // fallback below.
               string uniqueName = m_SystemImportExportManager.FindUniqueNameLoadPaletteTemplate(originalName);

               if (!string.IsNullOrWhiteSpace(uniqueName)) {
                  systemImportResult.WarningMessageList.Add("Load Palette Template: " + originalName + " name is not unique.  Importing as " + uniqueName + ".");

                  loadPaletteTemplatePayload.Name = uniqueName;
               } else {
                  string genericName = m_SystemImportExportManager.FindUniqueNameLoadPaletteTemplate("Unknown template");
                  systemImportResult.WarningMessageList.Add("Unable to generate name for Load Palette Template: " + loadPaletteTemplatePayload.Name + ".  Importing as " + genericName + ".");

                  loadPaletteTemplatePayload.Name = genericName;
               }

               bool status = m_SystemImportExportManager.SaveLoadPaletteTemplate(loadPaletteTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwLibDefault entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportLibDefault(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Imports at most one library-defaults record. References that do not resolve in the
         // target system are cleared, and the problems are reported as a single grouped warning.
         bool isSuccess = true;

         AbwLibDefaultPayloadCache libDefaultPayloadCache = systemImportSettings.LibDefaultPayloadCache;
         // Import data without a defaults record is not a failure. The step returns true and adds
         // nothing to ImportCount.
         if (libDefaultPayloadCache == null) {
            return isSuccess;
         }

         AbwLibDefaultPayload libDefaultPayload = libDefaultPayloadCache.LibDefaultPayloadRecord.Current;

         var errorMessageList = new List<string>();

         // A general preference template id is kept only if that template already exists in the
         // target system. Otherwise it is set to null and a warning is recorded.
         int? genprefTemplateId = libDefaultPayload.GenprefTemplateId;
         if (genprefTemplateId.HasValue) {
            genprefTemplateId = libDefaultPayload.GenprefTemplateId;
            int templateId = genprefTemplateId.Value;

            if (!m_SystemImportExportManager.ExistsGeneralPreferenceTemplate(templateId)) {
               libDefaultPayload.GenprefTemplateId = null;
               errorMessageList.Add($"Default Preference Setting with ID: {templateId} does not exist!  Setting the default to none.");
            }
         }

         // The default rating and analysis template ids are always cleared, whatever the import
         // data holds.
         libDefaultPayload.DefaultRatingTemplateId = null;
         libDefaultPayload.DefaultAnalysisTemplateId = null;

         // CheckOutEnabledInd is taken from the defaults already stored in the target system, so
         // importing never changes that setting.
         bool? checkOutEnabledInd = m_SystemImportExportManager.RetrieveLibDefaultPayloadCache().LibDefaultPayloadRecord.Current.CheckOutEnabledInd;
         libDefaultPayload.CheckOutEnabledInd = checkOutEnabledInd;

         // Each default analysis module guid that does not name an existing module is set to null,
         // and a warning line is added for it.
         var defaultLrfrAnalModuleGuid = libDefaultPayload.DefaultLrfrAnalModuleGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultLrfrAnalModuleGuid)) {
            libDefaultPayload.DefaultLrfrAnalModuleGuid = null;
            errorMessageList.Add($"Line Girder Analysis Engine - LRFR Analysis Module with ID: {defaultLrfrAnalModuleGuid} does not exist!  Setting the default to null.");
         }

         var defaultNsgAnalModuleGuid = libDefaultPayload.DefaultNsgAnalModuleGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultNsgAnalModuleGuid)) {
            libDefaultPayload.DefaultNsgAnalModuleGuid = null;
            errorMessageList.Add($"Line Girder Analysis Engine - ASD Analysis Module with ID: {defaultNsgAnalModuleGuid} does not exist!. Setting the default to null.");
         }

         var defaultCulLrfdAnalModGuid = libDefaultPayload.DefaultCulLrfdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultCulLrfdAnalModGuid)) {
            libDefaultPayload.DefaultCulLrfdAnalModGuid = null;
            errorMessageList.Add($"Culvert Analysis Engine - LRFD Analysis Module with ID: {defaultCulLrfdAnalModGuid} does not exist!  Setting the default to null.");
         }

         var defaultCulLrfrAnalModGuid = libDefaultPayload.DefaultCulLrfdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultCulLrfrAnalModGuid)) {
            libDefaultPayload.DefaultCulLrfdAnalModGuid = null;
            errorMessageList.Add($"Culvert Analysis Engine - LRFR Analysis Module with ID: {defaultCulLrfrAnalModGuid} does not exist!  Setting the default to null.");
         }

         var defaultCulLfdAnalModGuid = libDefaultPayload.DefaultCulLfdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultCulLfdAnalModGuid)) {
            libDefaultPayload.DefaultCulLfdAnalModGuid = null;
            errorMessageList.Add($"Culvert Analysis Engine - LFD Analysis Module with ID: {defaultCulLfdAnalModGuid} does not exist!  Setting the default to null.");
         }

         var defaultLrfdTdAnalModGuid = libDefaultPayload.DefaultLrfdTdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultLrfdTdAnalModGuid)) {
            libDefaultPayload.DefaultLrfdTdAnalModGuid = null;
            errorMessageList.Add($"3D FEM Analysis Engine - LRFD Analysis Module with ID: {defaultLrfdTdAnalModGuid} does not exist!.  Setting the default to null.");
         }

         var defaultLfdTdAnalModGuid = libDefaultPayload.DefaultLfdTdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultLfdTdAnalModGuid)) {
            libDefaultPayload.DefaultLfdTdAnalModGuid = null;
            errorMessageList.Add($"3D FEM Analysis Engine - LFD Analysis Module with ID: {defaultLfdTdAnalModGuid} does not exist!  Setting the default to null.");
         }

         var defaultAsdTdAnalModGuid = libDefaultPayload.DefaultAsdTdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultAsdTdAnalModGuid)) {
            libDefaultPayload.DefaultAsdTdAnalModGuid = null;
            errorMessageList.Add($"3D FEM Analysis Engine - ASD Analysis Module with ID: {defaultAsdTdAnalModGuid} does not exist!  Setting the default to null.");
         }

         var defaultLrfrTdAnalModGuid = libDefaultPayload.DefaultLrfrTdAnalModGuid;
         if (!m_SystemImportExportManager.ExistsSysAnalysisModule(defaultLrfrTdAnalModGuid)) {
            libDefaultPayload.DefaultLrfrTdAnalModGuid = null;
            errorMessageList.Add($"3D FEM Analysis Engine - LRFR Analysis odule with ID: {defaultLrfrTdAnalModGuid} does not exist!. Setting the default to null.");
         }

         // The LRFD applicability range id is checked only when it has a value. A range that does
         // not exist is set to null and a warning is added.
         var defaultLibLrfdRangeAppId = libDefaultPayload.DefaultLibLrfdRangeAppId;
         if (defaultLibLrfdRangeAppId.HasValue) {
            defaultLibLrfdRangeAppId = libDefaultPayload.DefaultLibLrfdRangeAppId;
            int rangeId = defaultLibLrfdRangeAppId.Value;

            if (!m_SystemImportExportManager.ExistsLibLrfdRangeOfApp(rangeId)) {
               libDefaultPayload.DefaultLibLrfdRangeAppId = null;
               errorMessageList.Add($"LRFD DF Applicability Ranges with ID: {rangeId} does not exist!. Setting the default to null.");
            }
         }

         // The defaults are saved after all the clearing above, so the stored record holds only
         // the references that resolved.
         bool status = m_SystemImportExportManager.SaveLibDefault(libDefaultPayloadCache);
         isSuccess &= status;

         if (status) {
            systemImportResult.ImportCount++;
         }

         // Collected problems become one warning entry: a heading line followed by one
         // tab-indented line per problem. For example, two missing modules give three lines. The
         // warning is added whether or not the save succeeded.
         if (errorMessageList.Count > 0) {
            StringBuilder msgBuilder = new StringBuilder();
            msgBuilder.AppendLine("System Defaults - Import Warnings");
            foreach (string errorMessage in errorMessageList) {
               msgBuilder.AppendLine("\t - " + errorMessage);
            }
            systemImportResult.WarningMessageList.Add(msgBuilder.ToString());
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwUnitTolerance entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportUnitTolerance(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Saves every unit tolerance record as given, with no name check or renaming. Each
         // successful save adds one to ImportCount.
         bool isSuccess = true;

         foreach (AbwUnitTolerancePayloadCache unitTolerancePayloadCache in systemImportSettings.UnitTolerancePayloadCacheList) {
            bool status = m_SystemImportExportManager.SaveUnitTolerance(unitTolerancePayloadCache);
            isSuccess &= status;

            if (status) {
               systemImportResult.ImportCount++;
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwGenprefTemplate entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportGenprefTemplateTemplate(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Saves each general preferences template. Name clashes are resolved with the same rename
         // and fallback pattern as the other templates.
         bool isSuccess = true;

         foreach (AbwGenprefTemplatePayloadCache genprefTemplatePayloadCache in systemImportSettings.GenprefTemplatePayloadCacheList) {
            if (m_SystemImportExportManager.IsGenprefTemplateUniqueName(genprefTemplatePayloadCache)) {
               bool status = m_SystemImportExportManager.SaveGenprefTemplate(genprefTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            } else {
               AbwGenprefTemplatePayload genprefTemplatePayload = genprefTemplatePayloadCache.GenprefTemplatePayloadRecord.Current;

               string originalName = genprefTemplatePayload.Name;
               // The renamed template is saved under the new name, and the warning keeps the
               // original name for reference.
               string uniqueName = m_SystemImportExportManager.FindUniqueNameGenprefTemplate(originalName);

               if (!string.IsNullOrWhiteSpace(uniqueName)) {
                  systemImportResult.WarningMessageList.Add("General Preferences Template: " + originalName + " name is not unique.  Importing as " + uniqueName + ".");

                  genprefTemplatePayload.Name = uniqueName;
               } else {
                  string genericName = m_SystemImportExportManager.FindUniqueNameGenprefTemplate("Unknown template");
                  systemImportResult.WarningMessageList.Add("Unable to generate name for General Preferences Template: " + genprefTemplatePayload.Name + ".  Importing as " + genericName + ".");

                  genprefTemplatePayload.Name = genericName;
               }

               bool status = m_SystemImportExportManager.SaveGenprefTemplate(genprefTemplatePayloadCache);
               isSuccess &= status;

               if (status) {
                  systemImportResult.ImportCount++;
               }
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwParameter entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportParamtrs(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Saves every parameter record directly, with no name check. A failed save clears
         // isSuccess, but the remaining records are still attempted.
         bool isSuccess = true;

         foreach (AbwParameterPayloadCache paramtrsPayloadCache in systemImportSettings.ParamtrsPayloadCacheList) {
            bool status = m_SystemImportExportManager.SaveParameters(paramtrsPayloadCache);
            isSuccess &= status;

            if (status) {
               systemImportResult.ImportCount++;
            }
         }

         return isSuccess;
      }

      /// <summary>
      /// Imports AbwSysBridgeExplorerColumn entities
      /// </summary>
      /// <param name="systemImportSettings"></param>
      /// <param name="systemImportResult"></param>
      /// <returns></returns>
      private bool ImportSysBridgeExplorerColumn(SystemImportSettings systemImportSettings, SystemImportResult systemImportResult) {
         // Saves every bridge explorer column record directly. This is the last step Save runs,
         // and each successful save adds one to ImportCount.
         bool isSuccess = true;

         foreach (AbwSysBridgeExplorerColumnPayloadCache sysBridgeExplorerColumnPayloadCache in systemImportSettings.SysBridgeExplorerColumnPayloadCacheList) {
            bool status = m_SystemImportExportManager.SaveSysBridgeExplorerColumn(sysBridgeExplorerColumnPayloadCache);
            isSuccess &= status;

            if (status) {
               systemImportResult.ImportCount++;
            }
         }

         return isSuccess;
      }
   }
}
