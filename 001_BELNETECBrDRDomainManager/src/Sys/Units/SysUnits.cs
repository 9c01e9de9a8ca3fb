/*
 * Reads unit categories, units and tolerances from three system tables into keyed maps, and
 * converts values between units of one category. SysUnitAttributeParser.Parse fills its maps.
 * LoadData then hands the unit map to the static SysUnits, whose Convert looks units up in it.
 * Until LoadData succeeds, or after Reset, that map is empty, so Convert only succeeds when it
 * needs no lookup. Conversion goes through the category's base unit: into it with the source
 * unit's factor and offset, then out with the target unit's.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Data;

namespace BELNETEC.BrDR.Sys.Units
{
    public class SysUnitCategory
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A unit: a value in it times ConversionFactor plus ConversionOffset is the value in its category's base unit.
    /// </summary>
    public class SysUnit
    {
        public int UnitId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public double ConversionFactor { get; set; }
        public double ConversionOffset { get; set; }
    }

    public class SysUnitToleranceItem
    {
        public int UnitId { get; set; }
        public double? Tolerance { get; set; }
        public double? MinTolerance { get; set; }
        public double? MaxTolerance { get; set; }
    }

    /// <summary>
    /// Reads the unit categories, units and tolerances of abw_sys_unit_category, abw_sys_unit and abw_unit_tolerance.
    /// </summary>
    public class SysUnitAttributeParser
    {
        public Dictionary<int, SysUnitCategory> CategoryIdMap { get; } = new Dictionary<int, SysUnitCategory>();
        public Dictionary<int, SysUnit> SysUnitIdMap { get; } = new Dictionary<int, SysUnit>();
        public Dictionary<int, SysUnitToleranceItem> SysUnitToleranceMap { get; } = new Dictionary<int, SysUnitToleranceItem>();

        public void Parse()
        {
            // Each table's rows are keyed by their first column; a repeated id overwrites the
            // earlier entry, so the last row read wins.
            SysTableReader.Read("SELECT unit_category_id, unit_category_name FROM abw_sys_unit_category",
                r => CategoryIdMap[Convert.ToInt32(r[0])] = new SysUnitCategory { CategoryId = Convert.ToInt32(r[0]), Name = r[1].ToString() });
            SysTableReader.Read("SELECT unit_id, unit_category_id, unit_name, conversion_factor, conversion_offset FROM abw_sys_unit",
                r => SysUnitIdMap[Convert.ToInt32(r[0])] = new SysUnit { UnitId = Convert.ToInt32(r[0]), CategoryId = Convert.ToInt32(r[1]), Name = r[2].ToString(), ConversionFactor = Convert.ToDouble(r[3]), ConversionOffset = Convert.ToDouble(r[4]) });
            SysTableReader.Read("SELECT unit_id, tolerance, min_tolerance, max_tolerance FROM abw_unit_tolerance",
                r => SysUnitToleranceMap[Convert.ToInt32(r[0])] = new SysUnitToleranceItem { UnitId = Convert.ToInt32(r[0]), Tolerance = SysTableReader.GetDouble(r, 1), MinTolerance = SysTableReader.GetDouble(r, 2), MaxTolerance = SysTableReader.GetDouble(r, 3) });
        }
    }

    public static class SysUnits
    {
        private static Dictionary<int, SysUnit> m_SysUnitIdMap = new Dictionary<int, SysUnit>();

        /// <summary>
        /// Keeps the units, which Convert reads; the categories and tolerances are only checked, nothing reads them again.
        /// </summary>
        public static bool LoadData(Dictionary<int, SysUnitCategory> categoryIdMap, Dictionary<int, SysUnit> sysUnitIdMap, Dictionary<int, SysUnitToleranceItem> sysUnitToleranceIdMap)
        {
            // A null map leaves the previously loaded units in place and reports failure.
            if (categoryIdMap == null || sysUnitIdMap == null || sysUnitToleranceIdMap == null)
                return false;
            // Keeps the caller's dictionary itself, so entries the caller adds or removes later
            // also change what Convert sees.
            m_SysUnitIdMap = sysUnitIdMap;
            return true;
        }

        /// <summary>
        /// Converts a value between two units of one category; unit id 0 means the value is unitless and is kept.
        /// </summary>
        public static double Convert(double dValue, int iFromUnitId, int iToUnitId)
        {
            // Returns before any lookup, so these cases work even with no units loaded.
            if (iFromUnitId == iToUnitId || iFromUnitId == 0 || iToUnitId == 0)
                return dValue;
            // The dictionary indexer throws KeyNotFoundException for an id that was not loaded.
            var from = m_SysUnitIdMap[iFromUnitId];
            var to = m_SysUnitIdMap[iToUnitId];
            if (from.CategoryId != to.CategoryId)
                throw new ArgumentException("Units " + iFromUnitId + " and " + iToUnitId + " are of different categories.");
            // Into base: dValue * from.factor + from.offset; out of base: subtract to.offset,
            // divide by to.factor. For example, from factor 1, offset 0 to factor 2, offset 10: 30
            // becomes (30 + 0 - 10) / 2 = 10.
            return (dValue * from.ConversionFactor + from.ConversionOffset - to.ConversionOffset) / to.ConversionFactor;
        }

        public static void Reset()
        {
            // Drops all units, so later conversions between two different nonzero ids throw until
            // LoadData runs again.
            m_SysUnitIdMap = new Dictionary<int, SysUnit>();
        }
    }
}
