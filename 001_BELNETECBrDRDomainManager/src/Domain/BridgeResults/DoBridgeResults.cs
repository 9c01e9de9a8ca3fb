/*
 * Holds, in memory, the results belonging to one analysis event, sorted into one list per kind of
 * result. The member, deck panel, dead load case and LRFD factor results are added and removed one
 * at a time. The culvert, distribution factor and floorbeam results have only removal methods
 * here, and diaphragm results are handled by callers on a public list. ClearResults empties every
 * list at once, while AnalysisEvent stays set.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Event;

namespace BELNETEC.BrDR.Domain.BridgeResults
{
    /// <summary>
    /// The results of one analysis event: the result objects that the results manager saves (member, deck panel, dead load
    /// case and LRFD factor results, each on a payload cache of its own) and those an analysis keeps in memory only.
    /// </summary>
    public class DoBridgeResults
    {
        /// <summary>
        /// Each list keeps insertion order and allows duplicates: adding the same object twice
        /// lists it twice, and a later Remove takes out only the first occurrence.
        /// </summary>
        private readonly List<DoMemberResultsAnalysisEvent> m_MemberResultsAnalysisEventList = new List<DoMemberResultsAnalysisEvent>();
        private readonly List<DoDeckPanelAnalysisEvent> m_DeckPanelAnalysisEventList = new List<DoDeckPanelAnalysisEvent>();
        private readonly List<DoMemberResultsDeadLoadCase> m_MemberResultsDeadLoadCaseList = new List<DoMemberResultsDeadLoadCase>();
        private readonly List<DoAnalysisEventLrfdFactor> m_AnalysisEventLrfdFactorList = new List<DoAnalysisEventLrfdFactor>();
        private readonly List<DoCulvertResults> m_CulvertResultsList = new List<DoCulvertResults>();
        private readonly List<DoSuperStructureDistFactResults> m_SuperStructureDistFactResultsList = new List<DoSuperStructureDistFactResults>();
        private readonly List<DoFloorbeamNsgAnalysisResults> m_FloorbeamNsgAnalysisResultsList = new List<DoFloorbeamNsgAnalysisResults>();

        /// <summary>
        /// Nothing here ties the listed results to this event; the property is set independently of
        /// what the lists hold.
        /// </summary>
        public DoAnalysisEvent AnalysisEvent { get; set; }

        /// <summary>
        /// These properties hand out read-only views of the live lists rather than copies, so a
        /// view obtained earlier reflects later Add, Remove and ClearResults calls.
        /// </summary>
        public IReadOnlyList<DoMemberResultsAnalysisEvent> MemberResultsAnalysisEventList => m_MemberResultsAnalysisEventList;
        public IReadOnlyList<DoDeckPanelAnalysisEvent> DeckPanelAnalysisEventList => m_DeckPanelAnalysisEventList;
        public IReadOnlyList<DoMemberResultsDeadLoadCase> MemberResultsDeadLoadCaseList => m_MemberResultsDeadLoadCaseList;
        public IReadOnlyList<DoAnalysisEventLrfdFactor> AnalysisEventLrfdFactorList => m_AnalysisEventLrfdFactorList;
        public IReadOnlyList<DoCulvertResults> CulvertResultsList => m_CulvertResultsList;
        public IReadOnlyList<DoSuperStructureDistFactResults> SuperStructureDistFactResultsList => m_SuperStructureDistFactResultsList;
        public IReadOnlyList<DoFloorbeamNsgAnalysisResults> FloorbeamNsgAnalysisResultsList => m_FloorbeamNsgAnalysisResultsList;
        /// <summary>
        /// Unlike the other kinds, this list is exposed as a mutable List typed only as
        /// DoObjectBase, so callers add and remove diaphragm results on it directly.
        /// </summary>
        public List<DoObjectBase> DiaphragmResultsList { get; } = new List<DoObjectBase>();

        public void AddMemberResults(DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent) => m_MemberResultsAnalysisEventList.Add(doMemberResultsAnalysisEvent);
        public void AddDeckPanelResults(DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent) => m_DeckPanelAnalysisEventList.Add(doDeckPanelAnalysisEvent);
        public void AddDeadLoadCase(DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase) => m_MemberResultsDeadLoadCaseList.Add(doMemberResultsDeadLoadCase);
        public void AddEventLrfdFactor(DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor) => m_AnalysisEventLrfdFactorList.Add(doAnalysisEventLrfdFactor);

        /// <summary>
        /// The bool that List.Remove returns is discarded, so removing an object that is not listed
        /// changes nothing and reports nothing.
        /// </summary>
        public void RemoveMemberResults(DoMemberResultsAnalysisEvent doMemberResultsAnalysisEvent) => m_MemberResultsAnalysisEventList.Remove(doMemberResultsAnalysisEvent);
        public void RemoveDeckPanelResults(DoDeckPanelAnalysisEvent doDeckPanelAnalysisEvent) => m_DeckPanelAnalysisEventList.Remove(doDeckPanelAnalysisEvent);
        public void RemoveDeadLoadCase(DoMemberResultsDeadLoadCase doMemberResultsDeadLoadCase) => m_MemberResultsDeadLoadCaseList.Remove(doMemberResultsDeadLoadCase);
        public void RemoveEventLrfdFactor(DoAnalysisEventLrfdFactor doAnalysisEventLrfdFactor) => m_AnalysisEventLrfdFactorList.Remove(doAnalysisEventLrfdFactor);
        public void RemoveCulvertResults(DoCulvertResults doCulvertResults) => m_CulvertResultsList.Remove(doCulvertResults);
        public void RemoveSuperStructureDistFactResults(DoSuperStructureDistFactResults doSuperStructureDistFactResults) => m_SuperStructureDistFactResultsList.Remove(doSuperStructureDistFactResults);
        public void RemoveFloorbeamNsgAnalysisResults(DoFloorbeamNsgAnalysisResults doFloorbeamNsgAnalysisResults) => m_FloorbeamNsgAnalysisResultsList.Remove(doFloorbeamNsgAnalysisResults);

        /// <summary>
        /// Drops every result.
        /// </summary>
        public void ClearResults()
        {
            // Only the lists are emptied; AnalysisEvent keeps its value, so the same holder can be
            // refilled for the same event.
            m_MemberResultsAnalysisEventList.Clear();
            m_DeckPanelAnalysisEventList.Clear();
            m_MemberResultsDeadLoadCaseList.Clear();
            m_AnalysisEventLrfdFactorList.Clear();
            m_CulvertResultsList.Clear();
            m_SuperStructureDistFactResultsList.Clear();
            m_FloorbeamNsgAnalysisResultsList.Clear();
            DiaphragmResultsList.Clear();
        }
    }

    /// <summary>
    /// Culvert results of an analysis, kept in memory.
    /// </summary>
    public class DoCulvertResults
    {
        /// <summary>
        /// Holds nothing but the bridge the culvert results belong to.
        /// </summary>
        public DoBridge Bridge { get; set; }
    }

    /// <summary>
    /// Distribution factor results of a superstructure, kept in memory.
    /// </summary>
    public class DoSuperStructureDistFactResults
    {
        /// <summary>
        /// Holds nothing but the superstructure the distribution factors belong to.
        /// </summary>
        public DoSuperStruct SuperStructure { get; set; }
    }

    /// <summary>
    /// Floorbeam results of a superstructure, kept in memory.
    /// </summary>
    public class DoFloorbeamNsgAnalysisResults
    {
        /// <summary>
        /// Holds nothing but the superstructure the floorbeam results belong to.
        /// </summary>
        public DoSuperStruct SuperStructure { get; set; }
    }
}
