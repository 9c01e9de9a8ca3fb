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
    /// BaseManager for DomainObject=DoLibBoltSummary
    /// </summary>
    public abstract class DoLibBoltSummaryManager : DoManagerBase
    {
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoLibBoltSummary from the database for the given iLibBoltId
        /// </summary>
        /// <param name="iLibBoltId">Id for the payload</param>
        /// <returns>DoLibBoltSummary or null</returns>
        public abstract DoLibBoltSummary Retrieve(Int32 iLibBoltId);

        /// <summary>
        /// Retrieves all DoLibBoltSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoLibBoltSummary}</returns>
        public abstract IReadOnlyList<DoLibBoltSummary> RetrieveAll();

        /// <summary>
        /// Retrieves a DoLibBoltSummary from the database for the given iLibBoltId
        /// </summary>
        /// <param name="iLibBoltId">Id for the payload</param>
        /// <returns>AbwLibBoltPayload or null</returns>
        public abstract AbwLibBoltPayload RetrievePayload(Int32 iLibBoltId);

        /// <summary>
        /// Retrieves all DoLibBoltSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{AbwLibBoltPayload}</returns>
        public abstract IReadOnlyList<AbwLibBoltPayload> RetrieveAllPayloads();
        #endregion
        
        #region CreateDomainSummaryFromPayload

        /// <summary>
        /// Create a DomainSummary from the payload
        /// </summary>
        /// <param name="payloadBase">The Payload Base</param>
        /// <returns>DoLibBoltSummary or null</returns>
        protected DoLibBoltSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // domain class
            DoLibBoltSummary doLibBoltSummary = new DoLibBoltSummary();
            
            // payload class
            AbwLibBoltPayload payload = (AbwLibBoltPayload)payloadBase;
            
            // Create from the payload
            if (!((IDoDataControlSummaryObject)doLibBoltSummary).Create(payload))
            {
                // The failure is logged and null is returned.
                SysError.Add("Failed to create  DoLibBoltSummary class in DoLibBoltSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibBoltSummaryManager.gen.cs");
                return null;
            }

            // Create succeeded; the summary is filled.
            return doLibBoltSummary;
        }

        #endregion
        
       
    }
}
