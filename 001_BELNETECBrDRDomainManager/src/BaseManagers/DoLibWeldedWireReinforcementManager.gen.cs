using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload.Services;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Library; 
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Provides base Do Lib welded wire reinforcement manager class to provide the data layer interface common across all implementations.
    /// The application will reference the DoLibWeldedWireReinforcementManager for all DoLibWeldedWireReinforcement data management actions such as create, read and save.
    /// This is a consistent data management approach.  
    /// </summary>
    public abstract class DoLibWeldedWireReinforcementManager : DoManagerBase
    {
        /// <summary>
        /// The DoLibWeldedWireReinforcement template property to provide initial defaults for the view
        /// </summary>
        protected DoLibWeldedWireReinforcement m_Template;


        /// <summary>
        /// Retrieve a DoLibWeldedWireReinforcement with the specified parameters
        /// </summary>
        /// <param name="iWeldedWireId">The int iWeldedWireId.</param>
        /// <returns>DoLibWeldedWireReinforcement</returns>
        public abstract DoLibWeldedWireReinforcement Retrieve(int iWeldedWireId);

        /// <summary>
        /// Retrieve a DoLibWeldedWireReinforcement with the specified parameters
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <returns>DoLibWeldedWireReinforcement</returns>
        public abstract DoLibWeldedWireReinforcement RetrieveByName(String sName);

        /// <summary>
        /// Retrieve all DoLibWeldedWireReinforcement from the data store
        /// </summary>
        /// <returns>List of DoLibWeldedWireReinforcement</returns>
        public abstract IReadOnlyList<DoLibWeldedWireReinforcement> RetrieveAll();

        /// <summary>
        /// Save DoLibWeldedWireReinforcement to the data store
        /// </summary>
        /// <param name="doLibWeldedWireReinforcement">The DoLibWeldedWireReinforcement.</param>
        /// <returns>True if successful</returns>
        public abstract bool Save(DoLibWeldedWireReinforcement doLibWeldedWireReinforcement);

        /// <summary>
        /// Delete DoLibWeldedWireReinforcement from the data store
        /// </summary>
        /// <param name="iWeldedWireId">The int iWeldedWireId.</param>
        /// <returns>True if successful</returns>
        public abstract bool Delete(int iWeldedWireId);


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
        /// <param name="iWeldedWireId">The int iWeldedWireId.</param>
        /// <returns>True if unique</returns>
        public abstract bool IsUniqueName(String sName, int iWeldedWireId);


        /// <summary>
        /// Find Unique Name.
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <param name="doLibWeldedWireReinforcement">The DoLibWeldedWireReinforcement.</param>
        /// <returns>Returns a unique name.</returns>
        public abstract String FindUniqueName(String sName, DoLibWeldedWireReinforcement doLibWeldedWireReinforcement);


        /// <summary>
        /// Create a new DoLibWeldedWireReinforcement domain object from scratch
        /// </summary>
        /// <returns>DoLibWeldedWireReinforcement domain object.</returns>
        public DoLibWeldedWireReinforcement Create()
        {
            // check user privilege
            if (!SysSecurity.CanCreate((int)SysSecurity.Privilege.Library))
            {
                // Creation is refused before any hook or payload work runs, so a user without the
                // library create privilege leaves no partial object behind, only an error entry
                // and a null result.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)SysSecurity.Privilege.Library) + " create privilege for DoLibWeldedWireReinforcement");
                return null;
            }

            // pre create call to do pre create validation and such
            if (!this.PreCreate())
            {
                // A failed PreCreate returns null without adding an error here; the reason is
                // expected to be recorded by PreCreate itself.
                return null;
            }

            // instantiate and populate the payload cache with the required data payloads
            AbwLibWeldedWireReinfPayloadCache libWeldedWireReinfPayloadCache = new AbwLibWeldedWireReinfPayloadCache();
            // The payload cache must be filled before the domain object is built, because
            // CreateNew reads the current record of the primary payload from this cache.
            if (!this.PostCreatePayloadCache(libWeldedWireReinfPayloadCache))
            {
                return null;
            }

            // create new doLibWeldedWireReinforcement from the primary payload, which in this case is LibWeldedWireReinfPayload
            DoLibWeldedWireReinforcement doLibWeldedWireReinforcement = new DoLibWeldedWireReinforcement();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLibWeldedWireReinforcement;
            // CreateNew is used here rather than Create, which CreateDomainFromPayloadCache uses
            // for stored payloads; this path builds an object that has never been persisted.
            if (!dataObject.CreateNew(libWeldedWireReinfPayloadCache, libWeldedWireReinfPayloadCache.LibWeldedWireReinfPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibWeldedWireReinforcement class in DoLibWeldedWireReinforcementManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            // The external reference service is set before the payload map is populated, and the
            // map is complete before internal relationships are created from it, so these three
            // calls keep this order.
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // call post create new early method of the data object
            if (!dataObject.PostCreateNewEarly())
            {
                // The early hook runs after relationships exist but before defaults are applied,
                // so anything it sets can still be overwritten by SetDefaults.
                SysError.Add("Failed to post create new early DoLibWeldedWireReinforcement class in DoLibWeldedWireReinforcementManager");
                return null;
            }

            // set the appropriate defaults
            doLibWeldedWireReinforcement.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // call post create new late method of the data object
            if (!dataObject.PostCreateNewLate())
            {
                // The late hook runs after SetDefaults, so it sees and can adjust the default
                // values.
                SysError.Add("Failed to post create new late DoLibWeldedWireReinforcement class in DoLibWeldedWireReinforcementManager");
                return null;
            }

            // post create
            if (!this.PostCreate(doLibWeldedWireReinforcement))
            {
                // Every failure path returns null, so callers must check for null and read
                // SysError for the reason instead of expecting an exception.
                return null;
            }

            // The object is returned only after all hooks have succeeded.
            return doLibWeldedWireReinforcement;
        }


        /// <summary>
        /// Gets a template DoLibWeldedWireReinforcement class to provide application defaults for the view
        /// </summary>
        /// <returns>A new initialized DoLibWeldedWireReinforcement class to provide default value for the default view</returns>
        public DoLibWeldedWireReinforcement GetTemplate()
        {
            // return the template if available
            if (this.m_Template != null)
            {
                // The template is built once per manager instance and then shared, so changes made
                // to the returned object show up in every later call.
                return this.m_Template;
            }

            // instantiate a template LibWeldedWireReinf class
            this.m_Template = new DoLibWeldedWireReinforcement();

            // now using the template static payload create, populate and assign the Do class
            ((IDoDataControlObject)this.m_Template).CreateNonPersistent();

            // The template is created non-persistent, so it is not tied to a stored record; it
            // only supplies default values for the view.
            return this.m_Template;
        }


        /// <summary>
        /// Method to create a new instance of the DoLibWeldedWireReinforcement from a passed in payload cache
        /// </summary>
        /// <param name="payloadCache">A LibWeldedWireReinfPayloadCache as a PayloadCacheBase.</param>
        /// <returns>DoLibWeldedWireReinforcement.</returns>
        protected DoLibWeldedWireReinforcement CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // cast the payload cache
            AbwLibWeldedWireReinfPayloadRecord libWeldedWireReinfPayloadRecord = ((AbwLibWeldedWireReinfPayloadCache)payloadCache).LibWeldedWireReinfPayloadRecord;

            // create new doLibWeldedWireReinforcement from the primary payload, which in this case is LibWeldedWireReinfPayload
            DoLibWeldedWireReinforcement doLibWeldedWireReinforcement = new DoLibWeldedWireReinforcement();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLibWeldedWireReinforcement;
            // The cast on the cache throws an InvalidCastException if a cache of a different type
            // is passed, before any object is built.
            if (!dataObject.Create(payloadCache, libWeldedWireReinfPayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLibWeldedWireReinforcement in DoLibWeldedWireReinforcementManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            // Unlike Create, no defaults or post-create hooks run here, so the stored values are
            // kept as loaded.
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // Null is returned only when Create fails; that failure is also recorded in SysError.
            return doLibWeldedWireReinforcement;
        }


    } // Class DoLibWeldedWireReinforcementManager
} // Namespace
