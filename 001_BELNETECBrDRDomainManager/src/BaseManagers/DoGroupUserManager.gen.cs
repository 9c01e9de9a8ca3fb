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
using BELNETEC.BrDR.Domain.Transaction;

namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// BaseManager for DomainObject=DoGroupUser
    /// </summary>
    public abstract class DoGroupUserManager : DoManagerBase
    {
        #region Abstract Methods
        
        /// <summary>
        /// Retrieves a DoGroupUser from the database for the given iGroupId
        /// </summary>
        /// <param name="iGroupId">Id for the payload</param>
        /// <returns>DoGroupUser or null</returns>
        public abstract DoGroupUser Retrieve(Int32 iGroupId);
        
        /// <summary>
        /// Retrieves a DoGroupUser from the database for the given sName
        /// </summary>
        /// <param name="sName">Name for the payload</param>
        /// <returns>DoGroupUser or null</returns>
        public abstract DoGroupUser RetrieveByName(String sName);
        
        /// <summary>
        /// Retrieves all DoGroupUser's from the database
        /// </summary>
        /// <returns>IReadOnlyListOf{DoGroupUser}</returns>
        public abstract IReadOnlyList<DoGroupUser> RetrieveAll();
        
        /// <summary>
        /// Saves a DoGroupUser
        /// </summary>
        /// <returns>bool</returns>
        public abstract Boolean Save(DoGroupUser doGroupUser);
        
        /// <summary>
        /// Deletes a DoGroupUser from the database for the given iGroupId
        /// </summary>
        /// <param name="iGroupId">Id for the payload</param>
        /// <returns>bool</returns>
        public abstract Boolean Delete(Int32 iGroupId);

        /// <summary>
        /// Determines if the sName of a DoGroupUser is unique
        /// </summary>
        /// <param name="sName">associated DoGroupUser sName</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName);

        /// <summary>
        /// Determines if the sName of a DoGroupUser is unique
        /// </summary>
        /// <param name="sName">associated DoGroupUser sName</param>
        /// <param name="iGroupId">Id for the payload</param>
        /// <returns>true if unique else false</returns>
        public abstract Boolean IsUniqueName(String sName, Int32 iGroupId);

        /// <summary>
        /// Determines a unique name of a DoGroupUser
        /// </summary>
        /// <param name="sName">associated DoGroupUser sName</param>
        /// <param name="doGroupUser">associated DoGroupUser</param>
        /// <remarks>
        /// This looks for a unique name by tacking on a (#) to the end of the input sName.  If '(' or ' ' is found in the sName
        /// this code will remove those characters and sName endings before looking for a unique name.  
        /// Example:
        /// 
        /// doGroupUser.Name = Untitled
        /// Loop iCnt from 1 to Int32.Max
        /// if iCnt eq 1, sTestName = Untitled
        /// else if iCnt eq 2, sTestName = Untitled Copy
        /// else sTestName = Untitled Copy(iCnt - 2)
        /// 
        /// DoGroupUser Exists Unique Name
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
        /// <returns>Unique name for doGroupUser</returns>
        public abstract String FindUniqueName(String sName, DoGroupUser doGroupUser);
        
        #endregion
        
        #region Create
        
        /// <summary>
        /// Creates a new DoGroupUser
        /// </summary>
        /// <returns>DoGroupUser or null</returns>
        public DoGroupUser Create()
        {
            // Pre create the DoGroupUser
            if (!PreCreate())
                return null;

            // Get the new record from caching payload repository
            AbwGroupUserPayloadCache cachingPayloadRepository = new AbwGroupUserPayloadCache();

            // Post create the payload cache
            if (!PostCreatePayloadCache(cachingPayloadRepository))
                return null;

            // Create DoGroupUser domain object
            DoGroupUser doGroupUser = new DoGroupUser();
            // Unlike the other managers, this Create has no privilege check. The first gate is
            // PreCreate.
            IDoDataControlObject dataControlObject = doGroupUser;

            // Create doGroupUser
            if (!dataControlObject.CreateNew(cachingPayloadRepository, cachingPayloadRepository.GroupUserPayloadRecord.Current))
            {
                // The new object is built from the Current row of the new group user cache. On
                // failure the error is logged and null is returned.
                SysError.Add("Failed to create new DoGroupUser class in DoGroupUserManager!", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGroupUserManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The service is attached before the map and relationships are set up, in the same
            // order as the load path.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doGroupUser
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // The map must be filled before CreateInternalRelationships uses it.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // Post create new early
            if (!dataControlObject.PostCreateNewEarly())
            {
                // The early hook runs before defaults are applied.
                SysError.Add("Failed to post create new early DoGroupUser class in DoGroupUserManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGroupUserManager.gen.cs");
                return null;
            }

            // Set the DoGroupUser defaults
            doGroupUser.SetDefaults(BRIDGEWare.DefaultSystemUnitId);

            // Post create new late
            if (!dataControlObject.PostCreateNewLate())
            {
                // The late hook runs after SetDefaults with the default system unit.
                SysError.Add("Failed to post create new late DoGroupUser class in DoGroupUserManager", "Create", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGroupUserManager.gen.cs");
                return null;
            }

            // Post create
            if (!PostCreate(doGroupUser))
                return null;

            // Null is returned if PostCreate rejects the object, even though every step before it
            // succeeded.
            return doGroupUser;
        }

        #endregion
        
        #region CreateDomainFromPayloadCache

        /// <summary>
        /// Create payload domain from the payload cache repository
        /// </summary>
        /// <param name="payloadCache">The Payload Cache Repository</param>
        /// <returns>DoGroupUser or null</returns>
        protected DoGroupUser CreateDomainFromPayloadCache(PayloadCacheBase payloadCache)
        {
            // Get the record from caching payload repository
            var record = ((AbwGroupUserPayloadCache)payloadCache).GroupUserPayloadRecord;

            // Create and initialize the domain data object
            DoGroupUser doGroupUser = new DoGroupUser();
            // Loading skips the defaults and hooks, so the values come from the stored record as
            // they are.
            IDoDataControlObject dataControlObject = doGroupUser;

            // Create objects from the payload
            if (!dataControlObject.Create(payloadCache, record.Current))
            {
                // The cast above throws if the cache is not an AbwGroupUserPayloadCache.
                SysError.Add("Failed to create DoGroupUser in DoGroupUserManager!", "CreateDomainFromPayloadCache", "E:\\BrDR\\Release\\BrDRRel720\\BrDRRel720R1\\Source\\Domain\\BELNETEC.BrDR.Domain.Manager\\BaseManagers\\Generated\\DoGroupUserManager.gen.cs");
                return null;
            }

            // Set the external reference service for the domain objects
            DoExternalReferenceService doExternal = new DoExternalReferenceService();
            // The wiring matches Create, so loaded and new objects behave the same.
            dataControlObject.SetExternalReferenceService(doExternal);

            // Create the DoDomainPayloadMap for doGroupUser
            DoDomainPayloadMap doDomainPayloadMap = new DoDomainPayloadMap();
            // Populate before building the relationships.
            dataControlObject.PopulateDomainPayloadMap(doDomainPayloadMap);
            
            // Create the relationships
            dataControlObject.CreateInternalRelationships(doDomainPayloadMap);

            // The object is returned with the values held in the record.
            return doGroupUser;
        }

        #endregion
        
       
    }
}
