/*
 * Defines the base for managers of steel shape summaries. Subclasses fetch summaries or raw
 * AbwLibStlShapePayload records, one by id or all. CreateDomainSummaryFromPayload wraps one
 * payload in a summary, or gives null on failure.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibSteelShapeSummaryManager : DoManagerBase
    {
        //
        // Manager methods that must be defined
        //
        public abstract DoLibSteelShapeSummary Retrieve(int iStlShapeId);
        public abstract IReadOnlyList<DoLibSteelShapeSummary> RetrieveAll();
        public abstract AbwLibStlShapePayload RetrievePayload(int iStlShapeId);
        public abstract IReadOnlyList<AbwLibStlShapePayload> RetrieveAllPayloads();

        /// <summary>
        /// Builds a summary from one payload, with no security check or hooks.
        /// </summary>
        protected DoLibSteelShapeSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoLibSteelShapeSummary doLibSteelShapeSummary = new DoLibSteelShapeSummary();
            // The cast throws InvalidCastException if the payload is not an AbwLibStlShapePayload.
            AbwLibStlShapePayload papLibStlShapePayload = (AbwLibStlShapePayload)payloadBase;

            // If the summary cannot be created from the payload, an error is logged and null
            // returned instead of a half-built summary.
            if (!((IDoDataControlSummaryObject)doLibSteelShapeSummary).Create(papLibStlShapePayload))
            {
                SysError.Add("Failed to create  DoLibSteelShapeSummary class in DoLibSteelShapeSummaryManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            return doLibSteelShapeSummary;
        }
    }
}
