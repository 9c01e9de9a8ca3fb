using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Services;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers 
{
    /// <summary>
    /// Provides a Do load combination setting template summary data manager class to interface domain object retrieval requests to summary payload repositories
    /// 
    /// Generated automatically from template file domain_manager_summary.cs.tt, do not make changes directly to this file - modify the template instead.
    /// </summary>
    public abstract class DoLoadCombinationSettingTemplateSummaryManager : DoManagerBase
    {
        /// <summary>
        /// Retrieve a DoLoadCombinationSettingTemplateSummary from the data store
        /// </summary>
        /// <param name="iLoadComboTemplateId">The int iLoadComboTemplateId.</param>
        /// <returns>DoLoadCombinationSettingTemplateSummary</returns>
        public abstract DoLoadCombinationSettingTemplateSummary Retrieve(int iLoadComboTemplateId);


        /// <summary>
        /// Retrieve all DoLoadCombinationSettingTemplateSummary from the data store
        /// </summary>
        /// <returns>List of DoLoadCombinationSettingTemplateSummary</returns>
        public abstract IReadOnlyList<DoLoadCombinationSettingTemplateSummary> RetrieveAll();


        /// <summary>
        /// Retrieve the AbwLoadcomboSettingTemplatePayload from the data store
        /// </summary>
        /// <param name="iLoadComboTemplateId">A int iLoadComboTemplateId key value representing the property to retrieve values for.</param>
        /// <returns>AbwLoadcomboSettingTemplatePayload</returns>
        public abstract AbwLoadcomboSettingTemplatePayload RetrievePayload(int iLoadComboTemplateId); 


        /// <summary>
        /// Retrieve all AbwLoadcomboSettingTemplatePayload from the data store
        /// </summary>
        /// <returns>List of AbwLoadcomboSettingTemplatePayload</returns>
        public abstract IReadOnlyList<AbwLoadcomboSettingTemplatePayload> RetrieveAllPayloads();


        /// <summary>
        /// Create a DoLoadCombinationSettingTemplateSummary from the specified payload.
        /// </summary>
        /// <param name="payloadBase">The payload base.</param>
        /// <returns>DoLoadCombinationSettingTemplateSummary</returns>
        protected DoLoadCombinationSettingTemplateSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // The summary exists before the cast; a payload of the wrong type throws instead of
            // returning.
            DoLoadCombinationSettingTemplateSummary summary = new DoLoadCombinationSettingTemplateSummary();

            // cast the payload to specific type
            AbwLoadcomboSettingTemplatePayload loadcomboSettingTemplatePayload = (AbwLoadcomboSettingTemplatePayload)payloadBase;

            if (!((IDoDataControlSummaryObject)summary).Create(loadcomboSettingTemplatePayload))
            {
                SysError.Add("Failed to create  DoLoadCombinationSettingTemplateSummary class in DoLoadCombinationSettingTemplateSummaryManager!");
                return null;
            }

            return summary;
        }

    } // class DoLoadCombinationSettingTemplateSummaryManager
}
