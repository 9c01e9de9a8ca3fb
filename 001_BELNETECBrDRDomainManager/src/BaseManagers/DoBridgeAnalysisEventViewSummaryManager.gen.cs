/*
 * Declares the abstract manager base for bridge analysis event view summaries, offering only bulk
 * retrieval, either as domain summaries or as raw view payloads. Subclasses can convert each raw
 * payload with the shared helper, which fills a new summary through its summary-object Create
 * interface.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.General;

    public abstract class DoBridgeAnalysisEventViewSummaryManager : DoManagerBase
    {
        #region Public Abstract Methods
        public abstract IReadOnlyList<DoBridgeAnalysisEventViewSummary> RetrieveAll();

        /// <summary>
        /// No retrieval by id is declared here; both methods return the whole list.
        /// </summary>
        public abstract IReadOnlyList<AbwVBridgeAnalysisEventsPayload> RetrieveAllPayloads();
        #endregion

        /// <summary>
        /// A failed Create adds an entry to SysError and returns null. A
        /// payload of another type throws InvalidCastException at the cast.
        /// </summary>
        protected DoBridgeAnalysisEventViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoBridgeAnalysisEventViewSummary doBridgeAnalysisEventViewSummary = new DoBridgeAnalysisEventViewSummary();
            var abwVBridgeAnalysisEventsPayload = (AbwVBridgeAnalysisEventsPayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doBridgeAnalysisEventViewSummary).Create(abwVBridgeAnalysisEventsPayload))
            {
                // On failure the constructed summary is discarded, so callers should expect null.
                BrDR.Sys.Error.SysError.Add("Failed to create  DoBridgeAnalysisEventViewSummary class in DoBridgeAnalysisEventViewSummaryManager!");
                return null;
            }
            
			return doBridgeAnalysisEventViewSummary;
        }
    }
}
