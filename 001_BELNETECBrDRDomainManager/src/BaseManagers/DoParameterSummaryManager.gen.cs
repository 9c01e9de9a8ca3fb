/*
 * Declares parameter lookups that return either summary objects or raw parameter payloads, and
 * converts a single payload into a summary. Unlike the full-object managers, the conversion takes
 * a payload rather than a payload cache and does no service or relationship wiring after the
 * create call.
 */
#region

using System.Collections.Generic;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

#endregion

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    // ReSharper disable once InconsistentNaming

    public abstract class DoParameterSummaryManager : DoManagerBase
    {
        #region Methods

        /// <summary>
        /// This export entry point is separate from RetrieveAllPayloads; any difference in which
        /// rows each returns lies in the subclass.
        /// </summary>
        public abstract IReadOnlyList<AbwParameterPayload> RetrieveAllPayloadsForSystemExport();

        public abstract DoParameterSummary Retrieve(int iParameterId);

        public abstract IReadOnlyList<DoParameterSummary> RetrieveAll();

        public abstract AbwParameterPayload RetrievePayload(int iParameterId);

        public abstract IReadOnlyList<AbwParameterPayload> RetrieveAllPayloads();

        protected DoParameterSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoParameterSummary parameterSummary = new DoParameterSummary();
            // Any payload other than AbwParameterPayload makes this cast throw; a null payload
            // passes the cast unchanged.
            AbwParameterPayload parameterPayload = (AbwParameterPayload) payloadBase;
            // A failed create is logged and null is returned instead of a half filled summary.
            if (!((IDoDataControlSummaryObject) parameterSummary).Create(parameterPayload))
            {
                SysError.Add("Failed to create  DoParameterSummary class in DoParameterSummaryManager!",
                    "CreateDomainSummaryFromPayload", sourceFilePath, GetLineNumber());
                return null;
            }
    
            return parameterSummary;
        }
        
        #endregion
    }
}
