/*
 * Loads type categories and types from two system tables and serves single types by id.
 * SysTypeAttributeParser.Parse fills its three maps row by row through SysTableReader.
 * SysTypes.LoadData then takes those maps, and GetSysType looks types up in the one it keeps.
 * Before LoadData succeeds, or after Reset, lookups find nothing.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Data;

namespace BELNETEC.BrDR.Sys.SystemTypes
{
    public class SysTypeCategory
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
    }

    public class SysType
    {
        public int TypeId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public bool IsDesignType { get; set; }
    }

    /// <summary>
    /// Reads the type categories and types of abw_sys_type_category and abw_sys_type; design types are those flagged 'T'.
    /// </summary>
    public class SysTypeAttributeParser
    {
        public Dictionary<int, SysTypeCategory> CategoryIdMap { get; } = new Dictionary<int, SysTypeCategory>();
        public Dictionary<int, SysType> SysTypeIdMap { get; } = new Dictionary<int, SysType>();
        public Dictionary<int, SysType> DesignSysTypesIdMap { get; } = new Dictionary<int, SysType>();

        public void Parse()
        {
            // Columns are read by position in SELECT order. A repeated id overwrites the earlier
            // row, and Parse never clears the maps, so a second call merges into the first result.
            SysTableReader.Read("SELECT type_category_id, type_category_name FROM abw_sys_type_category",
                r => CategoryIdMap[Convert.ToInt32(r[0])] = new SysTypeCategory { CategoryId = Convert.ToInt32(r[0]), Name = r[1].ToString() });
            SysTableReader.Read("SELECT type_id, type_category_id, type_name, design_ind FROM abw_sys_type", r =>
            {
                // Only the exact text "T" marks a design type; values such as "t" or "F" do not.
                var sysType = new SysType { TypeId = Convert.ToInt32(r[0]), CategoryId = Convert.ToInt32(r[1]), Name = r[2].ToString(), IsDesignType = r[3].ToString() == "T" };
                SysTypeIdMap[sysType.TypeId] = sysType;
                // A design type sits in both maps as the same object, so changing it in one shows
                // in the other.
                if (sysType.IsDesignType)
                    DesignSysTypesIdMap[sysType.TypeId] = sysType;
            });
        }
    }

    public static class SysTypes
    {
        private static Dictionary<int, SysType> m_SysTypeIdMap = new Dictionary<int, SysType>();

        /// <summary>
        /// Keeps the types; the categories and design types are only checked, nothing reads them again.
        /// </summary>
        public static bool LoadData(Dictionary<int, SysTypeCategory> categoryIdMap, Dictionary<int, SysType> sysTypeIdMap, Dictionary<int, SysType> designSysTypesIdMap)
        {
            // On any null argument the previously loaded map stays in use.
            if (categoryIdMap == null || sysTypeIdMap == null || designSysTypesIdMap == null)
                return false;
            // The parser's map is kept by reference, so later changes to it show up in lookups.
            m_SysTypeIdMap = sysTypeIdMap;
            return true;
        }

        /// <summary>
        /// Null for an unknown type id.
        /// </summary>
        public static SysType GetSysType(int iTypeId)
        {
            // TryGetValue leaves sysType null when the id is missing.
            m_SysTypeIdMap.TryGetValue(iTypeId, out var sysType);
            return sysType;
        }

        public static void Reset()
        {
            // Replaces the map with a new empty one that is no longer tied to the parser's.
            m_SysTypeIdMap = new Dictionary<int, SysType>();
        }
    }
}
