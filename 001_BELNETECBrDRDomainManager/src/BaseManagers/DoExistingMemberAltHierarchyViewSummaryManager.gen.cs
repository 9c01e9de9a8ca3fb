/*
 * Declares the abstract manager base for existing member alternate hierarchy view summaries, with
 * bulk retrieval only, either as domain summaries or as raw view payloads. The shared helper
 * converts one raw payload into a summary object by calling Create through
 * IDoDataControlSummaryObject.
 */
namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
	using System.Collections.Generic;
	
	using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Payload;
	using BELNETEC.BrDR.Payload.General;

    public abstract class DoExistingMemberAltHierarchyViewSummaryManager : DoManagerBase
    {
        #region Public Abstract Methods
        public abstract IReadOnlyList<DoExistingMemberAltHierarchyViewSummary> RetrieveAll();

        /// <summary>
        /// There is no retrieval by id; both methods return every payload.
        /// </summary>
        public abstract IReadOnlyList<AbwVExistMbrAltHierarchyPayload> RetrieveAllPayloads();
        #endregion

        /// <summary>
        /// A failed Create adds an entry to SysError and returns null. A
        /// payload of another type throws InvalidCastException at the cast.
        /// </summary>
        protected DoExistingMemberAltHierarchyViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoExistingMemberAltHierarchyViewSummary doExistingMemberAltHierarchyViewSummary = new DoExistingMemberAltHierarchyViewSummary();
            var abwVExistMbrAltHierarchyPayload = (AbwVExistMbrAltHierarchyPayload)payloadBase;

			if (!((IDoDataControlSummaryObject)doExistingMemberAltHierarchyViewSummary).Create(abwVExistMbrAltHierarchyPayload))
            {
                // The summary built above is discarded on this failure, so callers should expect
                // null rather than an exception.
                BrDR.Sys.Error.SysError.Add("Failed to create  DoExistingMemberAltHierarchyViewSummary class in DoExistingMemberAltHierarchyViewSummaryManager!");
                return null;
            }
            
			return doExistingMemberAltHierarchyViewSummary;
        }
    }
}
