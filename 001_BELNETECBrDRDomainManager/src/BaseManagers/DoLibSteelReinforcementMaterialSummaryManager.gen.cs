/*
 * Defines the base for managers of steel reinforcement material summaries. Subclasses retrieve
 * summaries and raw payloads, one by id or all. The helper here turns one
 * AbwLibMatlStlReinfPayload into a summary object, or gives null on failure.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibSteelReinforcementMaterialSummaryManager : DoManagerBase
    {
        //
        // Manager methods that must be defined
        //
        public abstract DoLibSteelReinforcementMaterialSummary Retrieve(int iStlReinfId);
        public abstract IReadOnlyList<DoLibSteelReinforcementMaterialSummary> RetrieveAll();
        public abstract AbwLibMatlStlReinfPayload RetrievePayload(int iStlReinfId);
        public abstract IReadOnlyList<AbwLibMatlStlReinfPayload> RetrieveAllPayloads();

        /// <summary>
        /// Builds the summary directly from one payload, with no privilege check, hooks or payload
        /// cache.
        /// </summary>
        protected DoLibSteelReinforcementMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoLibSteelReinforcementMaterialSummary doLibSteelReinforcementMaterialSummary = new DoLibSteelReinforcementMaterialSummary();
            // Any payload type other than AbwLibMatlStlReinfPayload makes this cast throw
            // InvalidCastException.
            AbwLibMatlStlReinfPayload papLibMatlStlReinfPayload = (AbwLibMatlStlReinfPayload)payloadBase;

            // A failed Create on the summary is logged through SysError with the method name and
            // yields null, which callers must handle.
            if (!((IDoDataControlSummaryObject)doLibSteelReinforcementMaterialSummary).Create(papLibMatlStlReinfPayload))
            {
                SysError.Add("Failed to create  DoLibSteelReinforcementMaterialSummary class in DoLibSteelReinforcementMaterialSummaryManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            return doLibSteelReinforcementMaterialSummary;
        }
    }
}
