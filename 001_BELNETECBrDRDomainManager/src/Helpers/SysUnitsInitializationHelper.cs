/*
 * Loads system units from parsed attributes together with a set of unit tolerances. The tolerances
 * come from stored business objects when their manager is available, and from the attribute parser
 * otherwise. The tolerance map is cleared on each call and stays readable afterwards through
 * SysUnitToleranceIdMap.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Units;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// System units initialization helper
    /// </summary>
    public class SysUnitsInitializationHelper
    {
        /// <summary>
        /// SysUnit tolerances loaded from business objects
        /// </summary>
        public Dictionary<int, SysUnitToleranceItem> SysUnitToleranceIdMap => m_SysUnitToleranceIdMap;

        /// <summary>
        /// initialize
        /// </summary>
        public bool Initialize()
        {
            //sys units
            var sysUnitAttrParser = new SysUnitAttributeParser();
            // Parse fills the category and unit maps that both LoadData branches need.
            sysUnitAttrParser.Parse();

            // Clearing allows Initialize to be rerun without duplicate-key failures from the Add
            // below.
            m_SysUnitToleranceIdMap.Clear();

            //units tolerance loaded from business objects
            var sysUnitToleranceManager = BRIDGEWare.GetManager<DoSysUnitToleranceManager>();
            // With no tolerance manager, the parser's own tolerance map is used, and
            // SysUnitToleranceIdMap stays empty.
            if (sysUnitToleranceManager != null)
            {
                var doSysUnitToleranceList = sysUnitToleranceManager.RetrieveAll();

                foreach (var doSysUnitTolerance in doSysUnitToleranceList)
                {

                    SysUnitToleranceItem sysUnitToleranceItem = new SysUnitToleranceItem
                    {
                        UnitId = Convert.ToInt32(doSysUnitTolerance.UnitId),
                                Tolerance = doSysUnitTolerance.Tolerance.GetValue(491),
                                MinTolerance = doSysUnitTolerance.MinTolerance.GetValue(491),
                                MaxTolerance = doSysUnitTolerance.MaxTolerance.GetValue(491)
                    };

                    // Keyed by the unit id converted to int; two tolerance records for the same
                    // unit make Add throw.
                    m_SysUnitToleranceIdMap.Add(Convert.ToInt32(doSysUnitTolerance.UnitId), sysUnitToleranceItem);
                }

                if (!SysUnits.LoadData(sysUnitAttrParser.CategoryIdMap, sysUnitAttrParser.SysUnitIdMap, m_SysUnitToleranceIdMap))
                    return false;
            }
            else
            {
                // The parser's tolerance map goes to SysUnits directly; it is not copied into
                // m_SysUnitToleranceIdMap.
                if (!SysUnits.LoadData(sysUnitAttrParser.CategoryIdMap, sysUnitAttrParser.SysUnitIdMap, sysUnitAttrParser.SysUnitToleranceMap))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Protected and exposed read-only through SysUnitToleranceIdMap; it holds only the
        /// tolerances loaded from business objects.
        /// </summary>
        protected Dictionary<int, SysUnitToleranceItem> m_SysUnitToleranceIdMap = new Dictionary<int, SysUnitToleranceItem>();
    }
}
