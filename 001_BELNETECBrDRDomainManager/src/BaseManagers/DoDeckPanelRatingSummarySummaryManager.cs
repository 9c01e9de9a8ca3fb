using System.Collections.Generic;
using BELNETEC.BrDR.Domain.BridgeResults;
using BELNETEC.BrDR.Payload.BridgeResults;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Read-only base manager for deck panel rating summaries. The RetrieveBy overloads narrow the
    /// results by more id sets as parameters are added.
    /// </summary>
    public abstract class DoDeckPanelRatingSummarySummaryManager : DoManagerBase
    {
        #region Public Methods (3)

        public abstract IReadOnlyList<DoDeckPanelRatingSummarySummary> RetrieveBy(IEnumerable<int> iBridgeIdEnumerable, IEnumerable<int> iEventIdEnumerable);
        public abstract IReadOnlyList<DoDeckPanelRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
            IEnumerable<int> eventIdEnumerable,
            IEnumerable<int> vehicleIdEnumerable);
        public abstract IReadOnlyList<DoDeckPanelRatingSummarySummary> RetrieveBy(IEnumerable<int> bridgeIdEnumerable,
            IEnumerable<int> structDefIdEnumerable,
            IEnumerable<int> eventIdEnumerable,
            IEnumerable<int> vehicleIdEnumerable);
        #endregion Public Methods

        #region Protected Methods (1)

        /// <summary>
        /// Create a DoDeckPanelRatingSummarySummary domain object from a payload.
        /// </summary>
        /// <param name="payload"></param>
        /// <returns></returns>
        protected DoDeckPanelRatingSummarySummary CreateDomainFromPayloadCache(
            AbwDeckPanelRatingResultsPayload payload)
        {
            DoDeckPanelRatingSummarySummary summary = new DoDeckPanelRatingSummarySummary();

            // If Create fails, null is returned and no reference service is attached.
            if (!summary.Create(payload))
            {
                SysError.Add("Failed to create DoDeckPanelRatingSummarySummary in " +
                             "DoDeckPanelRatingSummarySummaryManager!","CreateDomainFromPayloadCache",
                    "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\DoDeckPanelRatingSummarySummaryManager.cs", 28);
                return null;
            }

            // At this time the Create only fills in a few fields. For these domain objects, there are no children 
            // objects that require keys back to the parents. Because of this, at this time SetDefaults and create
            // internal relationships doesn't need to do anything. But if it every did in the future, then CreateDomainFromPayload
            // needs to call CreateInternalRelationships and SetDefaults.

            // SetExternalReferenceService is needed here.
            DoExternalReferenceService referenceService = new DoExternalReferenceService();

            // This is the only wiring these summaries get. There is no payload map, relationship
            // step or defaults, which relies on their having no child objects.
            summary.SetExternalReferenceService(referenceService);

            return summary;
        }
        #endregion Protected Methods
    }
}
