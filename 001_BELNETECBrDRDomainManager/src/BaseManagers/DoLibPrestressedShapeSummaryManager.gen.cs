/*
 * Turns one library prestressed shape payload into a lightweight summary object, while subclasses
 * supply single and full retrieval of summaries and raw payloads. CreateDomainSummaryFromPayload
 * casts the payload to AbwLibPsShapePayload and lets the summary's Create load itself from it. If
 * Create fails, it records a SysError message and returns null.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibPrestressedShapeSummaryManager : DoManagerBase
    {
        #region Public Methods

        public abstract Domain.Library.DoLibPrestressedShapeSummary Retrieve(int iPsShapeId);

        public abstract IReadOnlyList<Domain.Library.DoLibPrestressedShapeSummary> RetrieveAll();

        public abstract Payload.Library.AbwLibPsShapePayload RetrievePayload(int iPsShapeId);

        public abstract IReadOnlyList<Payload.Library.AbwLibPsShapePayload> RetrieveAllPayloads();
		
        #endregion

        #region Protected Methods

		protected Domain.Library.DoLibPrestressedShapeSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            Domain.Library.DoLibPrestressedShapeSummary doLibPrestressedShapeSummary = new Domain.Library.DoLibPrestressedShapeSummary();

            // A payload of another type makes this cast throw InvalidCastException, so the failure
            // branch below is not reached for a wrong payload type.
            Payload.Library.AbwLibPsShapePayload libPsShapePayload = (Payload.Library.AbwLibPsShapePayload)payloadBase;

            if (!doLibPrestressedShapeSummary.Create(libPsShapePayload))
            {
                SysError.Add("Failed to create  DoLibPrestressedShapeSummary class in DoLibPrestressedShapeSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedShapeSummaryManager.gen.cs", 78);
                return null;
            }

            return doLibPrestressedShapeSummary;
        }

		#endregion

    }
}
