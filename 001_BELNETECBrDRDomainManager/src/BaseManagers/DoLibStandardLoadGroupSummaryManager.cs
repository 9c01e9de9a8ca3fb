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
    /// Provides properties and methods for managing the DoLibStandardLoadGroup Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibStandardLoadGroupSummaryManager : DoManagerBase
    {
        /// <summary>
        /// Retrieves a database representation of the standard LoadGroup  based on its id
        /// </summary>
        /// <returns>DoLibStandardLoadGroupSummary</returns>
        public abstract DoLibStandardLoadGroupSummary Retrieve(int iLoadGroupId);

        /// <summary>
        /// Retrieves the collection of Standard LoadGroups Summaries in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibStandardLoadGroupSummary> RetrieveAll();

        /// <summary>
        /// Retrieves a standard LoadGroup Payload based on its id
        /// </summary>
        /// <param name="iLoadGroupId">int</param>
        /// <returns>AbwLibStandardLoadGroupPayload</returns>
        public abstract AbwLibStandardLoadGroupPayload RetrievePayload(int iLoadGroupId);

        /// <summary>
        /// Retrieves the collection of Standard LoadGroup Payloads in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<AbwLibStandardLoadGroupPayload> RetrieveAllPayloads();
        
        /// <summary>
        /// Create a  DoLibStandardLoadGroupSummary Domain Object from a Payload Object
        /// </summary>
        /// <returns>DoLibStandardLoadGroupSummary</returns>
        protected DoLibStandardLoadGroupSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // Builds a lightweight summary from a single payload, with no payload cache.
            DoLibStandardLoadGroupSummary summary = new DoLibStandardLoadGroupSummary();
            AbwLibStandardLoadGroupPayload payload = ((AbwLibStandardLoadGroupPayload)payloadBase);

            // A payload of another type throws InvalidCastException on the cast above rather than
            // reaching this check.
            if (!((IDoDataControlSummaryObject)summary).Create(payload))
            {
                SysError.Add("Failed to create " + " DoLibStandardLoadGroupSummary" + " class in " + "DoLibStandardLoadGroupSummaryManager" + "!", "CreateDomainSummaryFromPayload");
                return null;
            }

            return summary;

        }
    }
}
