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
    /// Provides base Do Lib weld material manager class to provide the data layer interface common across all implementations.
    /// The application will reference the DoLibWeldMaterialManager for all DoLibWeldMaterial data management actions such as create, read and save.
    /// This is a consistent data management approach.  
    /// </summary>
    public abstract class DoLibWeldMaterialManager : DoManagerBase
    {
        /// <summary>
        /// The DoLibWeldMaterial template property to provide initial defaults for the view
        /// </summary>
        protected DoLibWeldMaterial m_Template;


        /// <summary>
        /// Retrieve a DoLibWeldMaterial with the specified parameters
        /// </summary>
        /// <param name="iLibMatlWeldId">The int iLibMatlWeldId.</param>
        /// <returns>DoLibWeldMaterial</returns>
        public abstract DoLibWeldMaterial Retrieve(int iLibMatlWeldId);

        /// <summary>
        /// Retrieve a DoLibWeldMaterial with the specified parameters
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <returns>DoLibWeldMaterial</returns>
        public abstract DoLibWeldMaterial RetrieveByName(String sName);

        /// <summary>
        /// Retrieve all DoLibWeldMaterial from the data store
        /// </summary>
        /// <returns>List of DoLibWeldMaterial</returns>
        public abstract IReadOnlyList<DoLibWeldMaterial> RetrieveAll();

        /// <summary>
        /// Save DoLibWeldMaterial to the data store
        /// </summary>
        /// <param name="doLibWeldMaterial">The DoLibWeldMaterial.</param>
        /// <returns>True if successful</returns>
        public abstract bool Save(DoLibWeldMaterial doLibWeldMaterial);

        /// <summary>
        /// Delete DoLibWeldMaterial from the data store
        /// </summary>
        /// <param name="iLibMatlWeldId">The int iLibMatlWeldId.</param>
        /// <returns>True if successful</returns>
        public abstract bool Delete(int iLibMatlWeldId);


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
        /// <param name="iLibMatlWeldId">The int iLibMatlWeldId.</param>
        /// <returns>True if unique</returns>
        public abstract bool IsUniqueName(String sName, int iLibMatlWeldId);


        /// <summary>
        /// Find Unique Name.
        /// </summary>
        /// <param name="sName">The string name.</param>
        /// <param name="doLibWeldMaterial">The DoLibWeldMaterial.</param>
        /// <returns>Returns a unique name.</returns>
        public abstract String FindUniqueName(String sName, DoLibWeldMaterial doLibWeldMaterial);


        /// <summary>
        /// Create a new DoLibWeldMaterial domain object from scratch
        /// </summary>
        /// <returns>DoLibWeldMaterial domain object.</returns>
        public DoLibWeldMaterial Create()
        {
            // check user privilege
            if (!SysSecurity.CanCreate((int)SysSecurity.Privilege.Library))
            {
                // The library create privilege is checked first, so an unauthorized user gets a
                // logged error and null before any payload or domain work starts.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)SysSecurity.Privilege.Library) + " create privilege for DoLibWeldMaterial");
                return null;
            }

            // pre create call to do pre create validation and such
            if (!this.PreCreate())
            {
                // PreCreate logs its own failure reason; this method only returns null.
                return null;
            }

            // instantiate and populate the payload cache with the required data payloads
            AbwLibMatlWeldPayloadCache libMatlWeldPayloadCache = new AbwLibMatlWeldPayloadCache();
            // The cache must hold the primary payload record before CreateNew, which reads its
            // current entry.
            if (!this.PostCreatePayloadCache(libMatlWeldPayloadCache))
            {
                return null;
            }

            // create new doLibWeldMaterial from the primary payload, which in this case is LibMatlWeldPayload
            DoLibWeldMaterial doLibWeldMaterial = new DoLibWeldMaterial();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLibWeldMaterial;
            // CreateNew builds an unsaved object; loading stored data goes through Create in
            // CreateDomainFromPayloadCache instead.
            if (!dataObject.CreateNew(libMatlWeldPayloadCache, libMatlWeldPayloadCache.LibMatlWeldPayloadRecord.Current))
            {
                SysError.Add("Failed to create new DoLibWeldMaterial class in DoLibWeldMaterialManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            // The reference service, then the payload map, then the internal relationships: each
            // step depends on the one before it.
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // call post create new early method of the data object
            if (!dataObject.PostCreateNewEarly())
            {
                // The early hook runs before SetDefaults, so its values can be replaced by the
                // defaults.
                SysError.Add("Failed to post create new early DoLibWeldMaterial class in DoLibWeldMaterialManager");
                return null;
            }

            // set the appropriate defaults
            doLibWeldMaterial.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // call post create new late method of the data object
            if (!dataObject.PostCreateNewLate())
            {
                // The late hook runs after defaults, so it can rely on them or override them.
                SysError.Add("Failed to post create new late DoLibWeldMaterial class in DoLibWeldMaterialManager");
                return null;
            }

            // post create
            if (!this.PostCreate(doLibWeldMaterial))
            {
                // Callers get null on any failure and must consult SysError.
                return null;
            }

            return doLibWeldMaterial;
        }


        /// <summary>
        /// Gets a template DoLibWeldMaterial class to provide application defaults for the view
        /// </summary>
        /// <returns>A new initialized DoLibWeldMaterial class to provide default value for the default view</returns>
        public DoLibWeldMaterial GetTemplate()
        {
            // return the template if available
            if (this.m_Template != null)
            {
                // The cached template is returned to every caller, so it must not be modified.
                return this.m_Template;
            }

            // instantiate a template LibWeldMatl class
            this.m_Template = new DoLibWeldMaterial();

            // now using the template static payload create, populate and assign the Do class
            ((IDoDataControlObject)this.m_Template).CreateNonPersistent();

            // The template is built non-persistent and only provides default values for the view.
            return this.m_Template;
        }


        /// <summary>
        /// Method to create a new instance of the DoLibWeldMaterial from a passed in payload cache
        /// </summary>
        /// <param name="payloadCache">A LibMatlWeldPayloadCache as a PayloadCacheBase.</param>
        /// <returns>DoLibWeldMaterial.</returns>
        protected DoLibWeldMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // cast the payload cache
            AbwLibMatlWeldPayloadRecord libMatlWeldPayloadRecord = ((AbwLibMatlWeldPayloadCache)payloadCache).LibMatlWeldPayloadRecord;

            // create new doLibWeldMaterial from the primary payload, which in this case is LibMatlWeldPayload
            DoLibWeldMaterial doLibWeldMaterial = new DoLibWeldMaterial();
            IDoDataControlObject dataObject = (IDoDataControlObject)doLibWeldMaterial;
            // Casting to the wrong cache type throws before any object exists.
            if (!dataObject.Create(payloadCache, libMatlWeldPayloadRecord.Current))
            {
                SysError.Add("Failed to create DoLibWeldMaterial in DoLibWeldMaterialManager!");
                return null;
            }

            // set external reference service, populate the domain payload, and create internal relationships
            IDoExternalReferenceService doDoExternalReferenceService = new DoExternalReferenceService();
            dataObject.SetExternalReferenceService(doDoExternalReferenceService);
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            dataObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            // No defaults or hooks are applied, so the loaded values stay intact.
            dataObject.CreateInternalRelationships(doDomainPayloadMap);

            // Null is returned only when Create fails; the failure is logged to SysError.
            return doLibWeldMaterial;
        }


    } // Class DoLibWeldMaterialManager
} // Namespace
