/*
 * Holds the current analysis event and four result lists for one bridge-results session. Each list
 * pairs a payload cache entry with the domain object built from it, so the two stay linked. The
 * lists are created once, and their read-only properties return those same instances. Callers
 * therefore add to the lists directly. ClearBridgeResultsDataManager empties all four lists but
 * leaves the analysis event alone.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Domain.Event;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.Helpers
{
    /// <summary>
    /// Bridge Results Domain Objects helper class
    /// </summary>
    public class BridgeResultsDataManager
    {
        /// <summary>
        /// Not reset by ClearBridgeResultsDataManager; a caller must overwrite it through
        /// AnalysisEvent.
        /// </summary>
        private DoAnalysisEvent m_DoAnalysisEvent;

        /// <summary>
        /// Gets or sets the analysis event.
        /// </summary>
        public DoAnalysisEvent AnalysisEvent
        {
            get => m_DoAnalysisEvent;

            set => m_DoAnalysisEvent = value;
        }

        /// <summary>
        /// Member Analysis Events list
        /// </summary>
        public List<Tuple<AbwSpngMbrAltEventsPayloadCache, DoMemberResultsAnalysisEvent>> MemberResultsAnalysisEventList => m_MemberResultsAnalysisEventList;

        /// <summary>
        /// Deck Panel Analysis Event list
        /// </summary>
        public List<Tuple<AbwDeckPanelAnalysisEventsPayloadCache, DoDeckPanelAnalysisEvent>> DeckPanelAnalysisEventList => m_DeckPanelAnalysisEventList;

        /// <summary>
        /// Member Dead Load case
        /// </summary>
        public List<Tuple<AbwResultsDlCasePayloadCache, DoMemberResultsDeadLoadCase>> MemberResultsDeadLoadCaseList => m_MemberResultsDeadLoadCaseList;

        /// <summary>
        /// Analysis Event Lrfd Factor
        /// </summary>
        public List<Tuple<AbwEventLrfdFactorPayloadCache, DoAnalysisEventLrfdFactor>> AnalysisEventLrfdFactorList => m_AnalysisEventLrfdFactorList;

        /// <summary>
        /// Clears the lists in place rather than replacing them, so references already obtained
        /// from the properties stay valid and see them empty.
        /// </summary>
        public void ClearBridgeResultsDataManager()
        {
            m_MemberResultsAnalysisEventList.Clear();
            m_DeckPanelAnalysisEventList.Clear();
            m_MemberResultsDeadLoadCaseList.Clear();
            m_AnalysisEventLrfdFactorList.Clear();
        }

        /// <summary>
        /// Created at construction and never reassigned, so the properties can never return null.
        /// </summary>
        private List<Tuple<AbwSpngMbrAltEventsPayloadCache, DoMemberResultsAnalysisEvent>> m_MemberResultsAnalysisEventList = new List<Tuple<AbwSpngMbrAltEventsPayloadCache, DoMemberResultsAnalysisEvent>>();
        private List<Tuple<AbwDeckPanelAnalysisEventsPayloadCache, DoDeckPanelAnalysisEvent>> m_DeckPanelAnalysisEventList = new List<Tuple<AbwDeckPanelAnalysisEventsPayloadCache, DoDeckPanelAnalysisEvent>>();
        private List<Tuple<AbwResultsDlCasePayloadCache, DoMemberResultsDeadLoadCase>> m_MemberResultsDeadLoadCaseList = new List<Tuple<AbwResultsDlCasePayloadCache, DoMemberResultsDeadLoadCase>>();
        private List<Tuple<AbwEventLrfdFactorPayloadCache, DoAnalysisEventLrfdFactor>> m_AnalysisEventLrfdFactorList = new List<Tuple<AbwEventLrfdFactorPayloadCache, DoAnalysisEventLrfdFactor>>();
    }
}
