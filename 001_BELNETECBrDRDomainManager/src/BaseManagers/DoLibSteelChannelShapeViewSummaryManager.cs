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
    /// Provides properties and methods for managing the DoLibSteelChannelShapeView Domain Object
    ///  <para>This file contains the methods or functions that enable the manager class(es) to control the domain object(s).</para>
    /// </summary>
    public abstract class DoLibSteelChannelShapeViewSummaryManager : DoManagerBase
    {
       /// <summary>
        /// Retrieves the collection of VLibStlChannelViews Summaries in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<DoLibSteelChannelShapeViewSummary> RetrieveAll();

        /// <summary>
        /// Retrieves the collection of VLibStlChannelView Payloads in the Library
        /// </summary>
        /// <returns>List</returns>
        public abstract IReadOnlyList<AbwVLibStlChannelPayload> RetrieveAllPayloads();
        
        /// <summary>
        /// Create a  DoLibSteelChannelShapeViewSummary Domain Object from a Payload Object
        /// </summary>
        /// <returns>DoLibSteelChannelShapeViewSummary</returns>
        protected DoLibSteelChannelShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // Builds a summary from a single channel view payload.
            DoLibSteelChannelShapeViewSummary summary = new DoLibSteelChannelShapeViewSummary();
            // Any other payload type throws InvalidCastException here.
            AbwVLibStlChannelPayload payload = ((AbwVLibStlChannelPayload)payloadBase);

            if (!((IDoDataControlSummaryObject)summary).Create(payload))
            {
                SysError.Add("Failed to create " + " DoLibSteelChannelShapeViewSummary" + " class in " + "DoLibSteelChannelShapeViewSummaryManager" + "!", "CreateDomainSummaryFromPayload");
                return null;
            }

            return summary;

        }
    }
}
