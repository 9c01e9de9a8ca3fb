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
    /// BaseManager for DomainObject=DoLibConcreteMaterialSummary
    /// </summary>
    public abstract class DoLibConcreteMaterialSummaryManager : DoManagerBase
    {
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoLibConcreteMaterialSummary from the database for the given iConcId
        /// </summary>
        /// <param name="iConcId">Id for the payload</param>
        /// <returns>DoLibConcreteMaterialSummary or null</returns>
        public abstract DoLibConcreteMaterialSummary Retrieve(Int32 iConcId);

        /// <summary>
        /// Retrieves all DoLibConcreteMaterialSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoLibConcreteMaterialSummary}</returns>
        public abstract IReadOnlyList<DoLibConcreteMaterialSummary> RetrieveAll();

        /// <summary>
        /// Retrieves a DoLibConcreteMaterialSummary from the database for the given iConcId
        /// </summary>
        /// <param name="iConcId">Id for the payload</param>
        /// <returns>AbwLibMatlConcPayload or null</returns>
        public abstract AbwLibMatlConcPayload RetrievePayload(Int32 iConcId);

        /// <summary>
        /// Retrieves all DoLibConcreteMaterialSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{AbwLibMatlConcPayload}</returns>
        public abstract IReadOnlyList<AbwLibMatlConcPayload> RetrieveAllPayloads();
        #endregion
        
        #region CreateDomainSummaryFromPayload

        /// <summary>
        /// Create a DomainSummary from the payload
        /// </summary>
        /// <param name="payloadBase">The Payload Base</param>
        /// <returns>DoLibConcreteMaterialSummary or null</returns>
        protected DoLibConcreteMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // domain class
            DoLibConcreteMaterialSummary doLibConcreteMaterialSummary = new DoLibConcreteMaterialSummary();
            
            // payload class
            AbwLibMatlConcPayload payload = (AbwLibMatlConcPayload)payloadBase;
            
            // Create from the payload
            if (!((IDoDataControlSummaryObject)doLibConcreteMaterialSummary).Create(payload))
            {
                SysError.Add("Failed to create  DoLibConcreteMaterialSummary class in DoLibConcreteMaterialSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteMaterialSummaryManager.gen.cs");
                return null;
            }

            return doLibConcreteMaterialSummary;
        }

        #endregion
        
       
    }
}
