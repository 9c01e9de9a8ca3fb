namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Sys.Error;

    /// <summary>
    /// Abstract base for the timber commercial grade summary manager; it builds light summary
    /// objects straight from single payloads.
    /// </summary>
    public abstract class DoLibTimberCommercialGradeSummaryManager : DoManagerBase
    {

	#region Public Members

		/// <summary>
		/// Retrieves a <see cref="DoLibTimberCommercialGradeSummary"/>
		/// </summary>
		/// <param name="iTimberCommercialGradeId"> Primary key.</param>
		/// <returns> <see cref="DoLibTimberCommercialGradeSummary"/>object</returns>
		/// <remarks> Values set to defaults unless found.</remarks>
		public abstract DoLibTimberCommercialGradeSummary Retrieve(int iTimberCommercialGradeId);

		/// <summary>
		/// Retrieves all <see cref="DoLibTimberCommercialGradeSummary"/>s
		/// </summary>
		/// <returns>All <see cref="DoLibTimberCommercialGradeSummary"/>s</returns>
		/// <remarks> If no items are found an empty list will be returned.</remarks>
		public abstract IReadOnlyList<DoLibTimberCommercialGradeSummary> RetrieveAll();

		/// <summary>
		/// Retrieve domain's payload.
		/// </summary>
		/// <returns></returns>
		public abstract AbwLibTimberCommercialgradePayload RetrievePayload(int iTimberCommercialGradeId);

		/// <summary>
		/// Retrieves all payloads
		/// </summary>
		/// <returns>All <see cref="AbwLibTimberCommercialgradePayload"/>s</returns>
		/// <remarks> If no items are found an empty list will be returned.</remarks>
		public abstract IReadOnlyList<AbwLibTimberCommercialgradePayload> RetrieveAllPayloads();

    #endregion Public Members

    #region Protected Members

        /// <summary>
        /// Create a <see cref="DoLibTimberCommercialGradeSummary"/> object from a payload record.
		/// </summary>
        /// <param name="payloadBase">record payload</param>
        /// <returns><see cref="DoLibTimberCommercialGradeSummary"/> with values from the payload set to its properties</returns>
        protected DoLibTimberCommercialGradeSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            var doLibTimberCommercialGradeSummary = new DoLibTimberCommercialGradeSummary();
            // The cast throws if the payload is of another type.
            var libTimberCommercialGradePayload = (AbwLibTimberCommercialgradePayload)payloadBase;

            if (!((IDoDataControlSummaryObject)doLibTimberCommercialGradeSummary).Create(libTimberCommercialGradePayload))
            {
                SysError.Add("Failed to create  DoLibTimberCommercialGradeSummary class in DoLibTimberCommercialGradeSummaryManager!",
                    "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberCommercialGradeSummaryManager.gen.cs", 78);
                return null;
            }
            return doLibTimberCommercialGradeSummary;
        }

    #endregion Protected Members
    }
}
