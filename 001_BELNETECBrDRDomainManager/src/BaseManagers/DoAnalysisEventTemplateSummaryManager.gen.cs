/*
 * Declares the abstract manager base for analysis event template summaries. Subclasses fetch
 * summaries or raw payloads, either by template id or all at once. The shared helper turns one raw
 * payload into a summary object through the summary-object Create interface.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.General;

    public abstract class DoAnalysisEventTemplateSummaryManager : DoManagerBase
    {
        #region Public Abstract Methods
        
        public abstract DoAnalysisEventTemplateSummary Retrieve(int iTemplateId);
        public abstract IReadOnlyList<DoAnalysisEventTemplateSummary> RetrieveAll();

		/// <summary>
		/// Returns the raw payload, not a summary; CreateDomainSummaryFromPayload can convert it.
		/// </summary>
		public abstract AbwAnalysisEventTemplatePayload RetrievePayload(int iTemplateId);
        public abstract IReadOnlyList<AbwAnalysisEventTemplatePayload> RetrieveAllPayloads();
        #endregion

        /// <summary>
        /// A failed Create adds an entry to SysError and returns null.
        /// </summary>
        protected DoAnalysisEventTemplateSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoAnalysisEventTemplateSummary doAnalysisEventTemplateSummary = new DoAnalysisEventTemplateSummary();
            // A payload of another type throws InvalidCastException here, after the summary
            // instance has already been constructed.
            var abwAnalysisEventTemplatePayload = (AbwAnalysisEventTemplatePayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doAnalysisEventTemplateSummary).Create(abwAnalysisEventTemplatePayload))
            {
                BrDR.Sys.Error.SysError.Add("Failed to create  DoAnalysisEventTemplateSummary class in DoAnalysisEventTemplateSummaryManager!");
                return null;
            }
            
			return doAnalysisEventTemplateSummary;
        }
    }
}
