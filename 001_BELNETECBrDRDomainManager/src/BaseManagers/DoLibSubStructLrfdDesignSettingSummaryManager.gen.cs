namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Sys.Error;

    /// <summary>
    /// Abstract base for the LRFD design setting summary manager; it builds light summary objects
    /// straight from single payloads, without a payload cache.
    /// </summary>
    public abstract class DoLibSubStructLrfdDesignSettingSummaryManager : DoManagerBase
    {

	#region Public Members

		/// <summary>
		/// Retrieves a <see cref="DoLibSubStructLrfdDesignSettingSummary"/>
		/// </summary>
		/// <param name="iLrfdDesignSettingId"> Primary key.</param>
		/// <returns> <see cref="DoLibSubStructLrfdDesignSettingSummary"/>object</returns>
		/// <remarks> Values set to defaults unless found.</remarks>
		public abstract DoLibSubStructLrfdDesignSettingSummary Retrieve(int iLrfdDesignSettingId);

		/// <summary>
		/// Retrieves all <see cref="DoLibSubStructLrfdDesignSettingSummary"/>s
		/// </summary>
		/// <returns>All <see cref="DoLibSubStructLrfdDesignSettingSummary"/>s</returns>
		/// <remarks> If no items are found an empty list will be returned.</remarks>
		public abstract IReadOnlyList<DoLibSubStructLrfdDesignSettingSummary> RetrieveAll();

		/// <summary>
		/// Retrieve domain's payload.
		/// </summary>
		/// <returns></returns>
		public abstract AbwLibSubLrfdDsgnSettingPayload RetrievePayload(int iLrfdDesignSettingId);

		/// <summary>
		/// Retrieves all payloads
		/// </summary>
		/// <returns>All <see cref="AbwLibSubLrfdDsgnSettingPayload"/>s</returns>
		/// <remarks> If no items are found an empty list will be returned.</remarks>
		public abstract IReadOnlyList<AbwLibSubLrfdDsgnSettingPayload> RetrieveAllPayloads();

    #endregion Public Members

    #region Protected Members

        /// <summary>
        /// Create a <see cref="DoLibSubStructLrfdDesignSettingSummary"/> object from a payload record.
		/// </summary>
        /// <param name="payloadBase">record payload</param>
        /// <returns><see cref="DoLibSubStructLrfdDesignSettingSummary"/> with values from the payload set to its properties</returns>
        protected DoLibSubStructLrfdDesignSettingSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // The cast throws if the payload is of another type.
            var doLibSubStructLrfdDesignSettingSummary = new DoLibSubStructLrfdDesignSettingSummary();
            var libSubStructLrfdDesignSettingPayload = (AbwLibSubLrfdDsgnSettingPayload)payloadBase;

            if (!((IDoDataControlSummaryObject)doLibSubStructLrfdDesignSettingSummary).Create(libSubStructLrfdDesignSettingPayload))
            {
                SysError.Add("Failed to create  DoLibSubStructLrfdDesignSettingSummary class in DoLibSubStructLrfdDesignSettingSummaryManager!",
                    "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibSubStructLrfdDesignSettingSummaryManager.gen.cs", 78);
                return null;
            }
            return doLibSubStructLrfdDesignSettingSummary;
        }

    #endregion Protected Members
    }
}
