/*
 * Defines the base for managers of structural steel material summaries. Subclasses retrieve
 * summaries or raw AbwLibMatlStlStructuralPayload records, one by id or all. The helper converts
 * one payload into a summary object, or gives null if that fails.
 */
using System.Collections.Generic;
using System.Reflection;

using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload;                               // For payload classes
using BELNETEC.BrDR.Payload.Library;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLibStructuralSteelMaterialSummaryManager : DoManagerBase
    {
        //
        // Manager methods that must be defined
        //
        public abstract DoLibStructuralSteelMaterialSummary Retrieve(int iStlStructuralId);
        public abstract IReadOnlyList<DoLibStructuralSteelMaterialSummary> RetrieveAll();
        public abstract AbwLibMatlStlStructuralPayload RetrievePayload(int iStlStructuralId);
        public abstract IReadOnlyList<AbwLibMatlStlStructuralPayload> RetrieveAllPayloads();

        /// <summary>
        /// Builds the summary straight from one payload; no privilege check, hooks or payload cache
        /// are involved.
        /// </summary>
        protected DoLibStructuralSteelMaterialSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            DoLibStructuralSteelMaterialSummary doLibStructuralSteelMaterialSummary = new DoLibStructuralSteelMaterialSummary();
            // Throws InvalidCastException if the payload is not an AbwLibMatlStlStructuralPayload.
            AbwLibMatlStlStructuralPayload papLibMatlStlStructuralPayload = (AbwLibMatlStlStructuralPayload)payloadBase;

            // On failure an error with the method name is logged and null returned, so callers
            // must check the result.
            if (!((IDoDataControlSummaryObject)doLibStructuralSteelMaterialSummary).Create(papLibMatlStlStructuralPayload))
            {
                SysError.Add("Failed to create  DoLibStructuralSteelMaterialSummary class in DoLibStructuralSteelMaterialSummaryManager!",
                    MethodBase.GetCurrentMethod().Name);
                return null;
            }

            return doLibStructuralSteelMaterialSummary;
        }
    }
}
