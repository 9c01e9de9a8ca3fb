/*
 * Parses the system type attributes and loads the resulting category, type and design-type id maps
 * into SysTypes. It returns false if loading fails.
 */
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.SystemTypes;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// System types initialization helper
    /// </summary>
    public class SysTypesInitializationHelper
    {
        /// <summary>
        /// initialize
        /// </summary>
        public bool Initialize()
        {
            var sysTypeAttrParser = new SysTypeAttributeParser();
            sysTypeAttrParser.Parse();

            // Parse must run first, because the three maps are read from the parser afterwards.
            if (!SysTypes.LoadData(sysTypeAttrParser.CategoryIdMap, sysTypeAttrParser.SysTypeIdMap, sysTypeAttrParser.DesignSysTypesIdMap))
                return false;

            return true;
        }
    }
}
