using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Services;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers 
{
    /// <summary>
    /// Provides a Do Lib weld material summary data manager class to interface domain object retrieval requests to summary payload repositories
    /// 
    /// Generated automatically from template file domain_manager_summary.cs.tt, do not make changes directly to this file - modify the template instead.
    /// </summary>
    public abstract class DoLibWeldMaterialSummaryManager : DoManagerBase
    {
        /// <summary>
        /// Retrieve a DoLibWeldMaterialSummary from the data store
        /// </summary>
        /// <param name="iLibMatlWeldId">The int iLibMatlWeldId.</param>
        /// <returns>DoLibWeldMaterialSummary</returns>
        public abstract DoLibWeldMaterialSummary Retrieve(int iLibMatlWeldId);


        /// <summary>
        /// Retrieve all DoLibWeldMaterialSummary from the data store
        /// </summary>
        /// <returns>List of DoLibWeldMaterialSummary</returns>
        public abstract IReadOnlyList<DoLibWeldMaterialSummary> RetrieveAll();


        /// <summary>
        /// Retrieve the AbwLibMatlWeldPayload from the data store
        /// </summary>
        /// <param name="iLibMatlWeldId">A int iLibMatlWeldId key value representing the property to retrieve values for.</param>
        /// <returns>AbwLibMatlWeldPayload</returns>
        public abstract AbwLibMatlWeldPayload RetrievePayload(int iLibMatlWeldId); 


        /// <summary>
        /// Retrieve all AbwLibMatlWeldPayload from the data store
        /// </summary>
        /// <returns>List of AbwLibMatlWeldPayload</returns>
        public abstract IReadOnlyList<AbwLibMatlWeldPayload> RetrieveAllPayloads();


        /// <summary>
        /// Create a DoLibWeldMaterialSummary from the specified payload.
        /// </summary>
        /// <param name="payloadBase">The payload base.</param>
        /// <returns>DoLibWeldMaterialSummary</returns>
        protected DoLibWeldMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // The summary is created first; a payload of the wrong type still throws from the cast
            // below.
            DoLibWeldMaterialSummary summary = new DoLibWeldMaterialSummary();

            // cast the payload to specific type
            AbwLibMatlWeldPayload libMatlWeldPayload = (AbwLibMatlWeldPayload)payloadBase;

            if (!((IDoDataControlSummaryObject)summary).Create(libMatlWeldPayload))
            {
                SysError.Add("Failed to create  DoLibWeldMaterialSummary class in DoLibWeldMaterialSummaryManager!");
                return null;
            }

            return summary;
        }

    } // class DoLibWeldMaterialSummaryManager
}
