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
    /// BaseManager for DomainObject=DoLibBolt
    /// </summary>
    public abstract class DoLibBoltManager : DoManagerBase
    {
        #region Protected Variables
        
        /// <summary>
        /// Template
        /// </summary>
        protected DoLibBolt m_Template;
        
        #endregion
        
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoLibBolt from the database for the given iLibBoltId
        /// </summary>
        /// <param name="iLibBoltId">Id for the payload</param>
        /// <returns>DoLibBolt or null</returns>
        public abstract DoLibBolt Retrieve(Int32 iLibBoltId);
        
        /// <summary>
        /// Retrieves a DoLibBolt from the database for the given sName
        /// </summary>
        /// <param name="sName">Name for the payload</param>
        /// <returns>DoLibBolt or null</returns>
        public abstract DoLibBolt RetrieveByName(String sName);
        
        /// <summary>
        /// Retrieves all DoLibBolt's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoLibBolt}</returns>
        public abstract IReadOnlyList<DoLibBolt> RetrieveAll();
        
        /// <summary>
        /// Saves a DoLibBolt
        /// </summary>
        /// <returns>bool</returns>
        public abstract Boolean Save(DoLibBolt doLibBolt);
        
        /// <summary>
        /// Deletes a DoLibBolt from the database for the given iLibBoltId
        /// </summary>
        /// <param name="iLibBoltId">Id for the payload</param>
        /// <returns>bool</returns>
        public abstract Boolean Delete(Int32 iLibBoltId);

        /// <summary>
        /// Determines if the sName of a DoLibBolt is unique
        /// </summary>
        /// <param name="sName">associated DoLibBolt sName</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName);

        /// <summary>
        /// Determines if the sName of a DoLibBolt is unique
        /// </summary>
        /// <param name="sName">associated DoLibBolt sName</param>
        /// <param name="iLibBoltId">Id for the payload</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iLibBoltId);

        /// <summary>
        /// Determines a unique name of a DoLibBolt
        /// </summary>
        /// <param name="sName">associated DoLibBolt sName</param>
        /// <param name="doLibBolt">associated DoLibBolt</param>
        /// <remarks>
        /// This looks for a unique name by tacking on a (#) to the end of the input sName.  If '(' or ' ' is found in the sName
        /// this code will remove those characters and sName endings before looking for a unique name.  
        /// Example:
        /// 
        /// doLibBolt.Name = Untitled
        /// Loop iCnt from 1 to Int32.Max
        /// if iCnt eq 1, sTestName = Untitled
        /// else if iCnt eq 2, sTestName = Untitled Copy
        /// else sTestName = Untitled Copy(iCnt - 2)
        /// 
        /// DoLibBolt Exists Unique Name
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
        /// <returns>Unique name for doLibBolt</returns>
        public abstract String FindUniqueName(String sName, DoLibBolt doLibBolt);
        
        #endregion
        
        #region Create
        
        /// <summary>
        /// Creates a new DoLibBolt
        /// </summary>
        /// <returns>DoLibBolt or null</returns>
        public DoLibBolt Create()
        {
            // Verify security for create
            if (!SysSecurity.CanCreate(SecurityUtilities.ePrivileges.LIBRARY))
            {
                // New bolt entries need the library create privilege. Without it, nothing is built
                // and null is returned.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityUtilities.ePrivileges.LIBRARY) + " create privilege for DoLibBolt", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibBoltManager.gen.cs");
                // Every later failure also returns null, so callers check for null only.
                return null;
            }
            
            // Pre create the DoLibBolt
            if (!PreCreate())
                return null;

            // Get the new record from caching payload repository
            AbwLibBoltPayloadCache cachingPayloadRepository = new AbwLibBoltPayloadCache();

            // Post create the payload cache
            if (!PostCreatePayloadCache(cachingPayloadRepository))
                return null;

            // Create DoLibBolt domain object
            DoLibBolt doLibBolt = new DoLibBolt();
            // The data control steps run through the interface on this same object.
            IDoDataControlObject dataControlObject = doLibBolt;

            // Create doLibBolt
            if (!dataControlObject.CreateNew(cachingPayloadRepository, cachingPayloadRepository.LibBoltPayloadRecord.Current))
            {
                // CreateNew runs on the Current row of the new bolt cache.
                SysError.Add("Failed to create new DoLibBolt class in DoLibBoltManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibBoltManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The service is attached before the map and relationships are set up.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doLibBolt
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map must be filled before CreateInternalRelationships reads it.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Post create new early
            if (!dataControlObject.PostCreateNewEarly())
            {
                // The early hook runs before any defaults exist on the object.
                SysError.Add("Failed to post create new early DoLibBolt class in DoLibBoltManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibBoltManager.gen.cs");
                return null;
            }

            // Set the DoLibBolt defaults
            doLibBolt.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // Post create new late
            if (!dataControlObject.PostCreateNewLate())
            {
                // The late hook runs after SetDefaults, so it sees the default unit values.
                SysError.Add("Failed to post create new late DoLibBolt class in DoLibBoltManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibBoltManager.gen.cs");
                return null;
            }

            // Post create
            if (!PostCreate(doLibBolt))
                return null;

            // This is returned only when PostCreate also succeeds.
            return doLibBolt;
        }

        #endregion
        #region GetTemplate

        /// <summary>
        /// Get template for defaults 
        /// </summary>
        /// <returns>Default DoLibBolt</returns>
        public DoLibBolt GetTemplate()
        {
            // Already have an template, just return it
            if (m_Template != null)
                return m_Template;

            // Create non persistent
            m_Template = new DoLibBolt();

            // The template is built once and cached in m_Template. Every later call returns that
            // same instance, so changes made by one caller are seen by all later callers.
            IDoDataControlObject dataControlObject = m_Template;

            // Create objects from the payload
            dataControlObject.CreateNonPersistent();

            // The result of CreateNonPersistent is not checked. The template is returned and kept
            // in the cache either way.
            return m_Template;
        }

        #endregion
        #region CreateDomainFromPayloadCache

        /// <summary>
        /// Create payload domain from the payload cache repository
        /// </summary>
        /// <param name="payloadCache">The Payload Cache Repository</param>
        /// <returns>DoLibBolt or null</returns>
        protected DoLibBolt CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Get the record from caching payload repository
            var record = ((AbwLibBoltPayloadCache)payloadCache).LibBoltPayloadRecord;

            // Create and initialize the domain data object
            DoLibBolt doLibBolt = new DoLibBolt();
            // The load path has no privilege check, no defaults and no hooks.
            IDoDataControlObject dataControlObject = doLibBolt;

            // Create objects from the payload
            if (!dataControlObject.Create(payloadCache, record.Current))
            {
                // The cast above throws if the cache is not an AbwLibBoltPayloadCache.
                SysError.Add("Failed to create DoLibBolt in DoLibBoltManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoLibBoltManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The wiring order here is the same as in Create.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doLibBolt
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // Populate the map before building the relationships.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // The bolt is returned with its values exactly as stored.
            return doLibBolt;
        }

        #endregion
        
       
    }
}
