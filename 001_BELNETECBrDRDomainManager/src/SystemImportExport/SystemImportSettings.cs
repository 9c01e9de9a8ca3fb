/*
 * Gathers the payload caches collected for a system import, with one list per kind plus a single
 * optional default library cache. Count reports how many of these items would be imported. Only
 * the collections are fixed at construction; their contents and the default cache are filled in by
 * callers.
 */
using BELNETEC.BrDR.Payload.Cache;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.SystemImportExport
{
   public class SystemImportSettings
   {
      #region Constructor
      /// <summary>
      /// Every list starts empty here and the setters are private, so the lists are never null and
      /// callers fill them through Add.
      /// </summary>
      public SystemImportSettings()
      {
         LibVehiclePayloadCacheDependencyList = new List<AbwLibVehiclePayloadCache>();
         SysAnalysisModulePayloadCacheDependencyList = new List<AbwSysAnalysisModulePayloadCache>();
         SysAnalModuleFeaturePayloadCacheDependencyList = new List<AbwSysAnalModuleFeaturePayloadCache>();
         SysAnalModuleComponentPayloadCacheDependencyList = new List<AbwSysAnalModuleComponentPayloadCache>();
         AnalysisEventTemplatePayloadCacheList = new List<AbwAnalysisEventTemplatePayloadCache>();
         LoadcomboSettingTemplatePayloadCacheList = new List<AbwLoadcomboSettingTemplatePayloadCache>();
         LoadPaletteTemplatePayloadCacheList = new List<AbwLoadPaletteTemplatePayloadCache>();
         UnitTolerancePayloadCacheList = new List<AbwUnitTolerancePayloadCache>();
         GenprefTemplatePayloadCacheList = new List<AbwGenprefTemplatePayloadCache>();
         SysBridgeExplorerColumnPayloadCacheList = new List<AbwSysBridgeExplorerColumnPayloadCache>();
         ParamtrsPayloadCacheList = new List<AbwParameterPayloadCache>();
      }

      #endregion

      #region Properties

      /// <summary>
      /// The four lists named DependencyList are left out of Count.
      /// </summary>
      public IList<AbwLibVehiclePayloadCache> LibVehiclePayloadCacheDependencyList { get; private set; }
      public IList<AbwSysAnalysisModulePayloadCache> SysAnalysisModulePayloadCacheDependencyList { get; private set; }
      public IList<AbwSysAnalModuleFeaturePayloadCache> SysAnalModuleFeaturePayloadCacheDependencyList { get; private set; }
      public IList<AbwSysAnalModuleComponentPayloadCache> SysAnalModuleComponentPayloadCacheDependencyList { get; private set; }
      public IList<AbwAnalysisEventTemplatePayloadCache> AnalysisEventTemplatePayloadCacheList { get; private set; }
      public IList<AbwLoadcomboSettingTemplatePayloadCache> LoadcomboSettingTemplatePayloadCacheList { get; private set; }
      public IList<AbwLoadPaletteTemplatePayloadCache> LoadPaletteTemplatePayloadCacheList { get; private set; }
      /// <summary>
      /// The only holder with a public setter; it is null until assigned and counts as one item
      /// when set.
      /// </summary>
      public AbwLibDefaultPayloadCache LibDefaultPayloadCache { get; set; }
      public IList<AbwUnitTolerancePayloadCache> UnitTolerancePayloadCacheList { get; private set; }
      public IList<AbwGenprefTemplatePayloadCache> GenprefTemplatePayloadCacheList { get; private set; }
      public IList<AbwParameterPayloadCache> ParamtrsPayloadCacheList { get; private set; }
      public IList<AbwSysBridgeExplorerColumnPayloadCache> SysBridgeExplorerColumnPayloadCacheList { get; private set; }

      public int Count
      {
         get
         {
            // The number of imported items is anything that is writable to the database
            int iCount = 0;
            // Sums seven lists plus one for the default cache: two event templates, three
            // parameters and an assigned default give 6.
            iCount += AnalysisEventTemplatePayloadCacheList.Count;
            iCount += LoadcomboSettingTemplatePayloadCacheList.Count;
            iCount += LoadPaletteTemplatePayloadCacheList.Count;
            // A null default adds nothing, so the total depends on whether a caller assigned it
            // after construction.
            if (LibDefaultPayloadCache != null)
            {
               iCount += 1;
            }
            iCount += UnitTolerancePayloadCacheList.Count;
            iCount += GenprefTemplatePayloadCacheList.Count;
            iCount += ParamtrsPayloadCacheList.Count;
            iCount += SysBridgeExplorerColumnPayloadCacheList.Count;

            // Fresh settings with nothing added and no default cache give 0.
            return iCount;
         }
      }

      #endregion


   }
}
