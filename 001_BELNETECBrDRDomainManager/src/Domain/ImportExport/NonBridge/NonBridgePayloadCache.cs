/*
 * Gathers what a bridge export needs from outside the bridge. NonBridgePayloadCache holds one
 * record list per outside table, and BridgeImportExportDriver writes and reads it as the file's
 * NonBridgeCache section through ExportXml and ImportXml. DoExportExternalReferenceCollection
 * collects the outside domain objects, adding each object at most once.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Sys;

namespace BELNETEC.BrDR.Domain.ImportExport.NonBridge
{
    /// <summary>
    /// The rows outside a bridge that its file carries: the parameters, analysis modules, specifications and vehicles the
    /// bridge refers to.
    /// </summary>
    public class NonBridgePayloadCache : PayloadCacheBase
    {
        /// <summary>
        /// Every list is get-only and created with the cache, so none is ever null or replaced;
        /// callers fill it in place.
        /// </summary>
        public AbwParameterPayloadRecordList ParameterPayloadRecordList { get; } = new AbwParameterPayloadRecordList();
        public AbwSysAnalysisModulePayloadRecordList SysAnalysisModulePayloadRecordList { get; } = new AbwSysAnalysisModulePayloadRecordList();
        public AbwSysAnalModuleComponentPayloadRecordList SysAnalModuleComponentPayloadRecordList { get; } = new AbwSysAnalModuleComponentPayloadRecordList();
        public AbwSysAnalModuleFeaturePayloadRecordList SysAnalModuleFeaturePayloadRecordList { get; } = new AbwSysAnalModuleFeaturePayloadRecordList();
        public AbwSysAnalModSpecEditionPayloadRecordList SysAnalModSpecEditionPayloadRecordList { get; } = new AbwSysAnalModSpecEditionPayloadRecordList();
        public AbwSysAnalModuleMbrTypePayloadRecordList SysAnalModuleMbrTypePayloadRecordList { get; } = new AbwSysAnalModuleMbrTypePayloadRecordList();
        public AbwSysSpecificationPayloadRecordList SysSpecificationPayloadRecordList { get; } = new AbwSysSpecificationPayloadRecordList();
        public AbwSysSpecificationEditionPayloadRecordList SysSpecificationEditionPayloadRecordList { get; } = new AbwSysSpecificationEditionPayloadRecordList();
        public AbwLibVehiclePayloadRecordList LibVehiclePayloadRecordList { get; } = new AbwLibVehiclePayloadRecordList();
        public AbwLibVehicleAxlePayloadRecordList LibVehicleAxlePayloadRecordList { get; } = new AbwLibVehicleAxlePayloadRecordList();
        public AbwLibVehicleAxleWheelPayloadRecordList LibVehicleAxleWheelPayloadRecordList { get; } = new AbwLibVehicleAxleWheelPayloadRecordList();
    }

    /// <summary>
    /// The objects outside a bridge that the bridge's objects refer to, gathered for its export.
    /// </summary>
    public class DoExportExternalReferenceCollection
    {
        /// <summary>
        /// Private and exposed only as read-only views below, so code outside this class cannot add
        /// to or remove from them.
        /// </summary>
        private readonly List<DoParameter> m_ParameterList = new List<DoParameter>();
        private readonly List<DoSysAnalysisModule> m_SysAnalysisModuleList = new List<DoSysAnalysisModule>();
        private readonly List<DoSysSpecificationEdition> m_SysSpecificationEditionList = new List<DoSysSpecificationEdition>();
        private readonly List<DoLibVehicle> m_LibVehicleList = new List<DoLibVehicle>();
        private readonly List<DoSysAnalysisModuleComponent> m_SysAnalysisModuleComponentList = new List<DoSysAnalysisModuleComponent>();

        /// <summary>
        /// Each view is the list itself, so an item added later also shows in a view taken earlier.
        /// </summary>
        public IReadOnlyList<DoParameter> ParameterList => m_ParameterList;
        public IReadOnlyList<DoSysAnalysisModule> SysAnalysisModuleList => m_SysAnalysisModuleList;
        public IReadOnlyList<DoSysSpecificationEdition> SysSpecificationEditionList => m_SysSpecificationEditionList;
        public IReadOnlyList<DoLibVehicle> LibVehicleList => m_LibVehicleList;
        public IReadOnlyList<DoSysAnalysisModuleComponent> SysAnalysisModuleComponentList => m_SysAnalysisModuleComponentList;

        /// <summary>
        /// A null edition, or one already held, is skipped, so an edition reached from several
        /// places is exported once.
        /// </summary>
        public void Add(DoSysSpecificationEdition doSysSpecificationEdition) => AddOnce(m_SysSpecificationEditionList, doSysSpecificationEdition);

        /// <summary>
        /// Duplicates are found with List.Contains, that is by Equals, in a linear scan: adding 100
        /// distinct items costs up to 4950 comparisons in all.
        /// </summary>
        private static void AddOnce<T>(List<T> list, T item) where T : class
        {
            if (item != null && !list.Contains(item))
                list.Add(item);
        }
    }
}
