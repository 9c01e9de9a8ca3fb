/*
 * Defines the base for managers of steel railing summaries. Subclasses retrieve summaries or raw
 * payloads, either one by id or all of them. CreateDomainSummaryFromPayload turns one payload into
 * a summary object, or gives null if that fails.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibSteelRailingSummaryManager : DoManagerBase
    {
        //
        // Manager methods that must be defined
        //
        public abstract DoLibSteelRailingSummary Retrieve(int iStlRailingId);
        public abstract IReadOnlyList<DoLibSteelRailingSummary> RetrieveAll();
        public abstract AbwLibStlRailingPayload RetrievePayload(int iStlRailingId);
        public abstract IReadOnlyList<AbwLibStlRailingPayload> RetrieveAllPayloads();

        /// <summary>
        /// Wraps one payload in a new summary; no privilege check or hooks are involved, unlike the
        /// full manager's Create.
        /// </summary>
        protected DoLibSteelRailingSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoLibSteelRailingSummary doLibSteelRailingSummary = new DoLibSteelRailingSummary();
            // The payload must be an AbwLibStlRailingPayload, or the cast throws
            // InvalidCastException.
            AbwLibStlRailingPayload papLibStlRailingPayload = (AbwLibStlRailingPayload)payloadBase;

            // If the summary's Create fails, an error is recorded and null is returned, so callers
            // must check for null.
            if (!((IDoDataControlSummaryObject)doLibSteelRailingSummary).Create(papLibStlRailingPayload))
            {
                SysError.Add("Failed to create  DoLibSteelRailingSummary class in DoLibSteelRailingSummaryManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            return doLibSteelRailingSummary;
        }
    }
}
