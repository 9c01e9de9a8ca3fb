/*
 * Defines the data dictionary entries that set up attribute objects, and the session-wide lookup
 * that serves them. A loader builds a map keyed by lower-case (table, attribute) pairs and passes
 * it to LoadData. GetInitializer then lowercases its arguments, so callers may use any case. Reset
 * empties the map, after which every lookup returns null.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Sys.Data
{
    public enum BrDataType
    {
        String,
        Int,
        Float,
        Double,
        Bool,
        DateTime,
        Type,
        Binary,
    }

    /// <summary>
    /// Flags, so values combine: Logical | Schedule is 3.
    /// </summary>
    [Flags]
    public enum BrCriticalTypeRequired
    {
        None = 0,
        Logical = 1,
        Schedule = 2,
    }

    /// <summary>
    /// How a data object of one table attribute starts: its type, limits, defaults and units, from the data dictionary.
    /// </summary>
    public class BrObjectInitializer
    {
        public bool ReadOnly { get; set; }
        public bool Nullable { get; set; }
        public BrDataType DataType { get; set; }
        public ushort CriticalDataItemBitmask { get; set; }
        /// <summary>
        /// True by default, so an initializer whose NullDefault is never set gives a null default
        /// rather than the typed default values below.
        /// </summary>
        public bool NullDefault { get; set; } = true;
        public byte[] BinaryDefaultValue { get; set; }
        public bool BoolDefaultValue { get; set; }
        /// <summary>
        /// Real values are kept in StoredUnitId. SiUnitId and UsUnitId are the units for display
        /// and for the SI and US default values, which are converted into the stored unit.
        /// </summary>
        public int StoredUnitId { get; set; }
        public int SiUnitId { get; set; }
        public int UsUnitId { get; set; }
        public double? RealMinValue { get; set; }
        public double? RealMaxValue { get; set; }
        public double? RealDefaultSiValue { get; set; }
        public double? RealDefaultUsValue { get; set; }
        public string SiEditMask { get; set; }
        public string UsEditMask { get; set; }
        public int TypeDefaultTypeId { get; set; }
        public int TypeCategoryId { get; set; }
        public DateTime TimeMinValue { get; set; }
        public DateTime TimeMaxValue { get; set; }
        public DateTime TimeDefaultValue { get; set; }
        public bool TimeStoresGmtDateTime { get; set; }
        public int? IntMinValue { get; set; }
        public int? IntMaxValue { get; set; }
        public int? IntDefaultValue { get; set; }
        public int StringMaxLength { get; set; }
        public string StringDefaultValue { get; set; }
    }

    /// <summary>
    /// The data dictionary of the session: one initializer per (table, attribute), both in lower case.
    /// </summary>
    public static class SysDataDictionary
    {
        private static Dictionary<Tuple<string, string>, BrObjectInitializer> m_InitializerMap = new Dictionary<Tuple<string, string>, BrObjectInitializer>();

        public static bool LoadData(Dictionary<Tuple<string, string>, BrObjectInitializer> initializerMap)
        {
            if (initializerMap == null)
                return false;
            // The map is copied, so later changes to the caller's dictionary do not reach the
            // session. A null map returns false and keeps the current one.
            m_InitializerMap = new Dictionary<Tuple<string, string>, BrObjectInitializer>(initializerMap);
            return true;
        }

        /// <summary>
        /// Null when the dictionary has no such attribute.
        /// </summary>
        public static BrObjectInitializer GetInitializer(string sTableName, string sAttributeName)
        {
            // A key stored with any upper-case letter is never found, because only the lookup side
            // is lowercased. Both names must be non-null for ToLower.
            m_InitializerMap.TryGetValue(Tuple.Create(sTableName.ToLower(), sAttributeName.ToLower()), out var initializer);
            return initializer;
        }

        public static void Reset()
        {
            m_InitializerMap = new Dictionary<Tuple<string, string>, BrObjectInitializer>();
        }
    }
}
