/*
 * Declares the read-only contract for analysis module component summaries, keyed by a String GUID.
 * Subclasses return summaries or raw payloads, one at a time or all together, and can turn a
 * single payload into a summary with the shared helper. There is no create, save or delete here.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoSysAnalysisModuleComponentSummaryManager : DoManagerBase
    {
        public abstract Domain.Sys.DoSysAnalysisModuleComponentSummary Retrieve(String sComponentGuid);

        public abstract IReadOnlyList<Domain.Sys.DoSysAnalysisModuleComponentSummary> RetrieveAll();

        public abstract Payload.Sys.AbwSysAnalModuleComponentPayload RetrievePayload(String sComponentGuid);

        public abstract IReadOnlyList<Payload.Sys.AbwSysAnalModuleComponentPayload> RetrieveAllPayloads();

        /// <summary>
        /// The payload is cast to AbwSysAnalModuleComponentPayload, so any other payload type
        /// throws InvalidCastException. If the summary's Create returns false, the failure is
        /// logged and null is returned.
        /// </summary>
        protected Domain.Sys.DoSysAnalysisModuleComponentSummary CreateDomainSummaryFromPayload(Payload.PayloadBase payloadBase)
        {
            Domain.Sys.DoSysAnalysisModuleComponentSummary thisDomain = new Domain.Sys.DoSysAnalysisModuleComponentSummary();
            Payload.Sys.AbwSysAnalModuleComponentPayload thisPayload = (Payload.Sys.AbwSysAnalModuleComponentPayload)payloadBase;
            if (!((Domain.IDoDataControlSummaryObject)thisDomain).Create((Payload.PayloadBase)thisPayload))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create  DoSysAnalysisModuleComponentSummary class in DoSysAnalysisModuleComponentSummaryManager!");
                return null;
            }
            return thisDomain;
        }
    }
}
