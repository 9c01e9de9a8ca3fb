using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.DatabaseLayer;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase.Criteria;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Sys.Error;
using PlusSoft.PlusBDI;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides properties and methods for managing the DoLibSpecification Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibSpecificationSummaryManager : DoManagerBase
    {
        /// <summary>
        /// Retrieves a database representation of the specification  based on its id
        /// </summary>
        /// <returns>DoLibSpecificationSummary</returns>
        public abstract DoLibSpecificationSummary Retrieve(int iSpecId);

        /// <summary>
        /// Retrieves the collection of Specifications Summaries in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibSpecificationSummary> RetrieveAll();

        /// <summary>
        /// Retrieves a specification Payload based on its id
        /// </summary>
        /// <param name="iSpecId">int</param>
        /// <returns>AbwLibSpecPayload</returns>
        public abstract AbwLibSpecPayload RetrievePayload(int iSpecId);

        /// <summary>
        /// Retrieves the collection of Specification Payloads in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<AbwLibSpecPayload> RetrieveAllPayloads();
        
        /// <summary>
        /// Create a  DoLibSpecificationSummary Domain Object from a Payload Object
        /// </summary>
        /// <returns>DoLibSpecificationSummary</returns>
        protected DoLibSpecificationSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // Builds a lightweight summary from a single payload, with no payload cache.
            DoLibSpecificationSummary summary = new DoLibSpecificationSummary();
            AbwLibSpecPayload payload = ((AbwLibSpecPayload)payloadBase);

            // A payload of another type throws InvalidCastException on the cast above rather than
            // reaching this check.
            if (!((IDoDataControlSummaryObject)summary).Create(payload))
            {
                SysError.Add("Failed to create " + " DoLibSpecificationSummary" + " class in " + "DoLibSpecificationSummaryManager" + "!", "CreateDomainSummaryFromPayload");
                return null;
            }

            return summary;

        }
    }
}
