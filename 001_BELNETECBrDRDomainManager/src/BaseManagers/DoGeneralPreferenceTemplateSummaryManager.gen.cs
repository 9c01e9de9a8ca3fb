using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Repository;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// BaseManager for DomainObject=DoGeneralPreferenceTemplateSummary
    /// </summary>
    public abstract class DoGeneralPreferenceTemplateSummaryManager : DoManagerBase
    {
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoGeneralPreferenceTemplateSummary from the database for the given iGenprefTemplateId
        /// </summary>
        /// <param name="iGenprefTemplateId">Id for the payload</param>
        /// <returns>DoGeneralPreferenceTemplateSummary or null</returns>
        public abstract DoGeneralPreferenceTemplateSummary Retrieve(Int32 iGenprefTemplateId);

        /// <summary>
        /// Retrieves all DoGeneralPreferenceTemplateSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoGeneralPreferenceTemplateSummary}</returns>
        public abstract IReadOnlyList<DoGeneralPreferenceTemplateSummary> RetrieveAll();

        /// <summary>
        /// Retrieves a DoGeneralPreferenceTemplateSummary from the database for the given iGenprefTemplateId
        /// </summary>
        /// <param name="iGenprefTemplateId">Id for the payload</param>
        /// <returns>AbwGenprefTemplatePayload or null</returns>
        public abstract AbwGenprefTemplatePayload RetrievePayload(Int32 iGenprefTemplateId);

        /// <summary>
        /// Retrieves all DoGeneralPreferenceTemplateSummary's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{AbwGenprefTemplatePayload}</returns>
        public abstract IReadOnlyList<AbwGenprefTemplatePayload> RetrieveAllPayloads();
        #endregion
        
        #region CreateDomainSummaryFromPayload

        /// <summary>
        /// Create a DomainSummary from the payload
        /// </summary>
        /// <param name="payloadBase">The Payload Base</param>
        /// <returns>DoGeneralPreferenceTemplateSummary or null</returns>
        protected DoGeneralPreferenceTemplateSummary CreateDomainSummaryFromPayload(PayloadBase payloadBase)
        {
            // domain class
            DoGeneralPreferenceTemplateSummary doGeneralPreferenceTemplateSummary = new DoGeneralPreferenceTemplateSummary();
            
            // payload class
            AbwGenprefTemplatePayload payload = (AbwGenprefTemplatePayload)payloadBase;
            
            // Create from the payload
            if (!((IDoDataControlSummaryObject)doGeneralPreferenceTemplateSummary).Create(payload))
            {
                SysError.Add("Failed to create  DoGeneralPreferenceTemplateSummary class in DoGeneralPreferenceTemplateSummaryManager!", "CreateDomainSummaryFromPayload", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGeneralPreferenceTemplateSummaryManager.gen.cs");
                return null;
            }

            return doGeneralPreferenceTemplateSummary;
        }

        #endregion
        
       
    }
}
