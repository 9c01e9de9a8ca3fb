/*
 * Defines the base for managers of tee shape view summaries. Subclasses list all summaries or all
 * raw AbwVLibStlStructTeePayload records; there is no retrieval by id. The helper wraps one
 * payload in a summary object, or gives null on failure.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibSteelStructuralTeeShapeViewSummaryManager : DoManagerBase
    {
        //
        // Manager methods that must be defined
        //
        public abstract IReadOnlyList<DoLibSteelStructuralTeeShapeViewSummary> RetrieveAll();
        public abstract IReadOnlyList<AbwVLibStlStructTeePayload> RetrieveAllPayloads();

        /// <summary>
        /// Creates a summary from a single payload, with no security check or hooks.
        /// </summary>
        protected DoLibSteelStructuralTeeShapeViewSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoLibSteelStructuralTeeShapeViewSummary doLibSteelStructuralTeeShapeViewSummary = new DoLibSteelStructuralTeeShapeViewSummary();
            // Any payload other than an AbwVLibStlStructTeePayload makes the cast throw
            // InvalidCastException.
            AbwVLibStlStructTeePayload papVLibStlStructTeePayload = (AbwVLibStlStructTeePayload)payloadBase;

            // A failed Create on the summary is logged and yields null instead of a partly built
            // summary.
            if (!((IDoDataControlSummaryObject)doLibSteelStructuralTeeShapeViewSummary).Create(papVLibStlStructTeePayload))
            {
                SysError.Add("Failed to create  DoLibSteelStructuralTeeShapeViewSummary class in DoLibSteelStructuralTeeShapeViewSummaryManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            return doLibSteelStructuralTeeShapeViewSummary;
        }
    }
}
