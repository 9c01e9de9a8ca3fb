/*
 * Holds the outcome of a non-bridge import check. There are eight lists of rows to insert, filled
 * by NonBridgeImportHelper, and two maps that translate incoming parameter and vehicle ids to ids
 * already in the store. The map helpers accept a repeat of an identical pair, reject a conflicting
 * one, and log misses and conflicts through SysError instead of throwing.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BridgeImportExport
{
    public class NonBridgeImportPayloadCache
    {
        /// <summary>
        /// Incoming ParameterId to stored ParameterId. Each old id maps to at most one new id.
        /// </summary>
        private Dictionary<int, int> m_ParameterIdMap = new Dictionary<int, int>();
        private Dictionary<int, int> m_VehicleIdMap = new Dictionary<int, int>();
        public NonBridgeImportPayloadCache()
        {
            SysAnalysisModulePayloadList = new List<AbwSysAnalysisModulePayload>();
            SysAnalModuleComponentPayloadList = new List<AbwSysAnalModuleComponentPayload>();
            SysAnalModuleFeaturePayloadList = new List<AbwSysAnalModuleFeaturePayload>();
            SysSpecificationPayloadList = new List<AbwSysSpecificationPayload>();
            SysSpecificationEditionPayloadList = new List<AbwSysSpecificationEditionPayload>();
            SysAnalModSpecEditionPayloadList = new List<AbwSysAnalModSpecEditionPayload>();
            SysAnalModuleMbrTypePayloadList = new List<AbwSysAnalModuleMbrTypePayload>();
            LibVehiclePayloadCacheList = new List<AbwLibVehiclePayloadCache>();
        }

        public List<AbwSysAnalysisModulePayload> SysAnalysisModulePayloadList { get; private set; }
        public List<AbwSysAnalModuleComponentPayload> SysAnalModuleComponentPayloadList { get; private set; }
        public List<AbwSysAnalModuleFeaturePayload> SysAnalModuleFeaturePayloadList { get; private set; }
        public List<AbwSysSpecificationPayload> SysSpecificationPayloadList { get; private set; }
        public List<AbwSysSpecificationEditionPayload> SysSpecificationEditionPayloadList { get; private set; }
        public List<AbwSysAnalModSpecEditionPayload> SysAnalModSpecEditionPayloadList { get; private set; }
        public List<AbwSysAnalModuleMbrTypePayload> SysAnalModuleMbrTypePayloadList { get; private set; }
        public List<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheList { get; private set; }

        /// <summary>
        /// Adding 7 to 42 twice returns true both times. Adding 7 to 43 afterwards logs an error,
        /// returns false and keeps 42.
        /// </summary>
        public bool AddParameterMapping(int iOldId, int iNewId)
        {
            if (m_ParameterIdMap.ContainsKey(iOldId))
            {
                if (m_ParameterIdMap[iOldId] != iNewId)
                {
                    SysError.Add("Invalid parameter keys found in NonBridgeCache import!");
                    return false;
                }
                return true;
            }

            m_ParameterIdMap.Add(iOldId, iNewId);
            return true;
        }

        /// <summary>
        /// A missing id is logged, and -1 is returned instead of throwing. Callers that cannot
        /// treat -1 as "none" should check ContainsParameterMapping first, which does not log.
        /// </summary>
        public int GetParameterMapping(int iOldId)
        {
            if (!m_ParameterIdMap.ContainsKey(iOldId))
            {
                SysError.Add("Parameter key not found in NonBridgeCache import!");
                return -1;
            }
            return m_ParameterIdMap[iOldId];
        }

        public bool ContainsParameterMapping(int iParameterId)
        {
            return m_ParameterIdMap.ContainsKey(iParameterId);
        }

        /// <summary>
        /// Follows the same rules as AddParameterMapping: identical repeats are accepted, and
        /// conflicting ones are logged with the first id kept.
        /// </summary>
        public bool AddVehicleMapping(int iOldId, int iNewId)
        {
            if (m_VehicleIdMap.ContainsKey(iOldId))
            {
                if (m_VehicleIdMap[iOldId] != iNewId)
                {
                    SysError.Add("Invalid vehicle keys found in NonBridgeCache import!");
                    return false;
                }
                return true;
            }

            m_VehicleIdMap.Add(iOldId, iNewId);
            return true;
        }

        /// <summary>
        /// Returns -1 and logs when no mapping exists. ContainsVehicleMapping offers a silent
        /// check.
        /// </summary>
        public int GetVehicleMapping(int iOldId)
        {
            if (!m_VehicleIdMap.ContainsKey(iOldId))
            {
                SysError.Add("Vehicle key not found in NonBridgeCache import!");
                return -1;
            }
            return m_VehicleIdMap[iOldId];
        }

        public bool ContainsVehicleMapping(int iVehicleId)
        {
            return m_VehicleIdMap.ContainsKey(iVehicleId);
        }
    }
}
