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
    /// Provides a Do Lib welded wire reinforcement summary data manager class to interface domain object retrieval requests to summary payload repositories
    /// 
    /// Generated automatically from template file domain_manager_summary.cs.tt, do not make changes directly to this file - modify the template instead.
    /// </summary>
    public abstract class DoLibWeldedWireReinforcementSummaryManager : DoManagerBase
    {
        /// <summary>
        /// Retrieve a DoLibWeldedWireReinforcementSummary from the data store
        /// </summary>
        /// <param name="iWeldedWireId">The int iWeldedWireId.</param>
        /// <returns>DoLibWeldedWireReinforcementSummary</returns>
        public abstract DoLibWeldedWireReinforcementSummary Retrieve(int iWeldedWireId);


        /// <summary>
        /// Retrieve all DoLibWeldedWireReinforcementSummary from the data store
        /// </summary>
        /// <returns>List of DoLibWeldedWireReinforcementSummary</returns>
        public abstract IReadOnlyList<DoLibWeldedWireReinforcementSummary> RetrieveAll();


        /// <summary>
        /// Retrieve the AbwLibWeldedWireReinfPayload from the data store
        /// </summary>
        /// <param name="iWeldedWireId">A int iWeldedWireId key value representing the property to retrieve values for.</param>
        /// <returns>AbwLibWeldedWireReinfPayload</returns>
        public abstract AbwLibWeldedWireReinfPayload RetrievePayload(int iWeldedWireId); 


        /// <summary>
        /// Retrieve all AbwLibWeldedWireReinfPayload from the data store
        /// </summary>
        /// <returns>List of AbwLibWeldedWireReinfPayload</returns>
        public abstract IReadOnlyList<AbwLibWeldedWireReinfPayload> RetrieveAllPayloads();


        /// <summary>
        /// Create a DoLibWeldedWireReinforcementSummary from the specified payload.
        /// </summary>
        /// <param name="payloadBase">The payload base.</param>
        /// <returns>DoLibWeldedWireReinforcementSummary</returns>
        protected DoLibWeldedWireReinforcementSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // The summary is allocated before the cast, so a payload of the wrong type throws from
            // the cast rather than returning a value.
            DoLibWeldedWireReinforcementSummary summary = new DoLibWeldedWireReinforcementSummary();

            // cast the payload to specific type
            AbwLibWeldedWireReinfPayload libWeldedWireReinfPayload = (AbwLibWeldedWireReinfPayload)payloadBase;

            if (!((IDoDataControlSummaryObject)summary).Create(libWeldedWireReinfPayload))
            {
                SysError.Add("Failed to create  DoLibWeldedWireReinforcementSummary class in DoLibWeldedWireReinforcementSummaryManager!");
                return null;
            }

            return summary;
        }

    } // class DoLibWeldedWireReinforcementSummaryManager
}
