using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// BaseManager for DomainObject=DoLibConcreteRailingSummary
    /// </summary>
    public abstract class DoLibConcreteRailingSummaryManager : DoManagerBase
    {
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoLibConcreteRailingSummary from the database for the given iConcRailingId
        /// </summary>
        /// <param name="iConcRailingId">Id for the payload</param>
        /// <returns>DoLibConcreteRailingSummary or null</returns>
        public abstract DoLibConcreteRailingSummary Retrieve(Int32 iConcRailingId);

        /// <summary>
        /// Retrieves all DoLibConcreteRailingSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoLibConcreteRailingSummary}</returns>
        public abstract IReadOnlyList<DoLibConcreteRailingSummary> RetrieveAll();

        /// <summary>
        /// Retrieves a DoLibConcreteRailingSummary from the database for the given iConcRailingId
        /// </summary>
        /// <param name="iConcRailingId">Id for the payload</param>
        /// <returns>AbwLibConcRailingPayload or null</returns>
        public abstract AbwLibConcRailingPayload RetrievePayload(Int32 iConcRailingId);

        /// <summary>
        /// Retrieves all DoLibConcreteRailingSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{AbwLibConcRailingPayload}</returns>
        public abstract IReadOnlyList<AbwLibConcRailingPayload> RetrieveAllPayloads();
        #endregion
        
        #region CreateDomainSummaryFromPayload

        /// <summary>
        /// Create a DomainSummary from the payload
        /// </summary>
        /// <param name="payloadBase">The Payload Base</param>
        /// <returns>DoLibConcreteRailingSummary or null</returns>
        protected DoLibConcreteRailingSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // domain class
            DoLibConcreteRailingSummary doLibConcreteRailingSummary = new DoLibConcreteRailingSummary();
            
            // payload class
            AbwLibConcRailingPayload payload = (AbwLibConcRailingPayload)payloadBase;
            
            // Create from the payload
            if (!((IDoDataControlSummaryObject)doLibConcreteRailingSummary).Create(payload))
            {
                // The cast above throws InvalidCastException for any payload that is not an
                // AbwLibConcRailingPayload.
                SysError.Add("Failed to create  DoLibConcreteRailingSummary class in DoLibConcreteRailingSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteRailingSummaryManager.gen.cs");
                return null;
            }

            return doLibConcreteRailingSummary;
        }

        #endregion
        
       
    }
}
