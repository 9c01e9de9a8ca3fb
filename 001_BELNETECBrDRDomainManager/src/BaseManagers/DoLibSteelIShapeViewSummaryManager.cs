using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.DatabaseLayer;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase;
using BELNETEC.BrDR.Payload.DatabaseLayer.SqlBase.Criteria;
using BELNETEC.BrDR.Sys.Error;
using PlusSoft.PlusBDI;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides properties and methods for managing the DoLibSteelIShapeView Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibSteelIShapeViewSummaryManager : DoManagerBase
    {
       /// <summary>
        /// Retrieves the collection of VLibStlIshapeViews Summaries in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibSteelIShapeViewSummary> RetrieveAll();

        /// <summary>
        /// Retrieves the collection of VLibStlIshapeView Payloads in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<AbwVLibStlIshapePayload> RetrieveAllPayloads();
        
        /// <summary>
        /// Create a  DoLibSteelIShapeViewSummary Domain Object from a Payload Object
        /// </summary>
        /// <returns>DoLibSteelIShapeViewSummary</returns>
        protected DoLibSteelIShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // Builds a summary from a single I-shape view payload.
            DoLibSteelIShapeViewSummary summary = new DoLibSteelIShapeViewSummary();
            // Any other payload type throws InvalidCastException here.
            AbwVLibStlIshapePayload payload = ((AbwVLibStlIshapePayload)payloadBase);

            if (!((IDoDataControlSummaryObject)summary).Create(payload))
            {
                SysError.Add("Failed to create " + " DoLibSteelIShapeViewSummary" + " class in " + "DoLibSteelIShapeViewSummaryManager" + "!", "CreateDomainSummaryFromPayload");
                return null;
            }

            return summary;

        }
    }
}
