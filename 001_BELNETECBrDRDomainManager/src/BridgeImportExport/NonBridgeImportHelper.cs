/*
 * Works out which non-bridge reference rows in an import package already exist in the target store
 * and which are new, then passes the result to DoBridgeImportExportManager.Import. Import runs
 * nine fill steps in a fixed sequence. Each step reads one record list from the
 * NonBridgePayloadCache and writes into one shared NonBridgeImportPayloadCache. Parameters and
 * vehicles that are already stored become old-id to stored-id mappings. System module, component,
 * feature, specification, edition and member-type rows are queued only when their key is absent
 * from the store. Orphan axles or wheels and conflicting mappings are reported through SysError
 * and do not stop the run.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.ImportExport.NonBridge;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.BridgeImportExport
{
    public class NonBridgeImportHelper
    {
        /// <summary>
        /// Resolved once in the constructor and used by every fill step for the store lookups and
        /// for the final import.
        /// </summary>
        private DoBridgeImportExportManager m_DoBridgeImportExportManager;

        public NonBridgeImportHelper()
        {
            m_DoBridgeImportExportManager = BRIDGEWare.GetManager<DoBridgeImportExportManager>();
        }

        /// <summary>
        /// Returns false only when the manager's Import fails. Errors logged by the fill steps
        /// still let the import go ahead with whatever was collected.
        /// </summary>
        public bool Import(NonBridgePayloadCache nonBridgePayloadCache, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            PopulateNewParameterPayloadList(nonBridgePayloadCache.ParameterPayloadRecordList, nonBridgeImportPayloadCache);
            PopulateNewSysAnalysisModulePayloadList(nonBridgePayloadCache.SysAnalysisModulePayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewSysAnalModuleComponentPayloadList(nonBridgePayloadCache.SysAnalModuleComponentPayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewSysAnalModuleFeaturePayloadList(nonBridgePayloadCache.SysAnalModuleFeaturePayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewSysSpecificationPayloadList(nonBridgePayloadCache.SysSpecificationPayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewSysSpecificationEditionPayloadList(nonBridgePayloadCache.SysSpecificationEditionPayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewSysAnalModSpecEditionPayloadList(nonBridgePayloadCache.SysAnalModSpecEditionPayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewSysAnalModuleMbrTypePayloadList(nonBridgePayloadCache.SysAnalModuleMbrTypePayloadRecordList,nonBridgeImportPayloadCache);
            PopulateNewLibVehiclePayloadList(nonBridgePayloadCache.LibVehiclePayloadRecordList, nonBridgePayloadCache.LibVehicleAxlePayloadRecordList, nonBridgePayloadCache.LibVehicleAxleWheelPayloadRecordList,nonBridgeImportPayloadCache);

            // The cache now holds only the rows that need inserting plus the id mappings for
            // matched parameters and vehicles.
            if (!m_DoBridgeImportExportManager.Import(nonBridgeImportPayloadCache))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds no rows to the cache. It only records, for each incoming parameter whose table,
        /// field and value match a stored one, a mapping from its incoming ParameterId to the
        /// stored ParameterId. All comparisons are case-insensitive.
        /// </summary>
        private void PopulateNewParameterPayloadList(AbwParameterPayloadRecordList abwParameterPayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            // The list keeps the first spelling seen and the set holds the lower-cased form, so
            // "Steel" then "STEEL" sends just "Steel" to the store query.
            var parmValueList = new List<string>();
            var parmValueListSet = new HashSet<string>();

            foreach (var parameterRecord in abwParameterPayloadRecordList)
            {
                var parameterPayload = parameterRecord.Current;
                if (!parmValueListSet.Contains(parameterPayload.Parmvalue.ToLower()))
                {
                    parmValueList.Add(parameterPayload.Parmvalue);
                    parmValueListSet.Add(parameterPayload.Parmvalue.ToLower());
                }
            }

            // A single store query fetches every stored parameter whose value appears in the list,
            // instead of one query per record.
            var targetPayloadList = m_DoBridgeImportExportManager.RetrieveAllParameterPayloadsByParmvalue(parmValueList);

            // Stored ParameterId keyed by the lower-cased (TableName, FieldName, Parmvalue)
            // triple.
            var targetPayloadDictionary = new Dictionary<System.Tuple<string, string, string>, int>();
            foreach (var targetPayload in targetPayloadList)
            {
                var key1 = targetPayload.TableName.ToLower();
                var key2 = targetPayload.FieldName.ToLower();
                var key3 = targetPayload.Parmvalue.ToLower();
                var value = targetPayload.ParameterId;

                // The retrieved rows must be unique by lower-cased triple, because Dictionary.Add
                // throws on a repeated key.
                targetPayloadDictionary.Add(System.Tuple.Create(key1, key2, key3), value);
            }

            foreach (var parameterRecord in abwParameterPayloadRecordList)
            {
                var parameterPayload = parameterRecord.Current;
                var key1 = parameterPayload.TableName.ToLower();
                var key2 = parameterPayload.FieldName.ToLower();
                var key3 = parameterPayload.Parmvalue.ToLower();
                var keyOld = parameterPayload.ParameterId;
                var payloadTuple = System.Tuple.Create(key1, key2, key3);
                // Incoming parameters with no stored match get no mapping and are dropped here.
                // For example, incoming ("Beam","Material","Steel") with id 7 against stored
                // ("beam","material","steel") with id 42 yields the mapping 7 to 42.
                if (targetPayloadDictionary.ContainsKey(payloadTuple))
                {
                    var valueNew = targetPayloadDictionary[payloadTuple];
                    // The bool result is ignored. An old id seen twice with a different stored id
                    // is logged inside the cache, and the first mapping is kept.
                    nonBridgeImportPayloadCache.AddParameterMapping(keyOld, valueNew);
                }
            }
        }

        /// <summary>
        /// Queues each incoming module whose ModuleGuid is not already stored. The GUID comparison
        /// is the default case-sensitive string equality, unlike the lower-casing used for
        /// parameters.
        /// </summary>
        private void PopulateNewSysAnalysisModulePayloadList(AbwSysAnalysisModulePayloadRecordList abwSysAnalysisModulePayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysAnalysisModulePayloads();
            var dbRecordSet = new HashSet<string>();
            foreach (var dbRecord in dbRecordList)
            {
                if (!dbRecordSet.Contains(dbRecord.ModuleGuid))
                {
                    dbRecordSet.Add(dbRecord.ModuleGuid);
                }
            }

            // Only stored rows are checked. Two incoming rows with the same new ModuleGuid are
            // therefore both queued.
            foreach (var newRecord in abwSysAnalysisModulePayloadRecordList)
            {
                var newRow = newRecord.Current;
                if (!dbRecordSet.Contains(newRow.ModuleGuid))
                {
                    nonBridgeImportPayloadCache.SysAnalysisModulePayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Same pattern keyed on ComponentGuid: every stored component is loaded into a set, and
        /// incoming rows absent from it are queued.
        /// </summary>
        private void PopulateNewSysAnalModuleComponentPayloadList(AbwSysAnalModuleComponentPayloadRecordList abwSysAnalModuleComponentPayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysAnalModuleComponentPayloads();
            var dbRecordSet = new HashSet<string>();
            foreach (var dbRecord in dbRecordList)
            {
                if (!dbRecordSet.Contains(dbRecord.ComponentGuid))
                {
                    dbRecordSet.Add(dbRecord.ComponentGuid);
                }
            }

            foreach (var newRecord in abwSysAnalModuleComponentPayloadRecordList)
            {
                var newRow = newRecord.Current;
                if (!dbRecordSet.Contains(newRow.ComponentGuid))
                {
                    nonBridgeImportPayloadCache.SysAnalModuleComponentPayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Keyed on the (ModuleGuid, ComponentGuid) pair. Tuple equality compares both parts, so a
        /// known module with a new component still counts as new.
        /// </summary>
        private void PopulateNewSysAnalModuleFeaturePayloadList(AbwSysAnalModuleFeaturePayloadRecordList sbwSysAnalModuleFeaturePayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysAnalModuleFeaturePayloads();
            var dbRecordSet = new HashSet<System.Tuple<string, string>>();
            foreach (var dbRecord in dbRecordList)
            {
                var tuple = System.Tuple.Create(dbRecord.ModuleGuid, dbRecord.ComponentGuid);
                if (!dbRecordSet.Contains(tuple))
                {
                    dbRecordSet.Add(tuple);
                }
            }

            foreach (var newRecord in sbwSysAnalModuleFeaturePayloadRecordList)
            {
                var newRow = newRecord.Current;
                var tuple = System.Tuple.Create(newRow.ModuleGuid, newRow.ComponentGuid);
                if (!dbRecordSet.Contains(tuple))
                {
                    nonBridgeImportPayloadCache.SysAnalModuleFeaturePayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Same pattern keyed on SpecificationGuid.
        /// </summary>
        private void PopulateNewSysSpecificationPayloadList(AbwSysSpecificationPayloadRecordList abwSysSpecificationPayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysSpecificationPayloads();
            var dbRecordSet = new HashSet<string>();
            foreach (var dbRecord in dbRecordList)
            {
                if (!dbRecordSet.Contains(dbRecord.SpecificationGuid))
                {
                    dbRecordSet.Add(dbRecord.SpecificationGuid);
                }
            }

            foreach (var newRecord in abwSysSpecificationPayloadRecordList)
            {
                var newRow = newRecord.Current;
                if (!dbRecordSet.Contains(newRow.SpecificationGuid))
                {
                    nonBridgeImportPayloadCache.SysSpecificationPayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Same pattern keyed on SpecificationEditionGuid.
        /// </summary>
        private void PopulateNewSysSpecificationEditionPayloadList(AbwSysSpecificationEditionPayloadRecordList abwSysSpecificationEditionPayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysSpecificationEditionPayloads();
            var dbRecordSet = new HashSet<string>();
            foreach (var dbRecord in dbRecordList)
            {
                if (!dbRecordSet.Contains(dbRecord.SpecificationEditionGuid))
                {
                    dbRecordSet.Add(dbRecord.SpecificationEditionGuid);
                }
            }

            foreach (var newRecord in abwSysSpecificationEditionPayloadRecordList)
            {
                var newRow = newRecord.Current;
                if (!dbRecordSet.Contains(newRow.SpecificationEditionGuid))
                {
                    nonBridgeImportPayloadCache.SysSpecificationEditionPayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Keyed on the (ModuleGuid, SpecificationEditionGuid) link pair, so an existing link is
        /// never queued twice against the store.
        /// </summary>
        private void PopulateNewSysAnalModSpecEditionPayloadList(AbwSysAnalModSpecEditionPayloadRecordList abwSysAnalModSpecEditionPayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysAnalModSpecEditionPayloads();
            var dbRecordSet = new HashSet<System.Tuple<string, string>>();
            foreach (var dbRecord in dbRecordList)
            {
                var tuple = System.Tuple.Create(dbRecord.ModuleGuid, dbRecord.SpecificationEditionGuid);
                if (!dbRecordSet.Contains(tuple))
                {
                    dbRecordSet.Add(tuple);
                }
            }

            foreach (var newRecord in abwSysAnalModSpecEditionPayloadRecordList)
            {
                var newRow = newRecord.Current;
                var tuple = System.Tuple.Create(newRow.ModuleGuid, newRow.SpecificationEditionGuid);
                if (!dbRecordSet.Contains(tuple))
                {
                    nonBridgeImportPayloadCache.SysAnalModSpecEditionPayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Keyed on the (ModuleGuid, MbrType, MbrUseType) triple. A module with a new member use
        /// type is queued even if the same MbrType is stored.
        /// </summary>
        private void PopulateNewSysAnalModuleMbrTypePayloadList(AbwSysAnalModuleMbrTypePayloadRecordList abwSysAnalModuleMbrTypePayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            var dbRecordList = m_DoBridgeImportExportManager.RetrieveAllSysAnalModuleMbrTypePayloads();
            var dbRecordSet = new HashSet<System.Tuple<string, int, int>>();
            foreach (var dbRecord in dbRecordList)
            {
                var tuple = System.Tuple.Create(dbRecord.ModuleGuid, dbRecord.MbrType, dbRecord.MbrUseType);
                if (!dbRecordSet.Contains(tuple))
                {
                    dbRecordSet.Add(tuple);
                }
            }

            foreach (var newRecord in abwSysAnalModuleMbrTypePayloadRecordList)
            {
                var newRow = newRecord.Current;
                var tuple = System.Tuple.Create(newRow.ModuleGuid, newRow.MbrType, newRow.MbrUseType);
                if (!dbRecordSet.Contains(tuple))
                {
                    nonBridgeImportPayloadCache.SysAnalModuleMbrTypePayloadList.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Rebuilds each vehicle as a self-contained cache with its axles and wheels. It then asks
        /// the store whether that vehicle already exists, recording a mapping if it does and
        /// queuing the whole cache if it does not.
        /// </summary>
        private void PopulateNewLibVehiclePayloadList(AbwLibVehiclePayloadRecordList abwLibVehiclePayloadRecordList, AbwLibVehicleAxlePayloadRecordList abwLibVehicleAxlePayloadRecordList, AbwLibVehicleAxleWheelPayloadRecordList abwLibVehicleAxleWheelPayloadRecordList, NonBridgeImportPayloadCache nonBridgeImportPayloadCache)
        {
            // The list keeps input order for the final pass. The dictionary finds a vehicle's
            // cache by its incoming VehicleId when attaching children.
            var cacheList = new List<AbwLibVehiclePayloadCache>();
            var cacheDictionary = new Dictionary<int, AbwLibVehiclePayloadCache>();
            foreach (var libVehicleRecord in abwLibVehiclePayloadRecordList)
            {
                var payloadCache = new AbwLibVehiclePayloadCache();
                var newRow = payloadCache.LibVehiclePayloadRecord.Current;
                var oldRow = libVehicleRecord.Current;
                newRow.Copy(oldRow);
                // Incoming VehicleIds must be unique, because Dictionary.Add throws on a repeated
                // key.
                cacheDictionary.Add(newRow.VehicleId, payloadCache);

                cacheList.Add(payloadCache);
            }

            foreach (var vehicleAxleRecord in abwLibVehicleAxlePayloadRecordList)
            {
                var oldRow = vehicleAxleRecord.Current;
                // Axles whose VehicleId matches no incoming vehicle are logged and skipped rather
                // than attached elsewhere.
                if (!cacheDictionary.ContainsKey(oldRow.VehicleId))
                {
                    SysError.Add("AbwLibVehicleAxle missing parent record!");
                    continue;
                }
                var newRow = cacheDictionary[oldRow.VehicleId].LibVehicleAxlePayloadRecordList.Add().Current;
                newRow.Copy(oldRow);
            }

            foreach (var vehicleAxleWheelRecord in abwLibVehicleAxleWheelPayloadRecordList)
            {
                var oldRow = vehicleAxleWheelRecord.Current;
                if (!cacheDictionary.ContainsKey(oldRow.VehicleId))
                {
                    SysError.Add("AbwLibVehicleAxleWheel missing parent record!");
                    continue;
                }
                // Wheels are attached to the vehicle cache by VehicleId directly, not to a
                // particular axle record.
                var newRow = cacheDictionary[oldRow.VehicleId].LibVehicleAxleWheelPayloadRecordList.Add().Current;
                newRow.Copy(oldRow);
            }

            //Now check what is new
            foreach (var vehicleCache in cacheList)
            {
                // Children are attached before this point because the lookup receives the whole
                // cache, axles and wheels included.
                var dbVehicleId = m_DoBridgeImportExportManager.FindLibVehicle(vehicleCache);
                // A positive id means a stored match. For example, incoming vehicle 5 found as 12
                // records the mapping 5 to 12 and is not queued.
                if (dbVehicleId > 0)
                {
                    var cachedVehicleId = vehicleCache.VehicleId;
                    nonBridgeImportPayloadCache.AddVehicleMapping(cachedVehicleId, dbVehicleId);
                    continue;
                }

                // A result of zero or less queues the full cache, with its axles and wheels, for
                // insertion.
                nonBridgeImportPayloadCache.LibVehiclePayloadCacheList.Add(vehicleCache);
            }
        }
    }
}
