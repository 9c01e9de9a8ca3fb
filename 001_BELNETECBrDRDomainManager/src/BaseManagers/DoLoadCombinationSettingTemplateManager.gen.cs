using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Payload.Services;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.General; 
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides base Do load combination setting template manager class to provide the data layer interface common across all implementations.
    /// The application will reference the DoLoadCombinationSettingTemplateManager for all DoLoadCombinationSettingTemplate data management actions such as create, read and save.
    /// This is a consistent data management approach.  
    /// </summary>
    public abstract class DoLoadCombinationSettingTemplateManager : DoManagerBase
    {

        /// <summary>
        /// Retrieve a DoLoadCombinationSettingTemplate with the specified parameters
        /// </summary>
        /// <param name="iLoadComboTemplateId">The int iLoadComboTemplateId.</param>
        /// <returns>DoLoadCombinationSettingTemplate</returns>
        public abstract DoLoadCombinationSettingTemplate Retrieve(int iLoadComboTemplateId);

        /// <summary>
        /// Retrieve a DoLoadCombinationSettingTemplate with the specified parameters
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <returns>DoLoadCombinationSettingTemplate</returns>
        public abstract DoLoadCombinationSettingTemplate RetrieveByName(String sName);

        /// <summary>
        /// Retrieve all DoLoadCombinationSettingTemplate from the data store
        /// </summary>
        /// <returns>List of DoLoadCombinationSettingTemplate</returns>
        public abstract IReadOnlyList<DoLoadCombinationSettingTemplate> RetrieveAll();

        /// <summary>
        /// Save DoLoadCombinationSettingTemplate to the data store
        /// </summary>
        /// <param name="doLoadCombinationSettingTemplate">The DoLoadCombinationSettingTemplate.</param>
        /// <returns>True if successful</returns>
        public abstract bool Save(DoLoadCombinationSettingTemplate doLoadCombinationSettingTemplate);

        /// <summary>
        /// Delete DoLoadCombinationSettingTemplate from the data store
        /// </summary>
        /// <param name="iLoadComboTemplateId">The int iLoadComboTemplateId.</param>
        /// <returns>True if successful</returns>
        public abstract bool Delete(int iLoadComboTemplateId);


        /// <summary>
        /// Is Unique Name.
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <returns>True if unique</returns>
        public abstract bool IsUniqueName(String sName);


        /// <summary>
        /// Is Unique Name.
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <param name="iLoadComboTemplateId">The int iLoadComboTemplateId.</param>
        /// <returns>True if unique</returns>
        public abstract bool IsUniqueName(String sName, int iLoadComboTemplateId);


        /// <summary>
        /// Find Unique Name.
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <param name="doLoadCombinationSettingTemplate">The DoLoadCombinationSettingTemplate.</param>
        /// <returns>Returns a unique name.</returns>
        public abstract String FindUniqueName(String sName, DoLoadCombinationSettingTemplate doLoadCombinationSettingTemplate);


        /// <summary>
        /// Create a new DoLoadCombinationSettingTemplate domain object from scratch
        /// </summary>
        /// <returns>DoLoadCombinationSettingTemplate domain object.</returns>
        public DoLoadCombinationSettingTemplate Create()
        {
            // pre create call to do pre create validation and such
            if (!this.PreCreate())
            {
                // Unlike the library managers, this Create checks no user privilege; PreCreate is
                // the first gate, and it logs its own reason when it fails.
                return null;
            }

            // instantiate and populate the payload cache with the required data payloads
            AbwLoadcomboSettingTemplatePayloadCache loadcomboSettingTemplatePayloadCache = new AbwLoadcomboSettingTemplatePayloadCache();
            // The cache has to supply the primary record that CreateNew reads as the current
            // entry.
            if (!this.PostCreatePayloadCache(loadcomboSettingTemplatePayloadCache))
            {
                return null;
            }

            // create new doLoadCombinationSettingTemplate from the primary payload, which in this case is LoadcomboSettingTemplatePayload
            DoLoadCombinationSettingTemplate doLoadCombinationSettingTemplate = new DoLoadCombinationSettingTemplate();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLoadCombinationSettingTemplate;
            // CreateNew builds an unsaved object; CreateDomainFromPayloadCache loads stored data
            // through Create instead.
            if (!dataObject.CreateNew(loadcomboSettingTemplatePayloadCache, loadcomboSettingTemplatePayloadCache.LoadcomboSettingTemplatePayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLoadCombinationSettingTemplate class in DoLoadCombinationSettingTemplateManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            // The order matters: the reference service is set, the map populated, and then
            // relationships are created from that map.
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // call post create new early method of the data object
            if (!dataObject.PostCreateNewEarly())
            {
                // The early hook runs before SetDefaults, which may overwrite what it sets.
                SysError.Add("Failed to post create new early DoLoadCombinationSettingTemplate class in DoLoadCombinationSettingTemplateManager");
                return null;
            }

            // set the appropriate defaults
            doLoadCombinationSettingTemplate.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // call post create new late method of the data object
            if (!dataObject.PostCreateNewLate())
            {
                // The late hook runs after SetDefaults and sees the default values.
                SysError.Add("Failed to post create new late DoLoadCombinationSettingTemplate class in DoLoadCombinationSettingTemplateManager");
                return null;
            }

            // post create
            if (!this.PostCreate(doLoadCombinationSettingTemplate))
            {
                // Every failure returns null, with the reason left in SysError.
                return null;
            }

            return doLoadCombinationSettingTemplate;
        }


        /// <summary>
        /// Method to create a new instance of the DoLoadCombinationSettingTemplate from a passed in payload cache
        /// </summary>
        /// <param name="payloadCache">A LoadcomboSettingTemplatePayloadCache as a PayloadCacheBase.</param>
        /// <returns>DoLoadCombinationSettingTemplate.</returns>
        protected DoLoadCombinationSettingTemplate CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // cast the payload cache
            AbwLoadcomboSettingTemplatePayloadRecord loadcomboSettingTemplatePayloadRecord = ((AbwLoadcomboSettingTemplatePayloadCache)payloadCache).LoadcomboSettingTemplatePayloadRecord;

            // create new doLoadCombinationSettingTemplate from the primary payload, which in this case is LoadcomboSettingTemplatePayload
            DoLoadCombinationSettingTemplate doLoadCombinationSettingTemplate = new DoLoadCombinationSettingTemplate();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLoadCombinationSettingTemplate;
            // The cast above throws for a cache of a different type; a Create failure returns null
            // and is logged.
            if (!dataObject.Create(payloadCache, loadcomboSettingTemplatePayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLoadCombinationSettingTemplate in DoLoadCombinationSettingTemplateManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            // Defaults and post-create hooks are skipped, so stored values are preserved.
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // The object is returned only when Create succeeded.
            return doLoadCombinationSettingTemplate;
        }


    } // Class DoLoadCombinationSettingTemplateManager
} // Namespace
