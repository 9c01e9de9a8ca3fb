/*
 * Declares the read-only contract for load palette template summaries. Subclasses return summaries
 * or raw payloads, either by id or all at once, and can turn one payload into a summary object
 * with the shared helper. Nothing here creates, saves or deletes records.
 */
using System;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    public abstract class DoLoadPaletteTemplateSummaryManager : DoManagerBase
    {
        public abstract Domain.General.DoLoadPaletteTemplateSummary Retrieve(Int32 iLoadPaletteTemplateId);

        public abstract IReadOnlyList<Domain.General.DoLoadPaletteTemplateSummary> RetrieveAll();

        public abstract Payload.General.AbwLoadPaletteTemplatePayload RetrievePayload(Int32 iLoadPaletteTemplateId);

        public abstract IReadOnlyList<Payload.General.AbwLoadPaletteTemplatePayload> RetrieveAllPayloads();

        /// <summary>
        /// The payload is cast to AbwLoadPaletteTemplatePayload, so a payload of any other type
        /// throws InvalidCastException. If the summary's Create returns false, an error is logged
        /// and null is returned instead of a half-filled summary.
        /// </summary>
        protected Domain.General.DoLoadPaletteTemplateSummary CreateDomainSummaryFromPayload(Payload.PayloadBase payloadBase)
        {
            Domain.General.DoLoadPaletteTemplateSummary thisDomain = new Domain.General.DoLoadPaletteTemplateSummary();
            Payload.General.AbwLoadPaletteTemplatePayload thisPayload = (Payload.General.AbwLoadPaletteTemplatePayload)payloadBase;
            if (!((Domain.IDoDataControlSummaryObject)thisDomain).Create((Payload.PayloadBase)thisPayload))
            {
                BELNETEC.BrDR.Sys.Error.SysError.Add("Failed to create  DoLoadPaletteTemplateSummary class in DoLoadPaletteTemplateSummaryManager!");
                return null;
            }
            return thisDomain;
        }
    }
}
