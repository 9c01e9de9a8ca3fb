/*
 * Converts one U-beam view payload into a summary object, while subclasses supply the full lists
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
    public abstract class DoLibPrestressedUShapeViewSummaryManager : DoManagerBase
    {
        #region Public Methods

        public abstract IReadOnlyList<Domain.General.DoLibPrestressedUShapeViewSummary> RetrieveAll();

        public abstract IReadOnlyList<Payload.General.AbwVLibPsUbeamPayload> RetrieveAllPayloads();
		
        #endregion

        #region Protected Methods

		protected Domain.General.DoLibPrestressedUShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            Domain.General.DoLibPrestressedUShapeViewSummary doLibPrestressedUShapeViewSummary = new Domain.General.DoLibPrestressedUShapeViewSummary();

            // Any other payload type makes this cast throw InvalidCastException instead of
            // reaching the failure branch below.
            Payload.General.AbwVLibPsUbeamPayload vLibPsUbeamPayload = (Payload.General.AbwVLibPsUbeamPayload)payloadBase;

            // The payload must be an AbwVLibPsUbeamPayload.
            if (!doLibPrestressedUShapeViewSummary.Create(vLibPsUbeamPayload))
            {
                SysError.Add("Failed to create  DoLibPrestressedUShapeViewSummary class in DoLibPrestressedUShapeViewSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressedUShapeViewSummaryManager.gen.cs", 64);
                return null;
            }

            return doLibPrestressedUShapeViewSummary;
        }

		#endregion

    }
}
