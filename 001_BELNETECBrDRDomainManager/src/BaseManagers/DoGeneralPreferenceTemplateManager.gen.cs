using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Domain.EventArgs;
using BELNETEC.BrDR.Domain.Services;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Domain.Transaction;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// BaseManager for DomainObject=DoGeneralPreferenceTemplate
    /// </summary>
    public abstract class DoGeneralPreferenceTemplateManager : DoManagerBase
    {
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoGeneralPreferenceTemplate from the database for the given iGenprefTemplateId
        /// </summary>
        /// <param name="iGenprefTemplateId">Id for the payload</param>
        /// <returns>DoGeneralPreferenceTemplate or null</returns>
        public abstract DoGeneralPreferenceTemplate Retrieve(Int32 iGenprefTemplateId);
        
        /// <summary>
        /// Retrieves a DoGeneralPreferenceTemplate from the database for the given sName
        /// </summary>
        /// <param name="sName">Name for the payload</param>
        /// <returns>DoGeneralPreferenceTemplate or null</returns>
        public abstract DoGeneralPreferenceTemplate RetrieveByName(String sName);
        
        /// <summary>
        /// Retrieves all DoGeneralPreferenceTemplate's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoGeneralPreferenceTemplate}</returns>
        public abstract IReadOnlyList<DoGeneralPreferenceTemplate> RetrieveAll();
        
        /// <summary>
        /// Saves a DoGeneralPreferenceTemplate
        /// </summary>
        /// <returns>bool</returns>
        public abstract Boolean Save(DoGeneralPreferenceTemplate doGeneralPreferenceTemplate);
        
        /// <summary>
        /// Deletes a DoGeneralPreferenceTemplate from the database for the given iGenprefTemplateId
        /// </summary>
        /// <param name="iGenprefTemplateId">Id for the payload</param>
        /// <returns>bool</returns>
        public abstract Boolean Delete(Int32 iGenprefTemplateId);

        /// <summary>
        /// Determines if the sName of a DoGeneralPreferenceTemplate is unique
        /// </summary>
        /// <param name="sName">associated DoGeneralPreferenceTemplate sName</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName);

        /// <summary>
        /// Determines if the sName of a DoGeneralPreferenceTemplate is unique
        /// </summary>
        /// <param name="sName">associated DoGeneralPreferenceTemplate sName</param>
        /// <param name="iGenprefTemplateId">Id for the payload</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iGenprefTemplateId);

        /// <summary>
        /// Determines a unique name of a DoGeneralPreferenceTemplate
        /// </summary>
        /// <param name="sName">associated DoGeneralPreferenceTemplate sName</param>
        /// <param name="doGeneralPreferenceTemplate">associated DoGeneralPreferenceTemplate</param>
        /// <remarks>
        /// This looks for a unique name by tacking on a (#) to the end of the input sName.  If '(' or ' ' is found in the sName
        /// this code will remove those characters and sName endings before looking for a unique name.  
        /// Example:
        /// 
        /// doGeneralPreferenceTemplate.Name = Untitled
        /// Loop iCnt from 1 to Int32.Max
        /// if iCnt eq 1, sTestName = Untitled
        /// else if iCnt eq 2, sTestName = Untitled Copy
        /// else sTestName = Untitled Copy(iCnt - 2)
        /// 
        /// DoGeneralPreferenceTemplate Exists Unique Name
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
        /// <returns>Unique name for doGeneralPreferenceTemplate</returns>
        public abstract String FindUniqueName(String sName, DoGeneralPreferenceTemplate doGeneralPreferenceTemplate);
        
        #endregion
        
        #region Create
        
        /// <summary>
        /// Creates a new DoGeneralPreferenceTemplate
        /// </summary>
        /// <returns>DoGeneralPreferenceTemplate or null</returns>
        public DoGeneralPreferenceTemplate Create()
        {
            // Verify security for create
            if (!SysSecurity.CanCreate(SecurityUtilities.ePrivileges.GENERALPREFTEMPLATE))
            {
                // Creation is refused before any cache or object is built. The error names the
                // privilege, and the caller gets null.
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityUtilities.ePrivileges.GENERALPREFTEMPLATE) + " create privilege for DoGeneralPreferenceTemplate", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGeneralPreferenceTemplateManager.gen.cs");
                // Null is the only failure signal. Every failed step below also returns null, so
                // callers must check for it.
                return null;
            }
            
            // Pre create the DoGeneralPreferenceTemplate
            if (!PreCreate())
                return null;

            // Get the new record from caching payload repository
            AbwGenprefTemplatePayloadCache cachingPayloadRepository = new AbwGenprefTemplatePayloadCache();

            // Post create the payload cache
            if (!PostCreatePayloadCache(cachingPayloadRepository))
                return null;

            // Create DoGeneralPreferenceTemplate domain object
            DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = new DoGeneralPreferenceTemplate();
            // The data control calls below are made on this interface reference and act on the
            // same object that is returned.
            IDoDataControlObject dataControlObject = doGeneralPreferenceTemplate;

            // Create doGeneralPreferenceTemplate
            if (!dataControlObject.CreateNew(cachingPayloadRepository, cachingPayloadRepository.GenprefTemplatePayloadRecord.Current))
            {
                // The record passed in is the Current row of the freshly built cache. CreateNew
                // initialises the object as a new record, unlike the Create call used when
                // loading.
                SysError.Add("Failed to create new DoGeneralPreferenceTemplate class in DoGeneralPreferenceTemplateManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGeneralPreferenceTemplateManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The service is attached right after CreateNew succeeds, so the steps that follow run
            // with it already in place. Each call builds its own service instance.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doGeneralPreferenceTemplate
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map has to be filled before CreateInternalRelationships, which takes it as
            // input. A fresh map is used for each object.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Post create new early
            if (!dataControlObject.PostCreateNewEarly())
            {
                // The early hook runs before SetDefaults. A failure here leaves the object without
                // defaults, and null is returned.
                SysError.Add("Failed to post create new early DoGeneralPreferenceTemplate class in DoGeneralPreferenceTemplateManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGeneralPreferenceTemplateManager.gen.cs");
                return null;
            }

            // Set the DoGeneralPreferenceTemplate defaults
            doGeneralPreferenceTemplate.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // Post create new late
            if (!dataControlObject.PostCreateNewLate())
            {
                // The late hook runs after SetDefaults, so it sees the default values that were
                // set for the system unit.
                SysError.Add("Failed to post create new late DoGeneralPreferenceTemplate class in DoGeneralPreferenceTemplateManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGeneralPreferenceTemplateManager.gen.cs");
                return null;
            }

            // Post create
            if (!PostCreate(doGeneralPreferenceTemplate))
                return null;

            // This point is reached only after the privilege check, PreCreate, the cache,
            // CreateNew, both hooks and PostCreate have all succeeded.
            return doGeneralPreferenceTemplate;
        }

        #endregion
        
        #region CreateDomainFromPayloadCache

        /// <summary>
        /// Create payload domain from the payload cache repository
        /// </summary>
        /// <param name="payloadCache">The Payload Cache Repository</param>
        /// <returns>DoGeneralPreferenceTemplate or null</returns>
        protected DoGeneralPreferenceTemplate CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Get the record from caching payload repository
            var record = ((AbwGenprefTemplatePayloadCache)payloadCache).GenprefTemplatePayloadRecord;

            // Create and initialize the domain data object
            DoGeneralPreferenceTemplate doGeneralPreferenceTemplate = new DoGeneralPreferenceTemplate();
            // This is the load path. It does not check privileges, set defaults or run the
            // PreCreate/PostCreate hooks.
            IDoDataControlObject dataControlObject = doGeneralPreferenceTemplate;

            // Create objects from the payload
            if (!dataControlObject.Create(payloadCache, record.Current))
            {
                // Create is used instead of CreateNew because the record comes from stored data.
                // The cast above throws InvalidCastException if the cache is not an
                // AbwGenprefTemplatePayloadCache.
                SysError.Add("Failed to create DoGeneralPreferenceTemplate in DoGeneralPreferenceTemplateManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGeneralPreferenceTemplateManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The service and relationship setup match the Create path, so loaded and new objects
            // are wired the same way.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doGeneralPreferenceTemplate
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map is populated before the relationships are built from it.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // The object is returned without defaults, so its values are exactly those in the
            // cached record.
            return doGeneralPreferenceTemplate;
        }

        #endregion
        
       
    }
}
