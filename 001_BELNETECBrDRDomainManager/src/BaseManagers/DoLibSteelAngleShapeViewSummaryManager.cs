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
    /// Provides properties and methods for managing the DoLibSteelAngleShapeView Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibSteelAngleShapeViewSummaryManager : DoManagerBase
    {
       /// <summary>
        /// Retrieves the collection of VLibStlAngleViews Summaries in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibSteelAngleShapeViewSummary> RetrieveAll();

        /// <summary>
        /// Retrieves the collection of VLibStlAngleView Payloads in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<AbwVLibStlAnglePayload> RetrieveAllPayloads();
        
        /// <summary>
        /// Create a  DoLibSteelAngleShapeViewSummary Domain Object from a Payload Object
        /// </summary>
        /// <returns>DoLibSteelAngleShapeViewSummary</returns>
        protected DoLibSteelAngleShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // Builds a summary from a single angle view payload.
            DoLibSteelAngleShapeViewSummary summary = new DoLibSteelAngleShapeViewSummary();
            // Any other payload type throws InvalidCastException here.
            AbwVLibStlAnglePayload payload = ((AbwVLibStlAnglePayload)payloadBase);

            if (!((IDoDataControlSummaryObject)summary).Create(payload))
            {
                SysError.Add("Failed to create " + " DoLibSteelAngleShapeViewSummary" + " class in " + "DoLibSteelAngleShapeViewSummaryManager" + "!", "CreateDomainSummaryFromPayload");
                return null;
            }

            return summary;

        }
    }
}
