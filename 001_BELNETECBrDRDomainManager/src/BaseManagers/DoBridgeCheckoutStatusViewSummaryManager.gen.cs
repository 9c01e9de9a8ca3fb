/*
 * Declares the abstract manager base for bridge checkout status view summaries, with bulk
 * retrieval only, either as domain summaries or as raw view payloads. The shared helper converts
 * one raw payload into a summary by passing it to the summary object's Create through
 * IDoDataControlSummaryObject.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.General;

    public abstract class DoBridgeCheckoutStatusViewSummaryManager : DoManagerBase
    {
        #region Public Abstract Methods
        public abstract IReadOnlyList<DoBridgeCheckoutStatusViewSummary> RetrieveAll();

        /// <summary>
        /// No retrieval by id is declared here; both methods return the whole list.
        /// </summary>
        public abstract IReadOnlyList<AbwVBridgeCheckoutStatusPayload> RetrieveAllPayloads();
        #endregion

        /// <summary>
        /// A failed Create adds an entry to SysError and returns null. A
        /// payload of another type throws InvalidCastException at the cast.
        /// </summary>
        protected DoBridgeCheckoutStatusViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoBridgeCheckoutStatusViewSummary doBridgeCheckoutStatusViewSummary = new DoBridgeCheckoutStatusViewSummary();
            var abwVBridgeCheckoutStatusPayload = (AbwVBridgeCheckoutStatusPayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doBridgeCheckoutStatusViewSummary).Create(abwVBridgeCheckoutStatusPayload))
            {
                // On failure the constructed summary is discarded and null is returned, so callers
                // building lists should expect null entries.
                BrDR.Sys.Error.SysError.Add("Failed to create  DoBridgeCheckoutStatusViewSummary class in DoBridgeCheckoutStatusViewSummaryManager!");
                return null;
            }
            
			return doBridgeCheckoutStatusViewSummary;
        }
    }
}
