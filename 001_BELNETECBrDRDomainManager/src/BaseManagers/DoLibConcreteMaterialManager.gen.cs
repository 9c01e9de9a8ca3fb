using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.EventArgs;
using BELNETEC.BrDR.Domain.Services;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Domain.Transaction;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// BaseManager for DomainObject=DoLibConcreteMaterial
    /// </summary>
    public abstract class DoLibConcreteMaterialManager : DoManagerBase
    {
        #region Protected Variables
        
        /// <summary>
        /// Template
        /// </summary>
        protected DoLibConcreteMaterial m_Template;
        
        #endregion
        
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoLibConcreteMaterial from the database for the given iConcId
        /// </summary>
        /// <param name="iConcId">Id for the payload</param>
        /// <returns>DoLibConcreteMaterial or null</returns>
        public abstract DoLibConcreteMaterial Retrieve(Int32 iConcId);
        
        /// <summary>
        /// Retrieves a DoLibConcreteMaterial from the database for the given sName
        /// </summary>
        /// <param name="sName">Name for the payload</param>
        /// <returns>DoLibConcreteMaterial or null</returns>
        public abstract DoLibConcreteMaterial RetrieveByName(String sName);
        
        /// <summary>
        /// Retrieves all DoLibConcreteMaterial's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoLibConcreteMaterial}</returns>
        public abstract IReadOnlyList<DoLibConcreteMaterial> RetrieveAll();
        
        /// <summary>
        /// Saves a DoLibConcreteMaterial
        /// </summary>
        /// <returns>bool</returns>
        public abstract Boolean Save(DoLibConcreteMaterial doLibConcreteMaterial);
        
        /// <summary>
        /// Deletes a DoLibConcreteMaterial from the database for the given iConcId
        /// </summary>
        /// <param name="iConcId">Id for the payload</param>
        /// <returns>bool</returns>
        public abstract Boolean Delete(Int32 iConcId);

        /// <summary>
        /// Determines if the sName of a DoLibConcreteMaterial is unique
        /// </summary>
        /// <param name="sName">associated DoLibConcreteMaterial sName</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName);

        /// <summary>
        /// Determines if the sName of a DoLibConcreteMaterial is unique
        /// </summary>
        /// <param name="sName">associated DoLibConcreteMaterial sName</param>
        /// <param name="iConcId">Id for the payload</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iConcId);

        /// <summary>
        /// Determines a unique name of a DoLibConcreteMaterial
        /// </summary>
        /// <param name="sName">associated DoLibConcreteMaterial sName</param>
        /// <param name="doLibConcreteMaterial">associated DoLibConcreteMaterial</param>
        /// <remarks>
        /// This looks for a unique name by tacking on a (#) to the end of the input sName.  If '(' or ' ' is found in the sName
        /// this code will remove those characters and sName endings before looking for a unique name.  
        /// Example:
        /// 
        /// doLibConcreteMaterial.Name = Untitled
        /// Loop iCnt from 1 to Int32.Max
        /// if iCnt eq 1, sTestName = Untitled
        /// else if iCnt eq 2, sTestName = Untitled Copy
        /// else sTestName = Untitled Copy(iCnt - 2)
        /// 
        /// DoLibConcreteMaterial Exists Unique Name
        /// -------------- ------ ---- --------------
        /// Untitled       No     Yes  Untitled
        /// Untitled Copy  No     Yes  Untitled Copy
        /// Untitled Copy  Yes    No
        /// Untitled Copy  Yes    No
        /// Untitled Copy1 No     No
        /// Untitled Copy2 No     No
        /// Untitled Copy3 No     No
        /// Untitled Copy  Yes    No
        /// Untitled Copy(1) No   Yes  Untitled Copy(1)
        /// Untitled Copy(2) Yes  No
        /// Untitled Copy(3) No   Yes  Untitled Copy(3)
        /// 
        /// </remarks>
        /// <returns>Unique name for doLibConcreteMaterial</returns>
        public abstract String FindUniqueName(String sName, DoLibConcreteMaterial doLibConcreteMaterial);
        
        #endregion
        
        #region Create
        
        /// <summary>
        /// Creates a new DoLibConcreteMaterial
        /// </summary>
        /// <returns>DoLibConcreteMaterial or null</returns>
        public DoLibConcreteMaterial Create()
        {
            // Verify security for create
            if (!SysSecurity.CanCreate(SecurityUtilities.ePrivileges.LIBRARY))
            {
                // Concrete material entries share the library privilege with the other library
                // types.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityUtilities.ePrivileges.LIBRARY) + " create privilege for DoLibConcreteMaterial", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteMaterialManager.gen.cs");
                // Null is returned without building a cache.
                return null;
            }
            
            // Pre create the DoLibConcreteMaterial
            if (!PreCreate())
                return null;

            // Get the new record from caching payload repository
            AbwLibMatlConcPayloadCache cachingPayloadRepository = new AbwLibMatlConcPayloadCache();

            // Post create the payload cache
            if (!PostCreatePayloadCache(cachingPayloadRepository))
                return null;

            // Create DoLibConcreteMaterial domain object
            DoLibConcreteMaterial doLibConcreteMaterial = new DoLibConcreteMaterial();
            // The following calls act on this object through the data control interface.
            IDoDataControlObject dataControlObject = doLibConcreteMaterial;

            // Create doLibConcreteMaterial
            if (!dataControlObject.CreateNew(cachingPayloadRepository, cachingPayloadRepository.LibMatlConcPayloadRecord.Current))
            {
                // The new object uses the Current row of the new concrete material cache.
                SysError.Add("Failed to create new DoLibConcreteMaterial class in DoLibConcreteMaterialManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteMaterialManager.gen.cs");
                // Null is returned, and the cache built above is dropped.
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The service must be attached before the relationship setup that follows.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doLibConcreteMaterial
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map must be filled before CreateInternalRelationships.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Post create new early
            if (!dataControlObject.PostCreateNewEarly())
            {
                // The early hook runs before the defaults.
                SysError.Add("Failed to post create new early DoLibConcreteMaterial class in DoLibConcreteMaterialManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteMaterialManager.gen.cs");
                return null;
            }

            // Set the DoLibConcreteMaterial defaults
            doLibConcreteMaterial.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // Post create new late
            if (!dataControlObject.PostCreateNewLate())
            {
                // The late hook sees the defaults for BRIDGEWare.DefaultSystemUnitId.
                SysError.Add("Failed to post create new late DoLibConcreteMaterial class in DoLibConcreteMaterialManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteMaterialManager.gen.cs");
                return null;
            }

            // Post create
            if (!PostCreate(doLibConcreteMaterial))
                return null;

            // This is reached only when all of the earlier gates have passed.
            return doLibConcreteMaterial;
        }

        #endregion
        #region GetTemplate

        /// <summary>
        /// Get template for defaults 
        /// </summary>
        /// <returns>Default DoLibConcreteMaterial</returns>
        public DoLibConcreteMaterial GetTemplate()
        {
            // Already have an template, just return it
            if (m_Template != null)
                return m_Template;

            // Create non persistent
            m_Template = new DoLibConcreteMaterial();

            // The template is created once and shared by all callers. Changing it changes what
            // later callers receive.
            IDoDataControlObject dataControlObject = m_Template;

            // Create objects from the payload
            dataControlObject.CreateNonPersistent();

            // Whether CreateNonPersistent succeeded is not checked before caching.
            return m_Template;
        }

        #endregion
        #region CreateDomainFromPayloadCache

        /// <summary>
        /// Create payload domain from the payload cache repository
        /// </summary>
        /// <param name="payloadCache">The Payload Cache Repository</param>
        /// <returns>DoLibConcreteMaterial or null</returns>
        protected DoLibConcreteMaterial CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Get the record from caching payload repository
            var record = ((AbwLibMatlConcPayloadCache)payloadCache).LibMatlConcPayloadRecord;

            // Create and initialize the domain data object
            DoLibConcreteMaterial doLibConcreteMaterial = new DoLibConcreteMaterial();
            // Loading uses Create, not CreateNew, and applies no defaults or hooks.
            IDoDataControlObject dataControlObject = doLibConcreteMaterial;

            // Create objects from the payload
            if (!dataControlObject.Create(payloadCache, record.Current))
            {
                // The cast above throws if the cache is not an AbwLibMatlConcPayloadCache.
                SysError.Add("Failed to create DoLibConcreteMaterial in DoLibConcreteMaterialManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibConcreteMaterialManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The wiring matches the Create path.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doLibConcreteMaterial
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // Populate the map before building the relationships.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // The values come from the stored record.
            return doLibConcreteMaterial;
        }

        #endregion
        
       
    }
}
