/*
 * Declares the abstract manager base for existing deck hierarchy view summaries, with bulk
 * retrieval only, either as domain summaries or as raw view payloads. The shared helper fills one
 * new summary from one raw payload through the summary-object Create interface.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.General;

    public abstract class DoExistingDeckHierarchyViewSummaryManager : DoManagerBase
    {
        #region Public Abstract Methods
        public abstract IReadOnlyList<DoExistingDeckHierarchyViewSummary> RetrieveAll();

        /// <summary>
        /// There is no retrieval by id; both methods return the whole list.
        /// </summary>
        public abstract IReadOnlyList<AbwVExistDeckHierarchyPayload> RetrieveAllPayloads();
        #endregion

        /// <summary>
        /// A failed Create adds an entry to SysError and returns null. A
        /// payload of another type throws InvalidCastException at the cast.
        /// </summary>
        protected DoExistingDeckHierarchyViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoExistingDeckHierarchyViewSummary doExistingDeckHierarchyViewSummary = new DoExistingDeckHierarchyViewSummary();
            var abwVExistDeckHierarchyPayload = (AbwVExistDeckHierarchyPayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doExistingDeckHierarchyViewSummary).Create(abwVExistDeckHierarchyPayload))
            {
                // After this failure the summary built above is discarded, and callers must handle
                // the null result.
                BrDR.Sys.Error.SysError.Add("Failed to create  DoExistingDeckHierarchyViewSummary class in DoExistingDeckHierarchyViewSummaryManager!");
                return null;
            }
            
			return doExistingDeckHierarchyViewSummary;
        }
    }
}
