/*
 * Declares the abstract manager for deck panel analysis event summaries. Subclasses run the
 * queries, which can return either summary objects or the raw payloads. The helper builds a
 * summary straight from one payload, with no payload cache, reference service or relationship map
 * involved.
 */
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Sys;
using BrDR = BELNETEC.BrDR;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Query results can be narrowed by bridge and event ids, and optionally by structure
    /// definition ids as well.
    /// </summary>
    public abstract class DoDeckPanelAnalysisEventSummaryManager : DoManagerBase 
    {
        #region Public Methods (5)

        public abstract IReadOnlyList<DoDeckPanelAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> eventIdEnumerable);
        public abstract IReadOnlyList<DoDeckPanelAnalysisEventSummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable, IEnumerable<int> structDefIdEnumerable, IEnumerable<int> eventIdEnumerable);

        public abstract DoDeckPanelAnalysisEventSummary Retrieve(int iDeckPanelAnalysisEventId);

        public abstract IReadOnlyList<DoDeckPanelAnalysisEventSummary> RetrieveAll();

        /// <summary>
        /// The payload-returning members expose the underlying records next to the
        /// summary-returning members.
        /// </summary>
        public abstract AbwDeckPanelAnalysisEventsPayload RetrievePayload(int iDeckPanelAnalysisEventId);

        public abstract IReadOnlyList<AbwDeckPanelAnalysisEventsPayload> RetrieveAllPayloads();

        #endregion Public Methods

        #region Protected Methods (1)

        /// <summary>
        /// Creates a new summary domain object of type DoDeckPanelAnalysisEventSummary from the 
        /// specified payload object
        /// </summary>
        /// <param name="payloadBase"></param>
        /// <returns></returns>
        protected DoDeckPanelAnalysisEventSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoDeckPanelAnalysisEventSummary summary = new DoDeckPanelAnalysisEventSummary();
            // Throws InvalidCastException if the payload is not a deck panel analysis events
            // payload.
            AbwDeckPanelAnalysisEventsPayload payload = (AbwDeckPanelAnalysisEventsPayload)payloadBase;

            // Create is reached through the explicit summary interface, so the object is filled
            // only from this payload.
            if (!((IDoDataControlSummaryObject)summary).Create(payload))
            {
                SysError.Add("Failed to create  DoDeckPanelAnalysisEventSummary class in DoDeckPanelAnalysisEventSummaryManager!", "CreateDomainSummaryFromPayload","E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoDeckPanelAnalysisEventSummaryManager.gen.cs", 78);
                return null;
            }

            // Unlike the cache-based helpers in other managers, the summary gets no reference
            // service or relationship setup here.
            return summary;
        }
        #endregion Protected Methods
    }
}
