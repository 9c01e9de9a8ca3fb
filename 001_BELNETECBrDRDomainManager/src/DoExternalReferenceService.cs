/*
 * Caches domain data objects fetched through BRIDGEWare managers, so that repeated lookups by the
 * same id return the stored object instead of calling the manager again. Each Get method first
 * checks its dictionary. On a miss it asks the matching manager in one of three ways: for one
 * record by key, for the whole table and then scans it by id, or for a parent object whose child
 * lists it walks down to the wanted child. The result, null included, is stored under the key and
 * returned. Library, general and bridge maps belong to each instance, while the event, sys, rebar
 * and preference maps are static and shared. Three clear methods empty different subsets of these
 * caches, so later calls retrieve fresh data.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;


namespace BELNETEC.BrDR.Domain.Manager
{
    /// <summary>
    /// Works as a read-through cache in front of the managers. Dictionaries hold references, so
    /// every caller asking for the same key gets the same object until the map holding it is
    /// cleared. A change a caller makes to a returned object is therefore seen by every later
    /// caller of that key.
    /// </summary>
    public class DoExternalReferenceService : IDoExternalReferenceService
    {
        #region Classes

        #region Library Data Object Data Control Members

        /// <summary>
        /// Keyed by (library LRFD factor id, limit state id) and filled by
        /// GetLibLrfdFactorLimitState. Tuple keys compare by value, so a Tuple.Create(4, 2) built
        /// on a later call finds the entry stored under an earlier Tuple.Create(4, 2).
        /// </summary>
        private Dictionary<Tuple<int, int>, DoLibLrfdFactorLimitState> m_DoLibLrfdFactorLimitStateMap = new Dictionary<Tuple<int, int>, DoLibLrfdFactorLimitState>();

        /// <summary>
        /// Each int-keyed library map here holds whatever the manager's Retrieve returned for that
        /// id, null included. An id that was not found is therefore not queried again until
        /// ClearDictionaryMap empties the map.
        /// </summary>
        private Dictionary<int, DoLibLrfdRangeOfApplicability> m_DoLibLrfdRangeOfApplicabilityMap = new Dictionary<int, DoLibLrfdRangeOfApplicability>();
        private Dictionary<int, DoLibSpecification> m_DoLibSpecificationMap = new Dictionary<int, DoLibSpecification>();
        private Dictionary<Tuple<int, int>, DoLibSpecificationArticle> m_DoLibSpecificationArticleMap = new Dictionary<Tuple<int, int>, DoLibSpecificationArticle>();
        private Dictionary<int, DoLibStandardLoadGroup> m_DoLibStandardLoadGroupMap = new Dictionary<int, DoLibStandardLoadGroup>();
        private Dictionary<int, DoLibSubStructLrfdDesignSetting> m_DoLibSubStructLrfdDesignSettingMap = new Dictionary<int, DoLibSubStructLrfdDesignSetting>();

        private Dictionary<int, DoLibTimberCommercialGrade> m_DoLibTimberCommercialGradeMap = new Dictionary<int, DoLibTimberCommercialGrade>();
        private Dictionary<int, DoLibTimberGradingRuleAgency> m_DoLibTimberGradingRuleAgencyMap = new Dictionary<int, DoLibTimberGradingRuleAgency>();
        private Dictionary<int, DoLibTimberSizeClassification> m_DoLibTimberSizeClassificationMap = new Dictionary<int, DoLibTimberSizeClassification>();
        private Dictionary<int, DoLibTimberSpecies> m_DoLibTimberSpeciesMap = new Dictionary<int, DoLibTimberSpecies>();
        private Dictionary<int, DoLibWeldedWireReinforcement> m_DoLibWeldedWireReinforcementMap = new Dictionary<int, DoLibWeldedWireReinforcement>();

        #endregion Library Data Object Data Control Members

        #region General Data Object Data Control Members

        /// <summary>
        /// Per-instance caches for groups, users and parameters, keyed by the id passed to the
        /// matching Get method and emptied by ClearDictionaryMap.
        /// </summary>
        private Dictionary<int, DoGroupBridge> m_DoGroupMap = new Dictionary<int, DoGroupBridge>();
        private Dictionary<int, DoUser> m_DoUserMap = new Dictionary<int, DoUser>();
        private Dictionary<int, DoParameter> m_DoParameterMap = new Dictionary<int, DoParameter>();
        #endregion General Data Object Data Control Members


        #region Bridge Data Object Data Control Members

        /// <summary>
        /// Only GetBridge fills this map. The child lookups further down call
        /// DoBridgeManager.Retrieve themselves and neither read nor add bridge entries here.
        /// </summary>
        private Dictionary<int, DoBridge> m_DoBridgeMap = new Dictionary<int, DoBridge>();
        /// <summary>
        /// The key follows the containment path (bridge id, struct def id, deck panel id). The same
        /// deck panel id under a different bridge or struct def is a separate entry.
        /// </summary>
        private Dictionary<Tuple<int, int, int>, DoDeckPanel> m_DoDeckPanelMap = new Dictionary<Tuple<int, int, int>, DoDeckPanel>();

        /// <summary>
        /// (bridge id, LRFD factor id) for factors, and (bridge id, factor id, limit state id) for
        /// the limit states nested in them.
        /// </summary>
        private Dictionary<Tuple<int, int>, DoLrfdFactor> m_DoLrfdFactorMap = new Dictionary<Tuple<int, int>, DoLrfdFactor>();
        private Dictionary<Tuple<int, int, int>, DoLrfdLimitState> m_DoLrfdLimitStateMap = new Dictionary<Tuple<int, int, int>, DoLrfdLimitState>();

        private Dictionary<int, DoMemberResultsDeadLoadCase> m_DoMemberResultsDeadLoadCaseMap = new Dictionary<int, DoMemberResultsDeadLoadCase>();
        private Dictionary<Tuple<int, int>, DoStructDef> m_DoStructDefMap = new Dictionary<Tuple<int, int>, DoStructDef>();
        private Dictionary<Tuple<int, int>, DoSuperStructDef> m_DoSuperStructDefMap = new Dictionary<Tuple<int, int>, DoSuperStructDef>();
        /// <summary>
        /// Keys grow by one id for each level of nesting: (bridge, struct def, member, alternative)
        /// here, and the same four plus the analysis point id on the next line.
        /// </summary>
        private Dictionary<Tuple<int, int, int, int>, DoSuperStructSpanningMemberAlt> m_DoSuperStructSpanningMemberAltMap = new Dictionary<Tuple<int, int, int, int>, DoSuperStructSpanningMemberAlt>();
        private Dictionary<Tuple<int, int, int, int, int>, DoMemberAltAnalysisPoint> m_DoMemberAltAnalysisPointMap = new Dictionary<Tuple<int, int, int, int, int>, DoMemberAltAnalysisPoint>();

        #endregion Bridge Data Object Data Control Members


        #region Static Object Maps

        /// <summary>
        /// Static maps live as long as the type and are shared by every instance of the service, so
        /// an entry added through one instance is returned by all. ClearStaticDictionaryMap empties
        /// most of them. The rebar and general preference maps are emptied by ClearDictionaryMap
        /// instead, and no method here resets the pedestrian vehicle.
        /// </summary>
        private static Dictionary<int, DoAccessPrivilege> m_DoAccessPrivilegeMap = new Dictionary<int, DoAccessPrivilege>();
        private static Dictionary<int, DoAnalysisEvent> m_DoAnalysisEventMap = new Dictionary<int, DoAnalysisEvent>();
        private static Dictionary<int, DoAnalysisEventLrfdFactor> m_DoAnalysisEventLrfdFactorMap = new Dictionary<int, DoAnalysisEventLrfdFactor>();
        private static Dictionary<Tuple<int, int>, DoAnalysisEventLrfdLimitState> m_DoAnalysisEventLrfdLimitStateMap = new Dictionary<Tuple<int, int>, DoAnalysisEventLrfdLimitState>();
        private static Dictionary<int, DoAnalysisEventTemplate> m_DoAnalysisEventTemplateMap = new Dictionary<int, DoAnalysisEventTemplate>();
        private static Dictionary<int, DoCheckInCheckOutEvent> m_DoCheckInCheckOutEventMap = new Dictionary<int, DoCheckInCheckOutEvent>();
        private static Dictionary<int, DoCreationEvent> m_DoCreationEventMap = new Dictionary<int, DoCreationEvent>();
        private static Dictionary<int, DoEvent> m_DoEventMap = new Dictionary<int, DoEvent>();
        private static Dictionary<int, DoModificationEvent> m_DoModificationEventMap = new Dictionary<int, DoModificationEvent>();
        private static Dictionary<int, DoImportEvent> m_DoImportEventMap = new Dictionary<int, DoImportEvent>();
        /// <summary>
        /// Static even though the other library maps are per-instance. It is therefore shared
        /// across instances, yet ClearDictionaryMap, an instance method, is the one that clears it.
        /// </summary>
        private static Dictionary<int, DoLibRebar> m_DoLibRebarMap = new Dictionary<int, DoLibRebar>();
        private static Dictionary<int, DoGeneralPreference> m_DoGeneralPreferenceMap = new Dictionary<int, DoGeneralPreference>();
        private static Dictionary<int, DoGeneralPreferenceCategory> m_DoGeneralPreferenceCategoryMap = new Dictionary<int, DoGeneralPreferenceCategory>();
        /// <summary>
        /// String-keyed maps use the default case-sensitive ordinal comparer, so two GUID strings
        /// that differ only in letter case are cached as two entries. A null key makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        private static Dictionary<string, DoSysAnalysisModule> m_DoSysAnalysisModuleMap = new Dictionary<string, DoSysAnalysisModule>();
        private static Dictionary<string, DoSysAnalysisModuleComponent> m_DoSysAnalysisModuleComponentMap = new Dictionary<string, DoSysAnalysisModuleComponent>();
        /// <summary>
        /// Keyed by (component GUID, component error id), so the same error id under two components
        /// is stored twice.
        /// </summary>
        private static Dictionary<Tuple<string, int>, DoSysComponentError> m_DoSysComponentErrorMap = new Dictionary<Tuple<string, int>, DoSysComponentError>();
        private static Dictionary<int, DoSysBridgeExplorerColumn> m_DoSysBridgeExplorerColumnMap = new Dictionary<int, DoSysBridgeExplorerColumn>();
        private static Dictionary<int, DoSysDesignWaterLevel> m_DoSysDesignWaterLevelMap = new Dictionary<int, DoSysDesignWaterLevel>();
        private static Dictionary<int, DoSysLrfdLimitState> m_DoSysLrfdLimitStateMap = new Dictionary<int, DoSysLrfdLimitState>();
        private static Dictionary<int, DoSysLrfdLoading> m_DoSysLrfdLoadingMap = new Dictionary<int, DoSysLrfdLoading>();
        private static Dictionary<int, DoSysLrfdRangeOfApplicabilityLabel> m_DoSysLrfdRangeOfApplicabilityLabelMap = new Dictionary<int, DoSysLrfdRangeOfApplicabilityLabel>();
        private static Dictionary<int, DoSysLrfdRangeOfApplicabilityRow> m_DoSysLrfdRangeOfApplicabilityRowMap = new Dictionary<int, DoSysLrfdRangeOfApplicabilityRow>();
        private static Dictionary<int, DoSysLrfrLoadGroup> m_DoSysLrfrLoadGroupMap = new Dictionary<int, DoSysLrfrLoadGroup>();
        private static Dictionary<int, DoSysLrfrLoading> m_DoSysLrfrLoadingMap = new Dictionary<int, DoSysLrfrLoading>();
        private static Dictionary<int, DoSysReport> m_DoSysReportMap = new Dictionary<int, DoSysReport>();
        private static Dictionary<string, DoSysSpecification> m_DoSysSpecificationMap = new Dictionary<string, DoSysSpecification>();
        private static Dictionary<string, DoSysSpecificationEdition> m_DoSysSpecificationEditionMap = new Dictionary<string, DoSysSpecificationEdition>();
        private static Dictionary<int, DoSysSuperStructStage> m_DoSysSuperStructStageMap = new Dictionary<int, DoSysSuperStructStage>();
        private static Dictionary<int, DoSysTypeCategory> m_DoSysTypeCategoryMap = new Dictionary<int, DoSysTypeCategory>();
        private static Dictionary<int, DoSysUnitCategory> m_DoSysUnitCategoryMap = new Dictionary<int, DoSysUnitCategory>();
        private static Dictionary<int, DoSysUnit> m_DoSysUnitMap = new Dictionary<int, DoSysUnit>();
        /// <summary>
        /// Single cached pedestrian vehicle. Null means "not loaded yet", so if the manager itself
        /// returns null, every call goes back to the manager.
        /// </summary>
        private static DoLibVehicle m_DoLibVehiclePedestrian = null;
        /// <summary>
        /// Whole-table lists handed out by the RetrieveAll methods at the end of the class. An
        /// empty list is taken to mean "not loaded yet".
        /// </summary>
        private static List<DoSysLrfdRangeOfApplicabilityRow> m_SysLrfdRangeOfApplicabilityRowList = new List<DoSysLrfdRangeOfApplicabilityRow>();
        private static List<DoSysLrfdRangeOfApplicabilityLabel> m_SysLrfdRangeOfApplicabilityLabelList = new List<DoSysLrfdRangeOfApplicabilityLabel>();
        #endregion

        #endregion Classes
        #region Properties

        #endregion Properties
        #region Methods

        #region Interface Members

        #region General Data Objects

        /// <summary>
        /// Pulls the whole access privilege table on a miss and scans it for the first entry with a
        /// matching id. Only the requested id is cached, so each distinct id costs its own
        /// RetrieveAll call. An id absent from the table caches null, and later calls return that
        /// null without a query until ClearStaticDictionaryMap runs.
        /// </summary>
        public DoAccessPrivilege GetAccessPrivilege(int iAccessPrivilegeId)
        {
            if (m_DoAccessPrivilegeMap.ContainsKey(iAccessPrivilegeId)) return m_DoAccessPrivilegeMap[iAccessPrivilegeId];

            IReadOnlyList<DoAccessPrivilege> lstAccessPrivilege = BRIDGEWare.GetManager<DoAccessPrivilegeManager>().RetrieveAll();
            DoAccessPrivilege doAccessPrivilege = null;
            foreach (DoAccessPrivilege temp in lstAccessPrivilege) {
                if (temp.AccessPrivilegeId == iAccessPrivilegeId) {
                    doAccessPrivilege = temp;
                    break;
                }
            }

            // Null is stored as well as a found object. This is what keeps a missing id from being
            // looked up again.
            m_DoAccessPrivilegeMap.Add(iAccessPrivilegeId, doAccessPrivilege);
            return doAccessPrivilege;
        }

        /// <summary>
        /// Every event kind is read through DoEventManager, and its result is cast to the wanted
        /// subtype. If the id belongs to another kind of event, the cast throws
        /// InvalidCastException and nothing is cached, because Add comes after the cast. A null
        /// result casts to null and is cached. Each event kind keeps its own map, so GetEvent(7)
        /// followed by GetAnalysisEvent(7) calls Retrieve twice.
        /// </summary>
        public DoAnalysisEvent GetAnalysisEvent(int iEventId)
        {
            if (m_DoAnalysisEventMap.ContainsKey(iEventId)) return m_DoAnalysisEventMap[iEventId];

            DoAnalysisEvent doAnalysisEvent = (DoAnalysisEvent)BRIDGEWare.GetManager<DoEventManager>().Retrieve(iEventId);
            m_DoAnalysisEventMap.Add(iEventId, doAnalysisEvent);
            return doAnalysisEvent;
        }

        /// <summary>
        /// Retrieves one factor directly by id and caches it in the shared static map, null
        /// included.
        /// </summary>
        public DoAnalysisEventLrfdFactor GetAnalysisEventLrfdFactor(int iEventLrfdFactorId)
        {
            if (m_DoAnalysisEventLrfdFactorMap.ContainsKey(iEventLrfdFactorId)) return m_DoAnalysisEventLrfdFactorMap[iEventLrfdFactorId];

            DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = BRIDGEWare.GetManager<DoAnalysisEventLrfdFactorManager>().Retrieve(iEventLrfdFactorId);
            m_DoAnalysisEventLrfdFactorMap.Add(iEventLrfdFactorId, doAnalysisEventLrfdFactor);
            return doAnalysisEventLrfdFactor;
        }

        /// <summary>
        /// Loads the parent factor through its manager rather than through
        /// GetAnalysisEventLrfdFactor, so this path neither reads nor fills
        /// m_DoAnalysisEventLrfdFactorMap. Example: (3, 8) scans factor 3's
        /// AnalysisEventLrfdLimitStateList for EventLsId 8 and caches the first match, or null,
        /// under (3, 8). If Retrieve returns null for the factor id, the foreach throws
        /// NullReferenceException and nothing is cached.
        /// </summary>
        public DoAnalysisEventLrfdLimitState GetAnalysisEventLrfdLimitState(int iEventLrfdFactorId, int iEventLsId)
        {
            Tuple<int, int> key = Tuple.Create(iEventLrfdFactorId, iEventLsId);
            if (m_DoAnalysisEventLrfdLimitStateMap.ContainsKey(key)) return m_DoAnalysisEventLrfdLimitStateMap[key];

            DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor = BRIDGEWare.GetManager<DoAnalysisEventLrfdFactorManager>().Retrieve(iEventLrfdFactorId);
            DoAnalysisEventLrfdLimitState doAnalysisEventLrfdLimitState = null;
            foreach (DoAnalysisEventLrfdLimitState temp in doAnalysisEventLrfdFactor.AnalysisEventLrfdLimitStateList) {
                if (temp.EventLsId == iEventLsId) {
                    doAnalysisEventLrfdLimitState = temp;
                    break;
                }
            }

            m_DoAnalysisEventLrfdLimitStateMap.Add(key, doAnalysisEventLrfdLimitState);
            return doAnalysisEventLrfdLimitState;
        }

        /// <summary>
        /// Same read-through pattern: one Retrieve per new template id, with the result, null
        /// included, kept in the shared static map.
        /// </summary>
        public DoAnalysisEventTemplate GetAnalysisEventTemplate(int iDefaultRatingTemplateId)
        {
            if (m_DoAnalysisEventTemplateMap.ContainsKey(iDefaultRatingTemplateId)) return m_DoAnalysisEventTemplateMap[iDefaultRatingTemplateId];

            DoAnalysisEventTemplate doAnalysisEventTemplate = BRIDGEWare.GetManager<DoAnalysisEventTemplateManager>().Retrieve(iDefaultRatingTemplateId);
            m_DoAnalysisEventTemplateMap.Add(iDefaultRatingTemplateId, doAnalysisEventTemplate);
            return doAnalysisEventTemplate;
        }

        /// <summary>
        /// The cast to DoCheckInCheckOutEvent throws if the id names another kind of event. In that
        /// case the map is left unchanged.
        /// </summary>
        public DoCheckInCheckOutEvent GetCheckInCheckOutEvent(int iCheckInOutEventId)
        {
            if (m_DoCheckInCheckOutEventMap.ContainsKey(iCheckInOutEventId)) return m_DoCheckInCheckOutEventMap[iCheckInOutEventId];

            DoCheckInCheckOutEvent doCheckInCheckOutEvent = (DoCheckInCheckOutEvent)BRIDGEWare.GetManager<DoEventManager>().Retrieve(iCheckInOutEventId);
            m_DoCheckInCheckOutEventMap.Add(iCheckInOutEventId, doCheckInCheckOutEvent);
            return doCheckInCheckOutEvent;
        }

        /// <summary>
        /// The cast to DoCreationEvent throws InvalidCastException for an event of another kind.
        /// Only a successful cast or a null result is cached.
        /// </summary>
        public DoCreationEvent GetCreationEvent(int iCreationEventId)
        {
            if (m_DoCreationEventMap.ContainsKey(iCreationEventId)) return m_DoCreationEventMap[iCreationEventId];

            DoCreationEvent doCreationEvent = (DoCreationEvent)BRIDGEWare.GetManager<DoEventManager>().Retrieve(iCreationEventId);
            m_DoCreationEventMap.Add(iCreationEventId, doCreationEvent);
            return doCreationEvent;
        }

        /// <summary>
        /// No cast is made, so any event id is accepted and returned as the base DoEvent. This map
        /// is separate from the subtype maps above.
        /// </summary>
        public DoEvent GetEvent(int iEventId)
        {
            if (m_DoEventMap.ContainsKey(iEventId)) return m_DoEventMap[iEventId];

            DoEvent doEvent = BRIDGEWare.GetManager<DoEventManager>().Retrieve(iEventId);
            m_DoEventMap.Add(iEventId, doEvent);
            return doEvent;
        }

        /// <summary>
        /// Caches by the event id passed in. The cast to DoModificationEvent fails for any other
        /// event kind.
        /// </summary>
        public DoModificationEvent GetModificationEvent(int iLastModifiedEventId)
        {
            if (m_DoModificationEventMap.ContainsKey(iLastModifiedEventId)) return m_DoModificationEventMap[iLastModifiedEventId];

            DoModificationEvent doModificationEvent = (DoModificationEvent)BRIDGEWare.GetManager<DoEventManager>().Retrieve(iLastModifiedEventId);
            m_DoModificationEventMap.Add(iLastModifiedEventId, doModificationEvent);
            return doModificationEvent;
        }

        /// <summary>
        /// The cast to DoImportEvent throws for non-import events. Results are shared across
        /// instances through the static map.
        /// </summary>
        public DoImportEvent GetImportEvent(int iEventId)
        {
            if (m_DoImportEventMap.ContainsKey(iEventId)) return m_DoImportEventMap[iEventId];

            DoImportEvent doImportEvent = (DoImportEvent)BRIDGEWare.GetManager<DoEventManager>().Retrieve(iEventId);
            m_DoImportEventMap.Add(iEventId, doImportEvent);
            return doImportEvent;
        }

        #endregion General Data Objects

        #region Library Data Objects

        /// <summary>
        /// Not cached: every call goes to DoLibLfdFactorManager.Retrieve, so any reuse of objects
        /// is up to that manager.
        /// </summary>
        public DoLibLfdFactor GetLibLfdFactor(int iDefaultLibLfdFactorId)
        {
            return BRIDGEWare.GetManager<DoLibLfdFactorManager>().Retrieve(iDefaultLibLfdFactorId);
        }

        /// <summary>
        /// Not cached here: each call retrieves the LRFR factor again from its manager.
        /// </summary>
        public DoLibLrfrFactor GetLibLrfrFactor(int iDefaultLibLrfrFactorId)
        {
            return BRIDGEWare.GetManager<DoLibLrfrFactorManager>().Retrieve(iDefaultLibLrfrFactorId);
        }

        /// <summary>
        /// The factor itself is fetched afresh on every call. Only the limit states found by
        /// GetLibLrfdFactorLimitState are cached.
        /// </summary>
        public DoLibLrfdFactor GetLibLrfdFactor(int iLrfdFactorId)
        {
            return BRIDGEWare.GetManager<DoLibLrfdFactorManager>().Retrieve(iLrfdFactorId);
        }

        /// <summary>
        /// Loads the factor, then scans its LibLrfdFactorLimitStateList for the first entry whose
        /// LsId matches. Example: (4, 2) retrieves factor 4 and caches its limit state 2, or null
        /// if the factor has none, under (4, 2). If Retrieve gives null for the factor, the foreach
        /// throws NullReferenceException before anything is stored.
        /// </summary>
        public DoLibLrfdFactorLimitState GetLibLrfdFactorLimitState(int iLibLrfdFactorId, int iLibLsId)
        {
            Tuple<int, int> key = Tuple.Create(iLibLrfdFactorId, iLibLsId);
            if (m_DoLibLrfdFactorLimitStateMap.ContainsKey(key)) return m_DoLibLrfdFactorLimitStateMap[key];

            DoLibLrfdFactor doLibLrfdFactor = BRIDGEWare.GetManager<DoLibLrfdFactorManager>().Retrieve(iLibLrfdFactorId);
            DoLibLrfdFactorLimitState doLibLrfdFactorLimitState = null;
            foreach (DoLibLrfdFactorLimitState temp in doLibLrfdFactor.LibLrfdFactorLimitStateList) {
                if (temp.LsId == iLibLsId) {
                    doLibLrfdFactorLimitState = temp;
                    break;
                }
            }

            m_DoLibLrfdFactorLimitStateMap.Add(key, doLibLrfdFactorLimitState);
            return doLibLrfdFactorLimitState;
        }

        /// <summary>
        /// One Retrieve per new id; the result is kept per instance until ClearDictionaryMap.
        /// </summary>
        public DoLibLrfdRangeOfApplicability GetLibLrfdRangeOfApplicability(int iDefaultLibLrfdRangeAppId)
        {
            if (m_DoLibLrfdRangeOfApplicabilityMap.ContainsKey(iDefaultLibLrfdRangeAppId)) return m_DoLibLrfdRangeOfApplicabilityMap[iDefaultLibLrfdRangeAppId];

            DoLibLrfdRangeOfApplicability doLibLrfdRangeOfApplicability = BRIDGEWare.GetManager<DoLibLrfdRangeOfApplicabilityManager>().Retrieve(iDefaultLibLrfdRangeAppId);
            m_DoLibLrfdRangeOfApplicabilityMap.Add(iDefaultLibLrfdRangeAppId, doLibLrfdRangeOfApplicability);
            return doLibLrfdRangeOfApplicability;
        }

        /// <summary>
        /// Reads the whole rebar table on each miss and takes the first entry with the matching
        /// RebarId. The result goes into a static map, so every instance shares it, yet
        /// ClearDictionaryMap is what clears it.
        /// </summary>
        public DoLibRebar GetLibRebar(int iRebarId)
        {
            if (m_DoLibRebarMap.ContainsKey(iRebarId)) return m_DoLibRebarMap[iRebarId];

            IReadOnlyList<DoLibRebar> lstEntries = BRIDGEWare.GetManager<DoLibRebarManager>().RetrieveAll();
            DoLibRebar doLibRebar = null;
            foreach (DoLibRebar temp in lstEntries) {
                if (temp.RebarId == iRebarId) {
                    doLibRebar = temp;
                    break;
                }
            }

            m_DoLibRebarMap.Add(iRebarId, doLibRebar);
            return doLibRebar;
        }

        /// <summary>
        /// Caches the specification by id per instance. GetLibSpecificationArticle below does not
        /// go through this map.
        /// </summary>
        public DoLibSpecification GetLibSpecification(int iSpecId)
        {
            if (m_DoLibSpecificationMap.ContainsKey(iSpecId)) return m_DoLibSpecificationMap[iSpecId];

            DoLibSpecification doLibSpecification = BRIDGEWare.GetManager<DoLibSpecificationManager>().Retrieve(iSpecId);
            m_DoLibSpecificationMap.Add(iSpecId, doLibSpecification);
            return doLibSpecification;
        }

        /// <summary>
        /// Retrieves the specification from its manager directly, so m_DoLibSpecificationMap is
        /// neither read nor filled. Example: (2, 15) scans specification 2's
        /// LibSpecificationArticleList for SpecArticleId 15 and stores the first match, or null,
        /// under (2, 15); article 15 under specification 3 is a separate entry. A null
        /// specification makes the foreach throw.
        /// </summary>
        public DoLibSpecificationArticle GetLibSpecificationArticle(int iSpecId, int iSpecArticleId)
        {
            Tuple<int, int> key = Tuple.Create(iSpecId, iSpecArticleId);
            if (m_DoLibSpecificationArticleMap.ContainsKey(key)) return m_DoLibSpecificationArticleMap[key];

            DoLibSpecification doLibSpecification = BRIDGEWare.GetManager<DoLibSpecificationManager>().Retrieve(iSpecId);
            DoLibSpecificationArticle doLibSpecificationArticle = null;
            foreach (DoLibSpecificationArticle temp in doLibSpecification.LibSpecificationArticleList) {
                if (temp.SpecArticleId == iSpecArticleId) {
                    doLibSpecificationArticle = temp;
                    break;
                }
            }

            m_DoLibSpecificationArticleMap.Add(key, doLibSpecificationArticle);
            return doLibSpecificationArticle;
        }

        /// <summary>
        /// Single-key library getters from here on share one pattern: return the cached value if
        /// present, otherwise Retrieve by id, then store and return it even when null.
        /// </summary>
        public DoLibStandardLoadGroup GetLibStandardLoadGroup(int iLoadGroupId)
        {
            if (m_DoLibStandardLoadGroupMap.ContainsKey(iLoadGroupId)) return m_DoLibStandardLoadGroupMap[iLoadGroupId];

            DoLibStandardLoadGroup doLibStandardLoadGroup = BRIDGEWare.GetManager<DoLibStandardLoadGroupManager>().Retrieve(iLoadGroupId);
            m_DoLibStandardLoadGroupMap.Add(iLoadGroupId, doLibStandardLoadGroup);
            return doLibStandardLoadGroup;
        }

        /// <summary>
        /// Caches the substructure design setting under the id passed in, per instance.
        /// </summary>
        public DoLibSubStructLrfdDesignSetting GetLibSubStructLrfdDesignSetting(int iPrelimSubLrfdDsId)
        {
            if (m_DoLibSubStructLrfdDesignSettingMap.ContainsKey(iPrelimSubLrfdDsId)) return m_DoLibSubStructLrfdDesignSettingMap[iPrelimSubLrfdDsId];

            DoLibSubStructLrfdDesignSetting doLibSubStructLrfdDesignSetting = BRIDGEWare.GetManager<DoLibSubStructLrfdDesignSettingManager>().Retrieve(iPrelimSubLrfdDsId);
            m_DoLibSubStructLrfdDesignSettingMap.Add(iPrelimSubLrfdDsId, doLibSubStructLrfdDesignSetting);
            return doLibSubStructLrfdDesignSetting;
        }

        /// <summary>
        /// Timber lookups are each cached in their own per-instance map and emptied together by
        /// ClearDictionaryMap.
        /// </summary>
        public DoLibTimberCommercialGrade GetLibTimberCommercialGrade(int iTimberCommercialGradeId)
        {
            if (m_DoLibTimberCommercialGradeMap.ContainsKey(iTimberCommercialGradeId)) return m_DoLibTimberCommercialGradeMap[iTimberCommercialGradeId];

            DoLibTimberCommercialGrade doLibTimberCommercialGrade = BRIDGEWare.GetManager<DoLibTimberCommercialGradeManager>().Retrieve(iTimberCommercialGradeId);
            m_DoLibTimberCommercialGradeMap.Add(iTimberCommercialGradeId, doLibTimberCommercialGrade);
            return doLibTimberCommercialGrade;
        }

        public DoLibTimberGradingRuleAgency GetLibTimberGradingRuleAgency(int iTimberGradingRuleAgencyId)
        {
            if (m_DoLibTimberGradingRuleAgencyMap.ContainsKey(iTimberGradingRuleAgencyId)) return m_DoLibTimberGradingRuleAgencyMap[iTimberGradingRuleAgencyId];

            DoLibTimberGradingRuleAgency doLibTimberGradingRuleAgency = BRIDGEWare.GetManager<DoLibTimberGradingRuleAgencyManager>().Retrieve(iTimberGradingRuleAgencyId);
            m_DoLibTimberGradingRuleAgencyMap.Add(iTimberGradingRuleAgencyId, doLibTimberGradingRuleAgency);
            return doLibTimberGradingRuleAgency;
        }

        public DoLibTimberSizeClassification GetLibTimberSizeClassification(int iTimberSizeClassificationId)
        {
            if (m_DoLibTimberSizeClassificationMap.ContainsKey(iTimberSizeClassificationId)) return m_DoLibTimberSizeClassificationMap[iTimberSizeClassificationId];

            DoLibTimberSizeClassification doLibTimberSizeClassification = BRIDGEWare.GetManager<DoLibTimberSizeClassificationManager>().Retrieve(iTimberSizeClassificationId);
            m_DoLibTimberSizeClassificationMap.Add(iTimberSizeClassificationId, doLibTimberSizeClassification);
            return doLibTimberSizeClassification;
        }

        public DoLibTimberSpecies GetLibTimberSpecies(int iTimberSpeciesId)
        {
            if (m_DoLibTimberSpeciesMap.ContainsKey(iTimberSpeciesId)) return m_DoLibTimberSpeciesMap[iTimberSpeciesId];

            DoLibTimberSpecies doLibTimberSpecies = BRIDGEWare.GetManager<DoLibTimberSpeciesManager>().Retrieve(iTimberSpeciesId);
            m_DoLibTimberSpeciesMap.Add(iTimberSpeciesId, doLibTimberSpecies);
            return doLibTimberSpecies;
        }

        /// <summary>
        /// Not cached: each call asks DoLibVehicleManager again. GetLibVehiclePedestrian below is
        /// the only vehicle lookup kept in a field.
        /// </summary>
        public DoLibVehicle GetLibVehicle(int iVehicleId)
        {
            return BRIDGEWare.GetManager<DoLibVehicleManager>().Retrieve(iVehicleId);
        }

        /// <summary>
        /// Loads the pedestrian vehicle lazily the first time it is asked for and keeps it in a
        /// static field. Neither clear method resets the field, so once it holds a vehicle, every
        /// later call from any instance returns that object. If the manager returns null, the check
        /// stays true and the manager is asked again on the next call.
        /// </summary>
        public DoLibVehicle GetLibVehiclePedestrian()
        {
            if (m_DoLibVehiclePedestrian == null) {
                m_DoLibVehiclePedestrian = BRIDGEWare.GetManager<DoLibVehicleManager>().RetrieveLibVehiclePedestrian();
            }

            return m_DoLibVehiclePedestrian;
        }

        /// <summary>
        /// Same read-through pattern, keyed by welded wire id.
        /// </summary>
        public DoLibWeldedWireReinforcement GetLibWeldedWireReinforcement(int iWeldedWireId)
        {
            if (m_DoLibWeldedWireReinforcementMap.ContainsKey(iWeldedWireId)) return m_DoLibWeldedWireReinforcementMap[iWeldedWireId];

            DoLibWeldedWireReinforcement doLibWeldedWireReinforcement = BRIDGEWare.GetManager<DoLibWeldedWireReinforcementManager>().Retrieve(iWeldedWireId);
            m_DoLibWeldedWireReinforcementMap.Add(iWeldedWireId, doLibWeldedWireReinforcement);
            return doLibWeldedWireReinforcement;
        }

        #endregion Library Data Objects

        #region General Data Objects

        /// <summary>
        /// Scans the whole preference table for the first matching GeneralPreferenceId. The map is
        /// static, so the result is shared across instances, but it is cleared by
        /// ClearDictionaryMap rather than ClearStaticDictionaryMap.
        /// </summary>
        public DoGeneralPreference GetGeneralPreference(int iGeneralPreferenceId)
        {
            if (m_DoGeneralPreferenceMap.ContainsKey(iGeneralPreferenceId)) return m_DoGeneralPreferenceMap[iGeneralPreferenceId];

            IReadOnlyList<DoGeneralPreference> lstGeneralPreference = BRIDGEWare.GetManager<DoGeneralPreferenceManager>().RetrieveAll();
            DoGeneralPreference doGeneralPreference = null;
            foreach (DoGeneralPreference temp in lstGeneralPreference) {
                if (temp.GeneralPreferenceId == iGeneralPreferenceId) {
                    doGeneralPreference = temp;
                    break;
                }
            }

            m_DoGeneralPreferenceMap.Add(iGeneralPreferenceId, doGeneralPreference);
            return doGeneralPreference;
        }

        /// <summary>
        /// Same whole-table scan, matched on PreferenceCatId. Stored in a static map that
        /// ClearDictionaryMap empties.
        /// </summary>
        public DoGeneralPreferenceCategory GetGeneralPreferenceCategory(int iPreferenceCatId)
        {
            if (m_DoGeneralPreferenceCategoryMap.ContainsKey(iPreferenceCatId)) return m_DoGeneralPreferenceCategoryMap[iPreferenceCatId];

            IReadOnlyList<DoGeneralPreferenceCategory> lstGeneralPreferenceCategory = BRIDGEWare.GetManager<DoGeneralPreferenceCategoryManager>().RetrieveAll();
            DoGeneralPreferenceCategory doGeneralPreferenceCategory = null;
            foreach (DoGeneralPreferenceCategory temp in lstGeneralPreferenceCategory) {
                if (temp.PreferenceCatId == iPreferenceCatId) {
                    doGeneralPreferenceCategory = temp;
                    break;
                }
            }

            m_DoGeneralPreferenceCategoryMap.Add(iPreferenceCatId, doGeneralPreferenceCategory);
            return doGeneralPreferenceCategory;
        }

        /// <summary>
        /// Not cached: each call retrieves the template from its manager.
        /// </summary>
        public DoGeneralPreferenceTemplate GetGeneralPreferenceTemplate(int iGenprefTemplateId)
        {
            return BRIDGEWare.GetManager<DoGeneralPreferenceTemplateManager>().Retrieve(iGenprefTemplateId);
        }

        /// <summary>
        /// Cached in m_DoGroupMap under the group id passed in, per instance.
        /// </summary>
        public DoGroupBridge GetGroupBridge(int iParentGroupId)
        {
            if (m_DoGroupMap.ContainsKey(iParentGroupId)) return m_DoGroupMap[iParentGroupId];

            DoGroupBridge doGroup = BRIDGEWare.GetManager<DoGroupBridgeManager>().Retrieve(iParentGroupId);
            m_DoGroupMap.Add(iParentGroupId, doGroup);
            return doGroup;
        }

        /// <summary>
        /// One Retrieve per new user id; null is cached for an id the manager does not return.
        /// </summary>
        public DoUser GetUser(int iUser)
        {
            if (m_DoUserMap.ContainsKey(iUser)) return m_DoUserMap[iUser];

            DoUser doUser = BRIDGEWare.GetManager<DoUserManager>().Retrieve(iUser);
            m_DoUserMap.Add(iUser, doUser);
            return doUser;
        }

        /// <summary>
        /// Per-instance parameter cache keyed by parameter id.
        /// </summary>
        public DoParameter GetParameter(int iParamId)
        {
            if (m_DoParameterMap.ContainsKey(iParamId)) return m_DoParameterMap[iParamId];

            DoParameter doParameter = BRIDGEWare.GetManager<DoParameterManager>().Retrieve(iParamId);
            m_DoParameterMap.Add(iParamId, doParameter);
            return doParameter;
        }
        #endregion General Data Objects

        #region Bridge Data Objects

        /// <summary>
        /// Caches the whole bridge by id. The nested lookups below retrieve the bridge themselves,
        /// so a bridge held here is not reused by them.
        /// </summary>
        public DoBridge GetBridge(int iBridgeId)
        {
            if (m_DoBridgeMap.ContainsKey(iBridgeId)) return m_DoBridgeMap[iBridgeId];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            m_DoBridgeMap.Add(iBridgeId, doBridge);
            return doBridge;
        }

        /// <summary>
        /// Walks bridge, then struct def, then deck panel, taking the first id match at each level.
        /// Only a missing deck panel leads to a cached null. A missing struct def or bridge throws
        /// during the walk, and nothing is stored.
        /// </summary>
        public DoDeckPanel GetDeckPanel(int iBridgeId, int iStructDefId, int iDeckPanelId)
        {
            Tuple<int, int, int> key = Tuple.Create(iBridgeId, iStructDefId, iDeckPanelId);
            if (m_DoDeckPanelMap.ContainsKey(key)) return m_DoDeckPanelMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoStructDef doStructDef = null;
            foreach (DoStructDef temp in doBridge.StructDefList) {
                if (temp.StructDefId == iStructDefId) {
                    doStructDef = temp;
                    break;
                }
            }
            // If the matched struct def is not a DoSuperStructDef, this cast throws
            // InvalidCastException. If no struct def matched, it yields null, and reading
            // DeckPanelList then throws NullReferenceException.
            DoSuperStructDef doSuperStructDef = (DoSuperStructDef)doStructDef;

            DoDeckPanel rtnDeckPanel = null;
            foreach (DoDeckPanel temp in doSuperStructDef.DeckPanelList) {
                if (temp.DeckPanelId == iDeckPanelId) {
                    rtnDeckPanel = temp;
                    break;
                }
            }

            m_DoDeckPanelMap.Add(key, rtnDeckPanel);
            return rtnDeckPanel;
        }

        /// <summary>
        /// Example: (10, 3) retrieves bridge 10, takes the first entry of its LrfdFactorList with
        /// LrfdFactorId 3, and caches it, or null, under (10, 3). The bridge is not added to
        /// m_DoBridgeMap.
        /// </summary>
        public DoLrfdFactor GetLrfdFactor(int iBridgeId, int iLrfdFactorId)
        {
            Tuple<int, int> key = Tuple.Create(iBridgeId, iLrfdFactorId);
            if (m_DoLrfdFactorMap.ContainsKey(key)) return m_DoLrfdFactorMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoLrfdFactor doLrfdFactor = null;
            foreach (DoLrfdFactor temp in doBridge.LrfdFactorList) {
                if (temp.LrfdFactorId == iLrfdFactorId) {
                    doLrfdFactor = temp;
                    break;
                }
            }

            m_DoLrfdFactorMap.Add(key, doLrfdFactor);
            return doLrfdFactor;
        }

        /// <summary>
        /// Two-level walk: bridge, then factor, then limit state by LsId. If the factor id is not
        /// on the bridge, doLrfdFactor stays null and the second foreach throws
        /// NullReferenceException before caching. A null is cached only when the factor exists but
        /// lacks the limit state.
        /// </summary>
        public DoLrfdLimitState GetLrfdLimitState(int iBridgeId, int iLrfdFactorId, int iLsId)
        {
            Tuple<int, int, int> key = Tuple.Create(iBridgeId, iLrfdFactorId, iLsId);
            if (m_DoLrfdLimitStateMap.ContainsKey(key)) return m_DoLrfdLimitStateMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoLrfdFactor doLrfdFactor = null;
            foreach (DoLrfdFactor temp in doBridge.LrfdFactorList) {
                if (temp.LrfdFactorId == iLrfdFactorId) {
                    doLrfdFactor = temp;
                    break;
                }
            }

            DoLrfdLimitState doLrfdLimitState = null;
            foreach (DoLrfdLimitState temp in doLrfdFactor.LrfdLimitStateList) {
                if (temp.LsId == iLsId) {
                    doLrfdLimitState = temp;
                    break;
                }
            }

            m_DoLrfdLimitStateMap.Add(key, doLrfdLimitState);
            return doLrfdLimitState;
        }

        /// <summary>
        /// One Retrieve per dead load case id, cached per instance.
        /// </summary>
        public DoMemberResultsDeadLoadCase GetMemberResultsDeadLoadCase(int iDeadLoadCaseId)
        {
            if (m_DoMemberResultsDeadLoadCaseMap.ContainsKey(iDeadLoadCaseId)) return m_DoMemberResultsDeadLoadCaseMap[iDeadLoadCaseId];

            DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase = BRIDGEWare.GetManager<DoMemberResultsDeadLoadCaseManager>().Retrieve(iDeadLoadCaseId);
            m_DoMemberResultsDeadLoadCaseMap.Add(iDeadLoadCaseId, doMemberResultsDeadLoadCase);
            return doMemberResultsDeadLoadCase;
        }

        /// <summary>
        /// No cast is applied, so any kind of struct def is returned. The result is cached apart
        /// from m_DoSuperStructDefMap, even for the same (bridge, struct def) pair.
        /// </summary>
        public DoStructDef GetStructDef(int iBridgeId, int iStructDefId)
        {
            Tuple<int, int> key = Tuple.Create(iBridgeId, iStructDefId);
            if (m_DoStructDefMap.ContainsKey(key)) return m_DoStructDefMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoStructDef doStructDef = null;
            foreach (DoStructDef temp in doBridge.StructDefList) {
                if (temp.StructDefId == iStructDefId) {
                    doStructDef = temp;
                    break;
                }
            }

            m_DoStructDefMap.Add(key, doStructDef);
            return doStructDef;
        }

        /// <summary>
        /// Casts every entry it visits before comparing ids. Every struct def ahead of the match in
        /// StructDefList must therefore be a DoSuperStructDef, or InvalidCastException is thrown.
        /// When no id matches, the whole list is visited and null is cached under (bridge, struct
        /// def).
        /// </summary>
        public DoSuperStructDef GetSuperStructDef(int iBridgeId, int iStructDefId)
        {
            Tuple<int, int> key = Tuple.Create(iBridgeId, iStructDefId);
            if (m_DoSuperStructDefMap.ContainsKey(key)) return m_DoSuperStructDefMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoSuperStructDef doSuperStructDef = null;
            foreach (DoStructDef temp in doBridge.StructDefList) {
                DoSuperStructDef tempDoSuperStructDef = (DoSuperStructDef)temp;
                if (tempDoSuperStructDef.StructDefId == iStructDefId) {
                    doSuperStructDef = tempDoSuperStructDef;
                    break;
                }
            }

            m_DoSuperStructDefMap.Add(key, doSuperStructDef);
            return doSuperStructDef;
        }

        /// <summary>
        /// Four-level walk: bridge, struct def, member, spanning member alternative, each by first
        /// id match. The two casts require the struct def to be a DoSuperStructDef and the member
        /// to be a DoSuperStructSpanningMember. A null at any level above the alternative throws
        /// NullReferenceException when its child list is read, so only a missing alternative caches
        /// null.
        /// </summary>
        public DoSuperStructSpanningMemberAlt GetSuperStructSpanningMemberAlt(int iBridgeId, int iStructDefId, int iSuperStructMbrId, int iSuperStructSpngMbrAltId)
        {
            Tuple<int, int, int, int> key = Tuple.Create(iBridgeId, iStructDefId, iSuperStructMbrId, iSuperStructSpngMbrAltId);
            if (m_DoSuperStructSpanningMemberAltMap.ContainsKey(key)) return m_DoSuperStructSpanningMemberAltMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoStructDef doStructDef = null;
            foreach (DoStructDef temp in doBridge.StructDefList) {
                if (temp.StructDefId == iStructDefId) {
                    doStructDef = temp;
                    break;
                }
            }

            DoSuperStructDef doSuperStructDef = (DoSuperStructDef)doStructDef;
            DoSuperStructMember doSuperStructMember = null;
            foreach (DoSuperStructMember temp in doSuperStructDef.SuperStructMemberList) {
                if (temp.SuperStructMbrId == iSuperStructMbrId) {
                    doSuperStructMember = temp;
                    break;
                }
            }

            // A member that is not a spanning member makes this cast throw. A null member passes
            // through the cast and fails on SuperStructSpanningMemberAltList.
            DoSuperStructSpanningMember doSuperStructSpanningMember = (DoSuperStructSpanningMember)doSuperStructMember;
            DoSuperStructSpanningMemberAlt doSuperStructSpanningMemberAlt = null;
            foreach (DoSuperStructSpanningMemberAlt temp in doSuperStructSpanningMember.SuperStructSpanningMemberAltList) {
                if (temp.SuperStructSpngMbrAltId == iSuperStructSpngMbrAltId) {
                    doSuperStructSpanningMemberAlt = temp;
                    break;
                }
            }

            m_DoSuperStructSpanningMemberAltMap.Add(key, doSuperStructSpanningMemberAlt);
            return doSuperStructSpanningMemberAlt;
        }

        /// <summary>
        /// Repeats the four-level walk of GetSuperStructSpanningMemberAlt without using its cache,
        /// then scans the alternative's analysis points. Example: (10, 2, 5, 1, 3) finds struct def
        /// 2 of bridge 10, member 5, alternative 1, and analysis point 3. It caches that point, or
        /// null if the alternative lacks it, under all five ids.
        /// </summary>
        public DoMemberAltAnalysisPoint GetMemberAltAnalysisPoint(int iBridgeId, int iStructDefId, int iSuperStructMbrId, int iSuperStructSpngMbrAltId, int iAnalPtId)
        {
            Tuple<int, int, int, int, int> key = Tuple.Create(iBridgeId, iStructDefId, iSuperStructMbrId, iSuperStructSpngMbrAltId, iAnalPtId);
            if (m_DoMemberAltAnalysisPointMap.ContainsKey(key)) return m_DoMemberAltAnalysisPointMap[key];

            DoBridge doBridge = BRIDGEWare.GetManager<DoBridgeManager>().Retrieve(iBridgeId);
            DoStructDef doStructDef = null;
            foreach (DoStructDef temp in doBridge.StructDefList) {
                if (temp.StructDefId == iStructDefId) {
                    doStructDef = temp;
                    break;
                }
            }

            DoSuperStructDef doSuperStructDef = (DoSuperStructDef)doStructDef;
            DoSuperStructMember doSuperStructMember = null;
            foreach (DoSuperStructMember temp in doSuperStructDef.SuperStructMemberList) {
                if (temp.SuperStructMbrId == iSuperStructMbrId) {
                    doSuperStructMember = temp;
                    break;
                }
            }

            DoSuperStructSpanningMember doSuperStructSpanningMember = (DoSuperStructSpanningMember)doSuperStructMember;
            DoSuperStructSpanningMemberAlt doSuperStructSpanningMemberAlt = null;
            foreach (DoSuperStructSpanningMemberAlt temp in doSuperStructSpanningMember.SuperStructSpanningMemberAltList) {
                if (temp.SuperStructSpngMbrAltId == iSuperStructSpngMbrAltId) {
                    doSuperStructSpanningMemberAlt = temp;
                    break;
                }
            }

            // Reached only when every level above resolved to a non-null object; a null
            // alternative throws on the next line.
            DoMemberAltAnalysisPoint doMemberAltAnalysisPoint = null;
            foreach (DoMemberAltAnalysisPoint temp in doSuperStructSpanningMemberAlt.MemberAltAnalysisPointList) {
                if (temp.AnalPtId == iAnalPtId) {
                    doMemberAltAnalysisPoint = temp;
                    break;
                }
            }

            m_DoMemberAltAnalysisPointMap.Add(key, doMemberAltAnalysisPoint);
            return doMemberAltAnalysisPoint;
        }
        #endregion Bridge Data Objects

        #region Sys Data Objects

        /// <summary>
        /// Keyed by the GUID string exactly as passed, with case-sensitive comparison. The result
        /// is shared through the static map.
        /// </summary>
        public DoSysAnalysisModule GetSysAnalysisModule(string sGuid)
        {
            if (m_DoSysAnalysisModuleMap.ContainsKey(sGuid)) return m_DoSysAnalysisModuleMap[sGuid];

            DoSysAnalysisModule doSysAnalysisModule = BRIDGEWare.GetManager<DoSysAnalysisModuleManager>().Retrieve(sGuid);
            m_DoSysAnalysisModuleMap.Add(sGuid, doSysAnalysisModule);
            return doSysAnalysisModule;
        }

        /// <summary>
        /// Same pattern for components. ClearSysAnalysisModuleMaps empties this map together with
        /// the module map.
        /// </summary>
        public DoSysAnalysisModuleComponent GetSysAnalysisModuleComponent(string sAnalysisModuleComponentGuid)
        {
            if (m_DoSysAnalysisModuleComponentMap.ContainsKey(sAnalysisModuleComponentGuid)) return m_DoSysAnalysisModuleComponentMap[sAnalysisModuleComponentGuid];

            DoSysAnalysisModuleComponent doSysAnalysisModuleComponent = BRIDGEWare.GetManager<DoSysAnalysisModuleComponentManager>().Retrieve(sAnalysisModuleComponentGuid);
            m_DoSysAnalysisModuleComponentMap.Add(sAnalysisModuleComponentGuid, doSysAnalysisModuleComponent);
            return doSysAnalysisModuleComponent;
        }

        /// <summary>
        /// Retrieves the component from its manager rather than through
        /// GetSysAnalysisModuleComponent, so that map is untouched. It then takes the first entry
        /// in SysComponentErrorList with a matching ComponentErrorId. Example: (g, 40) caches
        /// component g's error 40, or null, under (g, 40). A null component makes the foreach
        /// throw.
        /// </summary>
        public DoSysComponentError GetSysComponentError(string sComponentGuid, int iComponentErrorId)
        {
            Tuple<string, int> key = Tuple.Create(sComponentGuid, iComponentErrorId);
            if (m_DoSysComponentErrorMap.ContainsKey(key)) return m_DoSysComponentErrorMap[key];

            DoSysAnalysisModuleComponent doAnalysisModuleComponent = BRIDGEWare.GetManager<DoSysAnalysisModuleComponentManager>().Retrieve(sComponentGuid);
            DoSysComponentError doSysComponentError = null;
            foreach (DoSysComponentError temp in doAnalysisModuleComponent.SysComponentErrorList) {
                if (temp.ComponentErrorId == iComponentErrorId) {
                    doSysComponentError = temp;
                    break;
                }
            }

            m_DoSysComponentErrorMap.Add(key, doSysComponentError);
            return doSysComponentError;
        }

        /// <summary>
        /// One Retrieve per column id, shared across instances.
        /// </summary>
        public DoSysBridgeExplorerColumn GetSysBridgeExplorerColumn(int iColumnId)
        {
            if (m_DoSysBridgeExplorerColumnMap.ContainsKey(iColumnId)) return m_DoSysBridgeExplorerColumnMap[iColumnId];

            DoSysBridgeExplorerColumn doSysBridgeExplorerColumn = BRIDGEWare.GetManager<DoSysBridgeExplorerColumnManager>().Retrieve(iColumnId);
            m_DoSysBridgeExplorerColumnMap.Add(iColumnId, doSysBridgeExplorerColumn);
            return doSysBridgeExplorerColumn;
        }

        /// <summary>
        /// Unlike the other whole-table scans, this loop has no break. It visits every entry and,
        /// if an id appeared twice, would keep the last match rather than the first. The result,
        /// null when nothing matched, is cached statically.
        /// </summary>
        public DoSysDesignWaterLevel GetSysDesignWaterLevel(int iSysDesignWaterLevelId)
        {
            if (m_DoSysDesignWaterLevelMap.ContainsKey(iSysDesignWaterLevelId)) return m_DoSysDesignWaterLevelMap[iSysDesignWaterLevelId];

            IReadOnlyList<DoSysDesignWaterLevel> lstSysDesignWaterLevel = BRIDGEWare.GetManager<DoSysDesignWaterLevelManager>().RetrieveAll();
            DoSysDesignWaterLevel doSysDesignWaterLevel = null;
            foreach (DoSysDesignWaterLevel temp in lstSysDesignWaterLevel) {
                if (temp.SysDesignWaterLevelId == iSysDesignWaterLevelId) {
                    doSysDesignWaterLevel = temp;
                }
            }

            m_DoSysDesignWaterLevelMap.Add(iSysDesignWaterLevelId, doSysDesignWaterLevel);
            return doSysDesignWaterLevel;
        }

        /// <summary>
        /// Whole-table scan on SysLrfdLsId, first match wins; the result is cached in the static
        /// map.
        /// </summary>
        public DoSysLrfdLimitState GetSysLrfdLimitState(int iSysLrfdLsId)
        {
            if (m_DoSysLrfdLimitStateMap.ContainsKey(iSysLrfdLsId)) return m_DoSysLrfdLimitStateMap[iSysLrfdLsId];

            IReadOnlyList<DoSysLrfdLimitState> lstSysLrfdLimitState = BRIDGEWare.GetManager<DoSysLrfdLimitStateManager>().RetrieveAll();
            DoSysLrfdLimitState doSysLrfdLimitState = null;
            foreach (DoSysLrfdLimitState temp in lstSysLrfdLimitState) {
                if (temp.SysLrfdLsId == iSysLrfdLsId) {
                    doSysLrfdLimitState = temp;
                    break;
                }
            }

            m_DoSysLrfdLimitStateMap.Add(iSysLrfdLsId, doSysLrfdLimitState);
            return doSysLrfdLimitState;
        }

        /// <summary>
        /// Scans all LRFD loadings for the first SysLrfdLoadingId match. Each new id repeats the
        /// full RetrieveAll.
        /// </summary>
        public DoSysLrfdLoading GetSysLrfdLoading(int iLrfdLoadingId)
        {
            if (m_DoSysLrfdLoadingMap.ContainsKey(iLrfdLoadingId)) return m_DoSysLrfdLoadingMap[iLrfdLoadingId];

            IReadOnlyList<DoSysLrfdLoading> lstSysLrfdLoading = BRIDGEWare.GetManager<DoSysLrfdLoadingManager>().RetrieveAll();
            DoSysLrfdLoading doSysLrfdLoading = null;
            foreach (DoSysLrfdLoading temp in lstSysLrfdLoading) {
                if (temp.SysLrfdLoadingId == iLrfdLoadingId) {
                    doSysLrfdLoading = temp;
                    break;
                }
            }

            m_DoSysLrfdLoadingMap.Add(iLrfdLoadingId, doSysLrfdLoading);
            return doSysLrfdLoading;
        }

        /// <summary>
        /// Runs its own RetrieveAll instead of reading m_SysLrfdRangeOfApplicabilityLabelList, so a
        /// label can be cached here while that list is still empty, and the reverse.
        /// </summary>
        public DoSysLrfdRangeOfApplicabilityLabel GetSysLrfdRangeOfApplicabilityLabel(int iLabelId)
        {
            if (m_DoSysLrfdRangeOfApplicabilityLabelMap.ContainsKey(iLabelId)) return m_DoSysLrfdRangeOfApplicabilityLabelMap[iLabelId];

            IReadOnlyList<DoSysLrfdRangeOfApplicabilityLabel> lstSysLrfdRangeOfApplicabilityLabel = BRIDGEWare.GetManager<DoSysLrfdRangeOfApplicabilityLabelManager>().RetrieveAll();
            DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel = null;
            foreach (DoSysLrfdRangeOfApplicabilityLabel temp in lstSysLrfdRangeOfApplicabilityLabel) {
                if (temp.LabelId == iLabelId) {
                    doSysLrfdRangeOfApplicabilityLabel = temp;
                    break;
                }
            }

            m_DoSysLrfdRangeOfApplicabilityLabelMap.Add(iLabelId, doSysLrfdRangeOfApplicabilityLabel);
            return doSysLrfdRangeOfApplicabilityLabel;
        }

        /// <summary>
        /// Same independent table scan as the label lookup, matched on RangeOfAppRowId. It does not
        /// fill or read m_SysLrfdRangeOfApplicabilityRowList.
        /// </summary>
        public DoSysLrfdRangeOfApplicabilityRow GetSysLrfdRangeOfApplicabilityRow(int iRangeOfAppRowId)
        {
            if (m_DoSysLrfdRangeOfApplicabilityRowMap.ContainsKey(iRangeOfAppRowId)) return m_DoSysLrfdRangeOfApplicabilityRowMap[iRangeOfAppRowId];

            IReadOnlyList<DoSysLrfdRangeOfApplicabilityRow> lstSysLrfdRangeOfApplicabilityRow = BRIDGEWare.GetManager<DoSysLrfdRangeOfApplicabilityRowManager>().RetrieveAll();
            DoSysLrfdRangeOfApplicabilityRow doSysLrfdRangeOfApplicabilityRow = null;
            foreach (DoSysLrfdRangeOfApplicabilityRow temp in lstSysLrfdRangeOfApplicabilityRow) {
                if (temp.RangeOfAppRowId == iRangeOfAppRowId) {
                    doSysLrfdRangeOfApplicabilityRow = temp;
                    break;
                }
            }

            m_DoSysLrfdRangeOfApplicabilityRowMap.Add(iRangeOfAppRowId, doSysLrfdRangeOfApplicabilityRow);
            return doSysLrfdRangeOfApplicabilityRow;
        }

        /// <summary>
        /// First entry with a matching SysLrfrLoadGroupId, or null, is cached per id.
        /// </summary>
        public DoSysLrfrLoadGroup GetSysLrfrLoadGroup(int iSysLrfrLoadGroupId)
        {
            if (m_DoSysLrfrLoadGroupMap.ContainsKey(iSysLrfrLoadGroupId)) return m_DoSysLrfrLoadGroupMap[iSysLrfrLoadGroupId];

            IReadOnlyList<DoSysLrfrLoadGroup> lstSysLrfrLoadGroup = BRIDGEWare.GetManager<DoSysLrfrLoadGroupManager>().RetrieveAll();
            DoSysLrfrLoadGroup doSysLrfrLoadGroup = null;
            foreach (DoSysLrfrLoadGroup temp in lstSysLrfrLoadGroup) {
                if (temp.SysLrfrLoadGroupId == iSysLrfrLoadGroupId) {
                    doSysLrfrLoadGroup = temp;
                    break;
                }
            }

            m_DoSysLrfrLoadGroupMap.Add(iSysLrfrLoadGroupId, doSysLrfrLoadGroup);
            return doSysLrfrLoadGroup;
        }

        /// <summary>
        /// Whole-table scan on SysLrfrLoadingId, cached statically.
        /// </summary>
        public DoSysLrfrLoading GetSysLrfrLoading(int iSysLrfrLoadingId)
        {
            if (m_DoSysLrfrLoadingMap.ContainsKey(iSysLrfrLoadingId)) return m_DoSysLrfrLoadingMap[iSysLrfrLoadingId];

            IReadOnlyList<DoSysLrfrLoading> lstSysLrfrLoading = BRIDGEWare.GetManager<DoSysLrfrLoadingManager>().RetrieveAll();
            DoSysLrfrLoading doSysLrfrLoading = null;
            foreach (DoSysLrfrLoading temp in lstSysLrfrLoading) {
                if (temp.SysLrfrLoadingId == iSysLrfrLoadingId) {
                    doSysLrfrLoading = temp;
                    break;
                }
            }

            m_DoSysLrfrLoadingMap.Add(iSysLrfrLoadingId, doSysLrfrLoading);
            return doSysLrfrLoading;
        }

        /// <summary>
        /// Sys lookups from here to GetSysUnit are single Retrieve calls per new key, stored in
        /// static maps that ClearStaticDictionaryMap empties.
        /// </summary>
        public DoSysReport GetSysReport(int iSysReportId)
        {
            if (m_DoSysReportMap.ContainsKey(iSysReportId)) return m_DoSysReportMap[iSysReportId];

            DoSysReport doSysReport = BRIDGEWare.GetManager<DoSysReportManager>().Retrieve(iSysReportId);
            m_DoSysReportMap.Add(iSysReportId, doSysReport);
            return doSysReport;
        }

        /// <summary>
        /// Keyed by the specification GUID string exactly as given.
        /// </summary>
        public DoSysSpecification GetSysSpecification(string sSpecificationGuid)
        {
            if (m_DoSysSpecificationMap.ContainsKey(sSpecificationGuid)) return m_DoSysSpecificationMap[sSpecificationGuid];

            DoSysSpecification doSysSpecification = BRIDGEWare.GetManager<DoSysSpecificationManager>().Retrieve(sSpecificationGuid);
            m_DoSysSpecificationMap.Add(sSpecificationGuid, doSysSpecification);
            return doSysSpecification;
        }

        public DoSysSpecificationEdition GetSysSpecificationEdition(string sGuid)
        {
            if (m_DoSysSpecificationEditionMap.ContainsKey(sGuid)) return m_DoSysSpecificationEditionMap[sGuid];

            DoSysSpecificationEdition doSysSpecificationEdition = BRIDGEWare.GetManager<DoSysSpecificationEditionManager>().Retrieve(sGuid);
            m_DoSysSpecificationEditionMap.Add(sGuid, doSysSpecificationEdition);
            return doSysSpecificationEdition;
        }

        public DoSysSuperStructStage GetSysSuperStructStage(int iStageId)
        {
            if (m_DoSysSuperStructStageMap.ContainsKey(iStageId)) return m_DoSysSuperStructStageMap[iStageId];

            DoSysSuperStructStage doSysSuperStructStage = BRIDGEWare.GetManager<DoSysSuperStructStageManager>().Retrieve(iStageId);
            m_DoSysSuperStructStageMap.Add(iStageId, doSysSuperStructStage);
            return doSysSuperStructStage;
        }

        public DoSysTypeCategory GetSysTypeCategory(int iTypeCategoryId)
        {
            if (m_DoSysTypeCategoryMap.ContainsKey(iTypeCategoryId)) return m_DoSysTypeCategoryMap[iTypeCategoryId];

            DoSysTypeCategory doSysTypeCategory = BRIDGEWare.GetManager<DoSysTypeCategoryManager>().Retrieve(iTypeCategoryId);
            m_DoSysTypeCategoryMap.Add(iTypeCategoryId, doSysTypeCategory);
            return doSysTypeCategory;
        }

        public DoSysUnitCategory GetSysUnitCategory(int iUnitCategoryId)
        {
            if (m_DoSysUnitCategoryMap.ContainsKey(iUnitCategoryId)) return m_DoSysUnitCategoryMap[iUnitCategoryId];

            DoSysUnitCategory doSysUnitCategory = BRIDGEWare.GetManager<DoSysUnitCategoryManager>().Retrieve(iUnitCategoryId);
            m_DoSysUnitCategoryMap.Add(iUnitCategoryId, doSysUnitCategory);
            return doSysUnitCategory;
        }

        /// <summary>
        /// Cached under the id passed in, shared by all instances.
        /// </summary>
        public DoSysUnit GetSysUnit(int iSiUnitId)
        {
            if (m_DoSysUnitMap.ContainsKey(iSiUnitId)) return m_DoSysUnitMap[iSiUnitId];

            DoSysUnit doSysUnit = BRIDGEWare.GetManager<DoSysUnitManager>().Retrieve(iSiUnitId);
            m_DoSysUnitMap.Add(iSiUnitId, doSysUnit);
            return doSysUnit;
        }

        /// <summary>
        /// Loads every row once into the static list and returns a read-only wrapper. The wrapper
        /// is a view over the live list, so a caller still holding it sees it empty after
        /// ClearStaticDictionaryMap and filled again after the next load. If RetrieveAll returns no
        /// rows, Count stays 0 and every call queries again.
        /// </summary>
        public IEnumerable<DoSysLrfdRangeOfApplicabilityRow> RetrieveAllSysLrfdRangeOfApplicabilityRows()
        {
            if(m_SysLrfdRangeOfApplicabilityRowList.Count > 0)
                return m_SysLrfdRangeOfApplicabilityRowList.AsReadOnly();

            DoSysLrfdRangeOfApplicabilityRowManager manager = BRIDGEWare.GetManager<DoSysLrfdRangeOfApplicabilityRowManager>();
            // AddRange appends, so this relies on the list being empty at this point, which the
            // Count test above ensures.
            m_SysLrfdRangeOfApplicabilityRowList.AddRange(manager.RetrieveAll());
            return m_SysLrfdRangeOfApplicabilityRowList.AsReadOnly();
        }

        /// <summary>
        /// Same load-once pattern for labels. Count zero means unloaded, and the returned wrapper
        /// reflects later clears and reloads of the shared list.
        /// </summary>
        public IEnumerable<DoSysLrfdRangeOfApplicabilityLabel> RetrieveAllSysLrfdRangeOfApplicabilityLabels()
        {
            if (m_SysLrfdRangeOfApplicabilityLabelList.Count > 0)
                return m_SysLrfdRangeOfApplicabilityLabelList.AsReadOnly();

            DoSysLrfdRangeOfApplicabilityLabelManager manager = BRIDGEWare.GetManager<DoSysLrfdRangeOfApplicabilityLabelManager>();
            m_SysLrfdRangeOfApplicabilityLabelList.AddRange(manager.RetrieveAll());
            return m_SysLrfdRangeOfApplicabilityLabelList.AsReadOnly();
        }

        #endregion

        /// <summary>
        /// Empties the per-instance library, general and bridge maps. It also empties three static
        /// maps, rebar, general preference and preference category, which affects every instance.
        /// The other static maps, both whole-table lists, and the pedestrian vehicle are left in
        /// place.
        /// </summary>
        public void ClearDictionaryMap()
        {
            m_DoLibLrfdFactorLimitStateMap.Clear();
            m_DoLibLrfdRangeOfApplicabilityMap.Clear();
            m_DoLibRebarMap.Clear();
            m_DoLibSpecificationMap.Clear();
            m_DoLibSpecificationArticleMap.Clear();
            m_DoLibStandardLoadGroupMap.Clear();
            m_DoLibSubStructLrfdDesignSettingMap.Clear();
            m_DoLibTimberCommercialGradeMap.Clear();
            m_DoLibTimberGradingRuleAgencyMap.Clear();
            m_DoLibTimberSizeClassificationMap.Clear();
            m_DoLibTimberSpeciesMap.Clear();
            m_DoLibWeldedWireReinforcementMap.Clear();
            m_DoGeneralPreferenceMap.Clear();
            m_DoGeneralPreferenceCategoryMap.Clear();
            m_DoGroupMap.Clear();
            m_DoUserMap.Clear();
            m_DoParameterMap.Clear();
            m_DoBridgeMap.Clear();
            m_DoDeckPanelMap.Clear();
            m_DoLrfdFactorMap.Clear();
            m_DoLrfdLimitStateMap.Clear();
            m_DoMemberResultsDeadLoadCaseMap.Clear();
            m_DoStructDefMap.Clear();
            m_DoSuperStructDefMap.Clear();
            m_DoSuperStructSpanningMemberAltMap.Clear();
            m_DoMemberAltAnalysisPointMap.Clear();
        }

        /// <summary>
        /// Empties the event and sys maps and the two whole-table lists, so the next Get or
        /// RetrieveAll call goes back to the managers. The rebar and preference maps and the
        /// pedestrian vehicle field are not touched here.
        /// </summary>
        public void ClearStaticDictionaryMap()
        {
            m_DoAccessPrivilegeMap.Clear();
            m_DoAnalysisEventMap.Clear();
            m_DoAnalysisEventLrfdFactorMap.Clear();
            m_DoAnalysisEventLrfdLimitStateMap.Clear();
            m_DoAnalysisEventTemplateMap.Clear();
            m_DoCheckInCheckOutEventMap.Clear();
            m_DoCreationEventMap.Clear();
            m_DoEventMap.Clear();
            m_DoModificationEventMap.Clear();
            m_DoImportEventMap.Clear();
            m_DoSysAnalysisModuleMap.Clear();
            m_DoSysAnalysisModuleComponentMap.Clear();
            m_DoSysComponentErrorMap.Clear();
            m_DoSysBridgeExplorerColumnMap.Clear();
            m_DoSysDesignWaterLevelMap.Clear();
            m_DoSysLrfdLimitStateMap.Clear();
            m_DoSysLrfdLoadingMap.Clear();
            m_DoSysLrfdRangeOfApplicabilityLabelMap.Clear();
            m_DoSysLrfdRangeOfApplicabilityRowMap.Clear();
            m_DoSysLrfrLoadGroupMap.Clear();
            m_DoSysLrfrLoadingMap.Clear();
            m_DoSysReportMap.Clear();
            m_DoSysSpecificationMap.Clear();
            m_DoSysSpecificationEditionMap.Clear();
            m_DoSysSuperStructStageMap.Clear();
            m_DoSysTypeCategoryMap.Clear();
            m_DoSysUnitCategoryMap.Clear();
            m_DoSysUnitMap.Clear();
            m_SysLrfdRangeOfApplicabilityRowList.Clear();
            m_SysLrfdRangeOfApplicabilityLabelList.Clear();
        }

        /// <summary>
        /// Static, so it can run without an instance. It clears only the module and component maps.
        /// Entries in m_DoSysComponentErrorMap, which were built from components retrieved earlier,
        /// stay until ClearStaticDictionaryMap runs.
        /// </summary>
        public static void ClearSysAnalysisModuleMaps()
        {
            m_DoSysAnalysisModuleMap.Clear();
            m_DoSysAnalysisModuleComponentMap.Clear();
        }

        #endregion
        #endregion Methods
    }
}
