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
    /// Provides base Do load palette template manager class to provide the data layer interface common across all implementations.
    /// The application will reference the DoLoadPaletteTemplateManager for all DoLoadPaletteTemplate data management actions such as create, read and save.
    /// This is a consistent data management approach.  
    /// </summary>
    public abstract class DoLoadPaletteTemplateManager : DoManagerBase
    {

        /// <summary>
        /// Retrieve a DoLoadPaletteTemplate with the specified parameters
        /// </summary>
        /// <param name="iLoadPaletteTemplateId">The int iLoadPaletteTemplateId.</param>
        /// <returns>DoLoadPaletteTemplate</returns>
        public abstract DoLoadPaletteTemplate Retrieve(int iLoadPaletteTemplateId);

        /// <summary>
        /// Retrieve a DoLoadPaletteTemplate with the specified parameters
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <returns>DoLoadPaletteTemplate</returns>
        public abstract DoLoadPaletteTemplate RetrieveByName(String sName);

        /// <summary>
        /// Retrieve all DoLoadPaletteTemplate from the data store
        /// </summary>
        /// <returns>List of DoLoadPaletteTemplate</returns>
        public abstract IReadOnlyList<DoLoadPaletteTemplate> RetrieveAll();

        /// <summary>
        /// Save DoLoadPaletteTemplate to the data store
        /// </summary>
        /// <param name="doLoadPaletteTemplate">The DoLoadPaletteTemplate.</param>
        /// <returns>True if successful</returns>
        public abstract bool Save(DoLoadPaletteTemplate doLoadPaletteTemplate);

        /// <summary>
        /// Delete DoLoadPaletteTemplate from the data store
        /// </summary>
        /// <param name="iLoadPaletteTemplateId">The int iLoadPaletteTemplateId.</param>
        /// <returns>True if successful</returns>
        public abstract bool Delete(int iLoadPaletteTemplateId);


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
        /// <param name="iLoadPaletteTemplateId">The int iLoadPaletteTemplateId.</param>
        /// <returns>True if unique</returns>
        public abstract bool IsUniqueName(String sName, int iLoadPaletteTemplateId);


        /// <summary>
        /// Find Unique Name.
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <param name="doLoadPaletteTemplate">The DoLoadPaletteTemplate.</param>
        /// <returns>Returns a unique name.</returns>
        public abstract String FindUniqueName(String sName, DoLoadPaletteTemplate doLoadPaletteTemplate);


        /// <summary>
        /// Create a new DoLoadPaletteTemplate domain object from scratch
        /// </summary>
        /// <returns>DoLoadPaletteTemplate domain object.</returns>
        public DoLoadPaletteTemplate Create()
        {
            // pre create call to do pre create validation and such
            if (!this.PreCreate())
            {
                // There is no privilege check here; PreCreate is the first gate and logs its own
                // reason on failure.
                return null;
            }

            // instantiate and populate the payload cache with the required data payloads
            AbwLoadPaletteTemplatePayloadCache loadPaletteTemplatePayloadCache = new AbwLoadPaletteTemplatePayloadCache();
            // CreateNew depends on the primary payload record that this cache supplies.
            if (!this.PostCreatePayloadCache(loadPaletteTemplatePayloadCache))
            {
                return null;
            }

            // create new doLoadPaletteTemplate from the primary payload, which in this case is LoadPaletteTemplatePayload
            DoLoadPaletteTemplate doLoadPaletteTemplate = new DoLoadPaletteTemplate();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLoadPaletteTemplate;
            // CreateNew is for a new unsaved object, as opposed to Create, which loads stored
            // data.
            if (!dataObject.CreateNew(loadPaletteTemplatePayloadCache, loadPaletteTemplatePayloadCache.LoadPaletteTemplatePayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLoadPaletteTemplate class in DoLoadPaletteTemplateManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            // The reference service, the payload map and the relationships must be set up in this
            // order.
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // call post create new early method of the data object
            if (!dataObject.PostCreateNewEarly())
            {
                // Values set in the early hook can be overwritten by SetDefaults.
                SysError.Add("Failed to post create new early DoLoadPaletteTemplate class in DoLoadPaletteTemplateManager");
                return null;
            }

            // set the appropriate defaults
            doLoadPaletteTemplate.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // call post create new late method of the data object
            if (!dataObject.PostCreateNewLate())
            {
                // The late hook sees the defaults that SetDefaults has applied.
                SysError.Add("Failed to post create new late DoLoadPaletteTemplate class in DoLoadPaletteTemplateManager");
                return null;
            }

            // post create
            if (!this.PostCreate(doLoadPaletteTemplate))
            {
                // On failure the caller gets null and the reason sits in SysError.
                return null;
            }

            return doLoadPaletteTemplate;
        }


        /// <summary>
        /// Method to create a new instance of the DoLoadPaletteTemplate from a passed in payload cache
        /// </summary>
        /// <param name="payloadCache">A LoadPaletteTemplatePayloadCache as a PayloadCacheBase.</param>
        /// <returns>DoLoadPaletteTemplate.</returns>
        protected DoLoadPaletteTemplate CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // cast the payload cache
            AbwLoadPaletteTemplatePayloadRecord loadPaletteTemplatePayloadRecord = ((AbwLoadPaletteTemplatePayloadCache)payloadCache).LoadPaletteTemplatePayloadRecord;

            // create new doLoadPaletteTemplate from the primary payload, which in this case is LoadPaletteTemplatePayload
            DoLoadPaletteTemplate doLoadPaletteTemplate = new DoLoadPaletteTemplate();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLoadPaletteTemplate;
            // A cache of a different type throws at the cast; a Create failure is logged and
            // returns null.
            if (!dataObject.Create(payloadCache, loadPaletteTemplatePayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLoadPaletteTemplate in DoLoadPaletteTemplateManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            // Stored values are kept because no defaults or hooks run on this path.
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            return doLoadPaletteTemplate;
        }


    } // Class DoLoadPaletteTemplateManager
} // Namespace
