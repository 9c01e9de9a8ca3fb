using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport
{
    /// <summary>
    /// Holds the settings for the system component export.
    /// </summary>
    public class SystemExportSettings
    {
        /// <summary>
        /// Instantiates an instance of the SystemExportSettings class.
        /// </summary>
        public SystemExportSettings()
        {
            AnalysisEventTemplateIdList = new List<int>();
            LoadComboTemplateIdList = new List<int>();
            LoadPaletteTemplateIdList = new List<int>();
            HasSystemDefaults = false;
            UnitToleranceIdList = new List<int>();
            GenprefTemplateIdList = new List<int>();
            // Each parameter is identified by three strings. Equal triples are not merged here, so
            // duplicates are counted and passed on as given.
            ParamtrsPayloadList = new List<Tuple<string, string, string>>();
            CustomAgencyColumnIdList = new List<int>();
        }

        /// <summary>
        /// Gets a list of ids of AbwAnalysisEventTemplate.
        /// </summary>
        public IList<int> AnalysisEventTemplateIdList { get; private set; }

        /// <summary>
        /// Gets a list of ids of AbwLoadcomboSettingTemplate.
        /// </summary>
        public IList<int> LoadComboTemplateIdList { get; private set; }

        /// <summary>
        /// Gets a list a ids of AbwLoadPaletteTemplate.
        /// </summary>
        public IList<int> LoadPaletteTemplateIdList { get; private set; }

        /// <summary>
        /// Gets or sets a bool indicating whether to include LibDefault.
        /// </summary>
        public bool HasSystemDefaults { get; set; }

        /// <summary>
        /// Gets a collection of ids of unit tolerances.
        /// </summary>
        public IList<int> UnitToleranceIdList { get; private set; }

        /// <summary>
        /// Gets a collection of ids of GenprefTemplates.
        /// </summary>
        public IList<int> GenprefTemplateIdList { get; private set; }
      
        /// <summary>
        /// Gets a collection of names of parameters.
        /// </summary>
        public IList<Tuple<string, string , string>> ParamtrsPayloadList { get; private set; }

        /// <summary>
        /// Gets a collection of ids of agency added Bridge Explorer columns.
        /// </summary>
        public IList<int> CustomAgencyColumnIdList { get; private set; }

        /// <summary>
        /// Gets the count of component items that this SystemExportSettings object holds.
        /// </summary>
        public int Count
        {
            // Counts selected items only: one per list entry, plus one when system defaults are
            // included. Vehicle and analysis module dependencies are not counted. For example, two
            // event templates, one palette template and defaults give 2 + 1 + 1 = 4.
            get
            {
                int systemExportCount = 0;
                systemExportCount += AnalysisEventTemplateIdList.Count;
                systemExportCount += LoadComboTemplateIdList.Count;
                systemExportCount += LoadPaletteTemplateIdList.Count;
                if (HasSystemDefaults)
                {
                    // Library defaults are a single item, so they add exactly one, not a list
                    // length.
                    systemExportCount++;
                }
                systemExportCount += UnitToleranceIdList.Count;
                systemExportCount += GenprefTemplateIdList.Count;
                systemExportCount += ParamtrsPayloadList.Count;
                systemExportCount += CustomAgencyColumnIdList.Count;
                return systemExportCount;
            }
        }
    }
}
