/*
 * Converts one prestressing bar payload into a summary object, while subclasses supply single and
 * full retrieval of summaries and raw payloads. CreateDomainSummaryFromPayload casts the payload
 * to AbwLibMatlPsBarPayload and lets the summary's Create load itself from it. If Create fails, it
 * returns null after recording a SysError message.
 */
using System.Collections.Generic;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibPrestressingBarMaterialSummaryManager : DoManagerBase
    {
        #region Public Methods

        public abstract Domain.Library.DoLibPrestressingBarMaterialSummary Retrieve(int iPsBarId);

        public abstract IReadOnlyList<Domain.Library.DoLibPrestressingBarMaterialSummary> RetrieveAll();

        public abstract Payload.Library.AbwLibMatlPsBarPayload RetrievePayload(int iPsBarId);

        public abstract IReadOnlyList<Payload.Library.AbwLibMatlPsBarPayload> RetrieveAllPayloads();
		
        #endregion

        #region Protected Methods

		protected Domain.Library.DoLibPrestressingBarMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            Domain.Library.DoLibPrestressingBarMaterialSummary doLibPrestressingBarMaterialSummary = new Domain.Library.DoLibPrestressingBarMaterialSummary();

            // A payload of another type makes this cast throw InvalidCastException, so a wrong
            // payload type never reaches the failure branch below.
            Payload.Library.AbwLibMatlPsBarPayload libMatlPsBarPayload = (Payload.Library.AbwLibMatlPsBarPayload)payloadBase;

            if (!doLibPrestressingBarMaterialSummary.Create(libMatlPsBarPayload))
            {
                SysError.Add("Failed to create  DoLibPrestressingBarMaterialSummary class in DoLibPrestressingBarMaterialSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibPrestressingBarMaterialSummaryManager.gen.cs", 78);
                return null;
            }

            return doLibPrestressingBarMaterialSummary;
        }

		#endregion

    }
}
