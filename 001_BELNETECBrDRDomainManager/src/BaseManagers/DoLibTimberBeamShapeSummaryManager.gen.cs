namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Sys.Error;

    /// <summary>
    /// Abstract base for the timber beam shape summary manager; summaries are built straight from
    /// single payloads, with no dispatch on subtype.
    /// </summary>
    public abstract class DoLibTimberBeamShapeSummaryManager : DoManagerBase
    {

	#region Public Members

		/// <summary>
		/// Retrieves a <see cref="DoLibTimberBeamShapeSummary"/>
		/// </summary>
		/// <param name="iTimberBeamShapeId"> Primary key.</param>
		/// <returns> <see cref="DoLibTimberBeamShapeSummary"/>object</returns>
		/// <remarks> Values set to defaults unless found.</remarks>
		public abstract DoLibTimberBeamShapeSummary Retrieve(int iTimberBeamShapeId);

		/// <summary>
		/// Retrieves all <see cref="DoLibTimberBeamShapeSummary"/>s
		/// </summary>
		/// <returns>All <see cref="DoLibTimberBeamShapeSummary"/>s</returns>
		/// <remarks> If no items are found an empty list will be returned.</remarks>
		public abstract IReadOnlyList<DoLibTimberBeamShapeSummary> RetrieveAll();

		/// <summary>
		/// Retrieve domain's payload.
		/// </summary>
		/// <returns></returns>
		public abstract AbwLibTimberBeamShapePayload RetrievePayload(int iTimberBeamShapeId);

		/// <summary>
		/// Retrieves all payloads
		/// </summary>
		/// <returns>All <see cref="AbwLibTimberBeamShapePayload"/>s</returns>
		/// <remarks> If no items are found an empty list will be returned.</remarks>
		public abstract IReadOnlyList<AbwLibTimberBeamShapePayload> RetrieveAllPayloads();

    #endregion Public Members

    #region Protected Members

        /// <summary>
        /// Create a <see cref="DoLibTimberBeamShapeSummary"/> object from a payload record.
		/// </summary>
        /// <param name="payloadBase">record payload</param>
        /// <returns><see cref="DoLibTimberBeamShapeSummary"/> with values from the payload set to its properties</returns>
        protected DoLibTimberBeamShapeSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            var doLibTimberBeamShapeSummary = new DoLibTimberBeamShapeSummary();
            // The cast throws if the payload is of another type.
            var libTimberBeamShapePayload = (AbwLibTimberBeamShapePayload)payloadBase;

            if (!((IDoDataControlSummaryObject)doLibTimberBeamShapeSummary).Create(libTimberBeamShapePayload))
            {
                SysError.Add("Failed to create  DoLibTimberBeamShapeSummary class in DoLibTimberBeamShapeSummaryManager!",
                    "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibTimberBeamShapeSummaryManager.gen.cs", 78);
                return null;
            }
            return doLibTimberBeamShapeSummary;
        }

    #endregion Protected Members
    }
}
