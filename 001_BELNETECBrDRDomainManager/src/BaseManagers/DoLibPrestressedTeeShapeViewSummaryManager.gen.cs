/*
 * Converts one tee-beam view payload into a summary object, while subclasses supply the full lists
 * of summaries and raw payloads. CreateDomainSummaryFromPayload casts the payload and lets the
 * summary's Create fill itself from it. If Create fails, it returns null after recording a
 * SysError message.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibPrestressedTeeShapeViewSummaryManager : DoManagerBase
    {
        #region Public Methods

        public abstract IReadOnlyList<Domain.General.DoLibPrestressedTeeShapeViewSummary> RetrieveAll();

        public abstract IReadOnlyList<Payload.General.AbwVLibPsTeeBeamPayload> RetrieveAllPayloads();
		
        #endregion

        #region Protected Methods

		protected Domain.General.DoLibPrestressedTeeShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            Domain.General.DoLibPrestressedTeeShapeViewSummary doLibPrestressedTeeShapeViewSummary = new Domain.General.DoLibPrestressedTeeShapeViewSummary();

            // Any other payload type makes this cast throw InvalidCastException instead of
            // reaching the failure branch below.
            Payload.General.AbwVLibPsTeeBeamPayload vLibPsTeeBeamPayload = (Payload.General.AbwVLibPsTeeBeamPayload)payloadBase;

            // The payload must be an AbwVLibPsTeeBeamPayload.
            if (!doLibPrestressedTeeShapeViewSummary.Create(vLibPsTeeBeamPayload))
            {
                SysError.Add("Failed to create  DoLibPrestressedTeeShapeViewSummary class in DoLibPrestressedTeeShapeViewSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedTeeShapeViewSummaryManager.gen.cs", 64);
                return null;
            }

            return doLibPrestressedTeeShapeViewSummary;
        }

		#endregion

    }
}
