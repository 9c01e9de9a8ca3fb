/*
 * Declares read access to bridge explorer columns, either as summaries or as raw payloads, and
 * converts one payload into a summary object. The conversion only calls the summary create method.
 * It has no external reference service or relationship wiring as the full column manager has, and
 * a failed create is logged and returns null.
 */
#region

using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Load;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoSysBridgeExplorerColumnSummaryManager : DoManagerBase
    {
        #region Methods

        /// <summary>
        /// Unlike the full manager's custom agency lookup, this one returns raw payloads, not
        /// domain objects.
        /// </summary>
        public abstract IReadOnlyList<AbwSysBridgeExplorerColumnPayload> RetrieveAllPayloadsWhereCustomAgencyColumns();

        public abstract DoSysBridgeExplorerColumnSummary Retrieve(int iColumnId);

        public abstract IReadOnlyList<DoSysBridgeExplorerColumnSummary> RetrieveAll();

        /// <summary>
        /// This single-row payload lookup by column id sits alongside Retrieve, which returns the
        /// summary form.
        /// </summary>
        public abstract AbwSysBridgeExplorerColumnPayload RetrievePayload(int iColumnId);

        public abstract IReadOnlyList<AbwSysBridgeExplorerColumnPayload> RetrieveAllPayloads();

        protected DoSysBridgeExplorerColumnSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoSysBridgeExplorerColumnSummary sysBridgeExplorerColumnSummary = new DoSysBridgeExplorerColumnSummary();
            // The cast throws for any other payload type; a null payload reaches the create call
            // as null.
            AbwSysBridgeExplorerColumnPayload sysBridgeExplorerColumnPayload = (AbwSysBridgeExplorerColumnPayload) payloadBase;
            if (!((IDoDataControlSummaryObject) sysBridgeExplorerColumnSummary).Create(sysBridgeExplorerColumnPayload))
            {
                SysError.Add("Failed to create  DoSysBridgeExplorerColumnSummary class in DoSysBridgeExplorerColumnSummaryManager!",
                    "CreateDomainSummaryFromPayload", sourceFilePath, GetLineNumber());
                return null;
            }
    
            return sysBridgeExplorerColumnSummary;
        }
        
        #endregion
    }
}
