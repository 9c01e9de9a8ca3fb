/*
 * Gathers the records a bridge refers to but that lie outside the bridge itself, so they can be
 * exported alongside it. Export asks the bridge for its external references, runs one populate
 * step per reference kind, and copies every gathered list into the matching record list of the
 * supplied NonBridgePayloadCache. Most steps take the first payload of each data object; analysis
 * module features and components are instead pulled from the import/export manager's full sets and
 * filtered by guid. A component guid set shared between the module step and the later component
 * step makes the call order in Export matter. Vehicles are rewritten as public library entries
 * before being kept.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.ImportExport.NonBridge;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Sys;


namespace BELNETEC.BrDR.Domain.Manager.BridgeImportExport
{
    /// <summary>
    /// Holds one list per exported payload kind as instance state; the lists are only ever appended
    /// to, so a second Export on the same instance also carries the records gathered by the first,
    /// while the component guid set is cleared on each run.
    /// </summary>
    public class NonBridgeExportHelper
    {
        #region Fields

        /// <summary>
        /// List of Parameter payloads to export.
        /// </summary>
        private List<AbwParameterPayload> m_AbwParameterPayloadList = new List<AbwParameterPayload>();

        /// <summary>
        /// List of Analysis Modules to export.
        /// </summary>
        private List<AbwSysAnalysisModulePayload> m_AbwSysAnalysisModulePayloadList = new List<AbwSysAnalysisModulePayload>();

        /// <summary>
        /// List of Analysis Module Components to export.
        /// </summary>
        private List<AbwSysAnalModuleComponentPayload> m_AbwSysAnalModuleComponentPayloadList = new List<AbwSysAnalModuleComponentPayload>();

        /// <summary>
        /// List of the components Module Features to export.
        /// </summary>
        private List<AbwSysAnalModuleFeaturePayload> m_AbwSysAnalModuleFeaturePayloadList = new List<AbwSysAnalModuleFeaturePayload>();

        /// <summary>
        /// List of Specification Editions used by the Analysis Modules to export.
        /// </summary>
        private List<AbwSysAnalModSpecEditionPayload> m_AbwSysAnalModSpecEditionPayloadList = new List<AbwSysAnalModSpecEditionPayload>();

        /// <summary>
        /// List of Member Types used by the Analysis Modules to export.
        /// </summary>
        private List<AbwSysAnalModuleMbrTypePayload> m_AbwSysAnalModuleMbrTypePayloadList = new List<AbwSysAnalModuleMbrTypePayload>();

        /// <summary>
        /// List of Specifications that reference Specification Editions to export.
        /// </summary>
        private List<AbwSysSpecificationPayload> m_AbwSysSpecificationPayloadList = new List<AbwSysSpecificationPayload>();

        /// <summary>
        /// List of Specification Editions to export.
        /// </summary>
        private List<AbwSysSpecificationEditionPayload> m_AbwSysSpecificationEditionPayloadList = new List<AbwSysSpecificationEditionPayload>();

        /// <summary>
        /// List of LRFR Library Vehicles to export.
        /// </summary>
        private List<AbwLibVehiclePayload> m_AbwLibVehiclePayloadList = new List<AbwLibVehiclePayload>();

        /// <summary>
        /// List of Library Vehicle Axles used by the Library Vehicles to export.
        /// </summary>
        private List<AbwLibVehicleAxlePayload> m_AbwLibVehicleAxlePayloadList = new List<AbwLibVehicleAxlePayload>();

        /// <summary>
        /// List of Library Vehicle Axle Wheels used by the Library Vehicles to export.
        /// </summary>
        private List<AbwLibVehicleAxleWheelPayload> m_AbwLibVehicleAxleWheelPayloadList = new List<AbwLibVehicleAxleWheelPayload>();

        /// <summary>
        /// List of Analysis Module Component Guids to help identify components for export.
        /// </summary>
        private HashSet<string> m_ComponentGuidHashSet = new HashSet<string>();

        #endregion
        #region Methods

        /// <summary>
        /// Fills the private lists from the bridge's external references and appends them to
        /// nonBridgePayloadCache; in the shown code it returns true on every path that completes.
        /// </summary>
        public bool Export(DoBridge doBridge, NonBridgePayloadCache nonBridgePayloadCache)
        {
            var doExportExternalReferenceCollection = new DoExportExternalReferenceCollection();
            ((IDoDataControlObject)doBridge).PopulateExportExternalReferenceCollection(doExportExternalReferenceCollection);
            PopulateParameterPayloadList(doExportExternalReferenceCollection.ParameterList);
            // Must run before the component step: it clears and refills m_ComponentGuidHashSet
            // with the components already taken through features, and the component step relies on
            // that set to skip them; swapping the two would let the Clear discard the component
            // step's guids and allow the same component to be added twice.
            PopulateSysAnalysisModulePayloadList(doExportExternalReferenceCollection.SysAnalysisModuleList);
            PopulateSysSpecificationEditionPayloadList(doExportExternalReferenceCollection.SysSpecificationEditionList);
            PopulateLibVehiclePayloadList(doExportExternalReferenceCollection.LibVehicleList);
            PopulateSysAnalysisModuleComponentPayloadList(doExportExternalReferenceCollection.SysAnalysisModuleComponentList);

            // Runs last, once every list is complete, because it only reads the lists.
            PopulateNonBridgePayloadCache(nonBridgePayloadCache);

            return true;
        }

        /// <summary>
        /// Keeps the first payload of each parameter; no guid check is made, so a parameter listed
        /// twice is exported twice.
        /// </summary>
        protected void PopulateParameterPayloadList(IReadOnlyList<DoParameter> doParameterList)
        {
            foreach (var item in doParameterList)
            {
                // Only element 0 of GetPayloads is used, cast to the parameter payload type; any
                // other type there throws InvalidCastException.
                var abwParameterPayload = (AbwParameterPayload)item.GetPayloads()[0];

                m_AbwParameterPayloadList.Add(abwParameterPayload);
            }
        }

        /// <summary>
        /// Keeps each module payload with its specification edition and member type payloads, then
        /// selects features whose module guid was seen and components whose guid those features
        /// name. Example: modules A (two module types) and B give the guid set {A, B}; features
        /// F1(A, X), F2(A, X) and F3(C, Y) keep F1 and F2 and fill the component set with {X}; of
        /// all components X and Y, only X is kept.
        /// </summary>
        protected void PopulateSysAnalysisModulePayloadList(IReadOnlyList<DoSysAnalysisModule> sysAnalysisModuleList)
        {
            // The manager supplies the full feature and component payload sets used by the two
            // filter loops below.
            var bridgeImportExportManager = BRIDGEWare.GetManager<DoBridgeImportExportManager>();
            var sysAnalysisModuleGuidHash = new HashSet<string>();
            // Cleared so guids left from an earlier call cannot admit components; the set is then
            // left filled for PopulateSysAnalysisModuleComponentPayloadList to read.
            m_ComponentGuidHashSet.Clear();
            foreach (var sysAnalysisModule in sysAnalysisModuleList)
            {
                var abwSysAnalysisModulePayload = (AbwSysAnalysisModulePayload)sysAnalysisModule.GetPayloads()[0];
                m_AbwSysAnalysisModulePayloadList.Add(abwSysAnalysisModulePayload);
                // We only want one instance of each Module as it is possible to have multiple modules with the same guid, but different module types in this collection
                if (!sysAnalysisModuleGuidHash.Contains(abwSysAnalysisModulePayload.ModuleGuid))
                {
                    sysAnalysisModuleGuidHash.Add(abwSysAnalysisModulePayload.ModuleGuid);
                }

                // Edition and member type payloads are added for every module entry, with no guid
                // check, so a module listed under two module types contributes its children twice.
                foreach (var sysAnalysisModuleSpecificationEdition in sysAnalysisModule.SysAnalysisModuleSpecificationEditionList)
                {
                    var payloads = sysAnalysisModuleSpecificationEdition.GetPayloads();
                    m_AbwSysAnalModSpecEditionPayloadList.Add((AbwSysAnalModSpecEditionPayload)payloads[0]);
                }
                foreach (var sysAnalysisModuleMemberType in sysAnalysisModule.SysAnalysisModuleMemberTypeList)
                {
                    var payloads = sysAnalysisModuleMemberType.GetPayloads();
                    m_AbwSysAnalModuleMbrTypePayloadList.Add((AbwSysAnalModuleMbrTypePayload)payloads[0]);
                }
            }
            // The Features and Components are related through the Component Guid and are not tied to a particular Module Guid
            // The main import relies on the core to build out all of the smart details
            // We will pull all of the Features and Components and rely on this smart behaviour with the Guids to prevent duplicates
            // We will only retain features and components that are referenced but only once.
            foreach (var sysAnalysisModuleFeaturePayload in bridgeImportExportManager.RetrieveAllSysAnalModuleFeaturePayloads())
            {
                // A feature is kept only when its module guid belongs to a module in the input;
                // several features may share one component guid, and each of them is kept.
                if(sysAnalysisModuleGuidHash.Contains(sysAnalysisModuleFeaturePayload.ModuleGuid))
                {
                    m_AbwSysAnalModuleFeaturePayloadList.Add(sysAnalysisModuleFeaturePayload);
                    if(!m_ComponentGuidHashSet.Contains(sysAnalysisModuleFeaturePayload.ComponentGuid))
                    {
                        // The set holds each component guid once, so the component loop below
                        // matches a component however many features named it.
                        m_ComponentGuidHashSet.Add(sysAnalysisModuleFeaturePayload.ComponentGuid);
                    }
                }
            }

            foreach (var sysAnalysisModuleComponentPayload in bridgeImportExportManager.RetrieveAllSysAnalModuleComponentPayloads())
            {
                // Components named by no kept feature are dropped here.
                if (m_ComponentGuidHashSet.Contains(sysAnalysisModuleComponentPayload.ComponentGuid))
                {
                    m_AbwSysAnalModuleComponentPayloadList.Add(sysAnalysisModuleComponentPayload);
                }
            }
        }

        /// <summary>
        /// Adds each specification edition once per edition guid and its parent specification once
        /// per specification guid, using two local sets. Example: editions E1 and E2 of
        /// specification S, with E1 listed twice, produce S once and E1 and E2 once each.
        /// </summary>
        protected void PopulateSysSpecificationEditionPayloadList(IReadOnlyList<DoSysSpecificationEdition> sysSpecificationEditionList)
        {
            var specificationGuidHash = new HashSet<string>();
            var specificationEditionHash = new HashSet<string>();
            foreach (var doSysSpecificationEdition in sysSpecificationEditionList)
            {
                // The parent is reached through the edition and cast to its data control interface
                // only to read its guid.
                var doSysSpecification = doSysSpecificationEdition.GetSpecification();
                var idoSysSpecificationDataControl = (IDoSysSpecificationDataControl)doSysSpecification;
                if (!specificationGuidHash.Contains(idoSysSpecificationDataControl.SpecificationGuid))
                {
                    specificationGuidHash.Add(idoSysSpecificationDataControl.SpecificationGuid);
                    var payloads = doSysSpecification.GetPayloads();
                    m_AbwSysSpecificationPayloadList.Add((AbwSysSpecificationPayload)payloads[0]);
                }
                // Edition uniqueness is checked separately from the parent check, so an edition
                // whose specification was already seen is still added.
                var idoSysSpecificationEditionDataControl = (IDoSysSpecificationEditionDataControl)doSysSpecificationEdition;
                if (!specificationEditionHash.Contains(idoSysSpecificationEditionDataControl.SpecificationEditionGuid))
                {
                    specificationEditionHash.Add(idoSysSpecificationEditionDataControl.SpecificationEditionGuid);
                    var payloads = doSysSpecificationEdition.GetPayloads();
                    m_AbwSysSpecificationEditionPayloadList.Add((AbwSysSpecificationEditionPayload)payloads[0]);
                }
            }
        }

        /// <summary>
        /// Turns each vehicle into a public library vehicle and gathers its axles and each axle's
        /// wheels in nested order, with no duplicate checks at any level.
        /// </summary>
        protected void PopulateLibVehiclePayloadList(IReadOnlyList<DoLibVehicle> libVehicleList)
        {
            foreach (var libVehicle in libVehicleList)
            {
                var abwLibVehiclePayload = (AbwLibVehiclePayload)libVehicle.GetPayloads()[0];
                // Every exported vehicle gets this same fixed library type.
                abwLibVehiclePayload.LibraryType = 22902;
                // We are going to overwrite these values as we are setting these Vehicles to be Public and available for use.
                abwLibVehiclePayload.PrivateInd = null;
                abwLibVehiclePayload.OwnerId = null;
                m_AbwLibVehiclePayloadList.Add(abwLibVehiclePayload);

                foreach (var libVehicleAxle in libVehicle.LibVehicleAxleList)
                {
                    var payloads = libVehicleAxle.GetPayloads();
                    // Axles and wheels go into flat lists of their own; each vehicle adds all its
                    // axles, and each axle all its wheels, before the next is handled.
                    m_AbwLibVehicleAxlePayloadList.Add((AbwLibVehicleAxlePayload)payloads[0]);

                    foreach (var libVehicleAxleWheel in libVehicleAxle.LibVehicleAxleWheelList)
                    {
                        var payloadsList = libVehicleAxleWheel.GetPayloads();
                        m_AbwLibVehicleAxleWheelPayloadList.Add((AbwLibVehicleAxleWheelPayload)payloadsList[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Adds components the bridge references directly, skipping any guid already in
        /// m_ComponentGuidHashSet, which by now holds the components taken through features.
        /// Example: with the set {X}, input X and Z adds only Z, and Z's guid joins the set so a
        /// repeated Z is skipped too.
        /// </summary>
        protected void PopulateSysAnalysisModuleComponentPayloadList(IReadOnlyList<DoSysAnalysisModuleComponent> sysAnalysisModuleComponentList)
        {
            // Each element is cast to the data control interface to read its guid, and later to
            // IDoDataControlObject to get its payloads.
            foreach (IDoSysAnalysisModuleComponentDataControl moduleComponent in sysAnalysisModuleComponentList)
            {                
                if (!m_ComponentGuidHashSet.Contains(moduleComponent.ComponentGuid))
                {
                    m_ComponentGuidHashSet.Add(moduleComponent.ComponentGuid);
                    var payloads = ((IDoDataControlObject)moduleComponent).GetPayloads();
                    m_AbwSysAnalModuleComponentPayloadList.Add((AbwSysAnalModuleComponentPayload)payloads[0]);
                }
            }
        }

        /// <summary>
        /// Appends one new record per list entry to each cache list, filled from the matching
        /// private list; records already in the cache stay, and an empty private list adds nothing
        /// to its cache list.
        /// </summary>
        protected void PopulateNonBridgePayloadCache(NonBridgePayloadCache nonBridgePayloadCache)
        {
            var parameterPayloadRecordList = nonBridgePayloadCache.ParameterPayloadRecordList;
            var sysAnalysisModulePayloadRecordList = nonBridgePayloadCache.SysAnalysisModulePayloadRecordList;
            var sysAnalysisModuleComponentPayloadRecordList = nonBridgePayloadCache.SysAnalModuleComponentPayloadRecordList;
            var sysAnalModuleFeaturePayloadRecordList = nonBridgePayloadCache.SysAnalModuleFeaturePayloadRecordList;
            var sysAnalModSpecEditionPayloadRecordList = nonBridgePayloadCache.SysAnalModSpecEditionPayloadRecordList;
            var sysAnalModuleMbrTypePayloadRecordList = nonBridgePayloadCache.SysAnalModuleMbrTypePayloadRecordList;
            var sysSpecificationPayloadRecordList = nonBridgePayloadCache.SysSpecificationPayloadRecordList;
            var sysSpecificationEditionPayloadRecordList = nonBridgePayloadCache.SysSpecificationEditionPayloadRecordList;
            var libVehiclePayloadRecordList = nonBridgePayloadCache.LibVehiclePayloadRecordList;
            var libVehicleAxlePayloadRecordList = nonBridgePayloadCache.LibVehicleAxlePayloadRecordList;
            var libVehicleAxleWheelPayloadRecordList = nonBridgePayloadCache.LibVehicleAxleWheelPayloadRecordList;
            foreach (var abwParameterPayload in m_AbwParameterPayloadList)
            {
                // Each payload is passed to Copy on the record reached through Add().Current, so
                // the cache receives one record per list entry, duplicates included.
                parameterPayloadRecordList.Add().Current.Copy(abwParameterPayload);
            }
            foreach (var abwSysAnalysisModulePayload in m_AbwSysAnalysisModulePayloadList)
            {
                sysAnalysisModulePayloadRecordList.Add().Current.Copy(abwSysAnalysisModulePayload);
            }
            foreach (var abwSysAnalModuleComponentPayload in m_AbwSysAnalModuleComponentPayloadList)
            {
                sysAnalysisModuleComponentPayloadRecordList.Add().Current.Copy(abwSysAnalModuleComponentPayload);
            }
            foreach (var abwSysAnalModuleFeaturePayload in m_AbwSysAnalModuleFeaturePayloadList)
            {
                sysAnalModuleFeaturePayloadRecordList.Add().Current.Copy(abwSysAnalModuleFeaturePayload);
            }
            foreach (var abwSysAnalModSpecEditionPayload in m_AbwSysAnalModSpecEditionPayloadList)
            {
                sysAnalModSpecEditionPayloadRecordList.Add().Current.Copy(abwSysAnalModSpecEditionPayload);
            }
            foreach (var abwSysAnalModuleMbrTypePayload in m_AbwSysAnalModuleMbrTypePayloadList)
            {
                sysAnalModuleMbrTypePayloadRecordList.Add().Current.Copy(abwSysAnalModuleMbrTypePayload);
            }
            foreach (var abwSysSpecificationPayload in m_AbwSysSpecificationPayloadList)
            {
                sysSpecificationPayloadRecordList.Add().Current.Copy(abwSysSpecificationPayload);
            }
            foreach (var abwSysSpecificationEditionPayload in m_AbwSysSpecificationEditionPayloadList)
            {
                sysSpecificationEditionPayloadRecordList.Add().Current.Copy(abwSysSpecificationEditionPayload);
            }
            foreach (var abwLibVehiclePayload in m_AbwLibVehiclePayloadList)
            {
                libVehiclePayloadRecordList.Add().Current.Copy(abwLibVehiclePayload);
            }
            foreach (var abwLibVehicleAxlePayload in m_AbwLibVehicleAxlePayloadList)
            {
                libVehicleAxlePayloadRecordList.Add().Current.Copy(abwLibVehicleAxlePayload);
            }
            foreach (var abwLibVehicleAxleWheelPayload in m_AbwLibVehicleAxleWheelPayloadList)
            {
                // Wheels are written last, after vehicles and axles, in the same fixed order the
                // lists were declared in.
                libVehicleAxleWheelPayloadRecordList.Add().Current.Copy(abwLibVehicleAxleWheelPayload);
            }
        }
        #endregion
    }
}
