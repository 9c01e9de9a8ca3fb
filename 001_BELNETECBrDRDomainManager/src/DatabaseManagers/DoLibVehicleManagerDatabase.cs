using System;
using System.Collections.Generic;
using System.Data;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Logging;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Every save and delete goes through PreSave or PreDelete, so the privilege check cannot be
    /// skipped from the data control level.
    /// </summary>
    internal class DoLibVehicleManagerDatabase : DoLibVehicleManager
    {
        //privilege ids for custom and standard library vehicles
        private const int cPrivilegeCustomLibraryVehicle = 8;
        /// <summary>
        /// These ids are passed to SysSecurity. Custom vehicles (22902) use the first one and
        /// standard vehicles (22904) use the second.
        /// </summary>
        private const int cPrivilegeStandardLibraryVehicle = 25;

        /// <summary>
        /// This is set in PreInit from the shared database connection, and the plain repository
        /// depends on it.
        /// </summary>
        private BELNETEC.BrDR.Repository.BrContext m_BrContext;
        private AbwLibVehicleRepository m_AbwLibVehicleRepository;
        private AbwLibVehicleRepositoryCache m_RepoCache = null;
        /// <summary>
        /// One lock guards the lazy creation of both the repository and the repository cache. Each
        /// one is built at most once for each manager instance.
        /// </summary>
        private object m_RepoCacheLock = new object();
        
        //constructor
        public DoLibVehicleManagerDatabase()
        {
        }
               
         //Perform initialization
        protected override void PreInit()
        {
            //let the base do it's thing
            base.PreInit();

            //database library object repositories use the BrContext, get its database connection
            System.Data.Common.DbConnection conn =
                BELNETEC.BrDR.Sys.Database.SysDatabase.GetConnection();

            //create a new repos context with the connection
            m_BrContext = new BELNETEC.BrDR.Repository.BrContext(conn);
        }
        
        //retrieve a list of lrfd vehicles
        public override IReadOnlyList<DoLibVehicle> RetrieveLrfdVehicles()
        {
            //build a retrieve where clause
            string sWhere = String.Format("LRFD_DESIGN_IND = '{0}' ", "T");

            //let this manager do the magic
            return RetrieveAllWhere(sWhere);
        }

        //retrieve pedestrian load
        public override DoLibVehicle RetrieveLibVehiclePedestrian()
        {
            //build a retrieve where clause
            string sWhere = "library_type = 22903 AND name like '%Pedestrian Load%'";

            //let this manager do the magic
            return RetrieveWhere(sWhere);
        }

        //find the library vehicle id that corresponds to the given library object
        public override int FindLibVehicleId(DoLibVehicle doLibVehicle)
        {
            //cast to payload library object to do the find in the repository
            AbwLibVehiclePayloadCache payload =
                (AbwLibVehiclePayloadCache)((IDoDataControlObject)doLibVehicle).GetPayloadCache();

            // The cache compares the payload's contents, not the object reference, so the id
            // returned is for whatever stored vehicle matches this payload.
            return GetRepositoryCache().FindLibVehicle(payload);
        }

        //Perform any database operations are needed before saving
        protected override bool PreSave(object obj, bool bIsNew)
        {
            //let the base do it's thing
            base.PreSave(obj, bIsNew);

            //some manager don't have access to the object to be saved --
            //DoLibVehicleManager for example doesn't, so these checks
            //would have to be done at the data control level if
            //not in the database manager.  It is far better, however,
            //to check security at the manager level because it insures
            //that we can never bypass security.
            //check security for this operation on this object type
            int iLibraryType = ((DoLibVehicle)obj).LibraryType.GetValue();
            // Only library types 22902 and 22904 can be saved. Any other value adds an error and
            // fails the save, so a new library type must get its own branch here with a privilege
            // id.
            if (iLibraryType == 22902) //custom library id
            {
                // bIsNew here comes from the payload status that Save works out, so a DIRTY record
                // is checked against create and not write.
                if (bIsNew)
                {
                    //check to see if user has create privilege
                    if (!SysSecurity.CanCreate(cPrivilegeCustomLibraryVehicle))
                    {
                        // The privilege name is looked up so that the message names what the user
                        // is missing.
                        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(cPrivilegeCustomLibraryVehicle) + " create privilege for DoLibVehicle");
                        // Returning false makes Save return false before the create runs.
                        return false;
                    }
                }
                else //not new
                {
                    //check to see if user has update/write privilege
                    if (!SysSecurity.CanWrite(cPrivilegeCustomLibraryVehicle))
                    {
                        // Returning false makes Save return false before the update runs.
                        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(cPrivilegeCustomLibraryVehicle) + " write privilege for DoLibVehicle");
                        // The update never runs after this return.
                        return false;
                    }
                }
            }
            else if (iLibraryType == 22904) //standard library id
            {
                // The rule for standard vehicles is the same as for custom vehicles, but it uses
                // the standard privilege id.
                if (bIsNew)
                {
                    //check to see if user has create privilege
                    if (!SysSecurity.CanCreate(cPrivilegeStandardLibraryVehicle))
                    {
                        // This is the same message pattern, using the standard privilege.
                        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(cPrivilegeStandardLibraryVehicle) + " create privilege for DoLibVehicle");
                        // Returning false blocks the create.
                        return false;
                    }
                }
                else //not new
                {
                    //check to see if user has update/write privilege
                    if (!SysSecurity.CanWrite(cPrivilegeStandardLibraryVehicle))
                    {
                        // This is the same message pattern, using the standard privilege.
                        SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(cPrivilegeStandardLibraryVehicle) + " write privilege for DoLibVehicle");
                        // Returning false blocks the update.
                        return false;
                    }
                }
            }
            else
            {
                // This also catches a library type of zero or an unset value, so an object without
                // a library type can never be saved.
                SysError.Add("Unsupported library type in DoLibVehicle manager!");
                // Returning false blocks the save.
                return false;
            }

            // Passing these checks only grants permission. The create or update is still done by
            // Save, and it can still fail.
            return true;
        }

        //Perform any database operations are needed before deleting
        protected override bool PreDelete(object obj)
        {
            //let the base do it's thing
            if (!base.PreDelete(obj))
                return false;

            //we have to get look up data so we can check privilege
            AbwLibVehicleRepository repos = GetRepository();
            // PreDelete takes an object, but Delete always passes the vehicle id, so this cast
            // expects a boxed int. Any other type throws InvalidCastException.
            int iId = (int)obj;
            // This read goes through the plain repository rather than the cache used by Delete
            // itself, so the privilege check sees what the database holds.
            AbwLibVehiclePayload payload = repos.Read(iId);
            // The id has no stored row, so the delete stops here without adding an error and
            // Delete returns false.
            if (payload == null)
                return false;

            int iLibraryType = payload.LibraryType;
            // These are the same two library types as in PreSave, but here the type comes from the
            // stored row, not from the caller's object. A vehicle can only be deleted under the
            // privilege of the library it is saved in.
            if (iLibraryType == 22902) //custom library id
            {
                //check to see if user has delete privilege
                if (!SysSecurity.CanDelete(cPrivilegeCustomLibraryVehicle))
                {
                    // This message names the custom delete privilege.
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(cPrivilegeCustomLibraryVehicle) + " delete privilege for DoLibVehicle");
                    // Returning false stops the delete.
                    return false;
                }
            }
            else if (iLibraryType == 22904) //standard library id
            {
                //check to see if user has delete privilege
                if (!SysSecurity.CanDelete(cPrivilegeStandardLibraryVehicle))
                {
                    // This message names the standard delete privilege.
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(cPrivilegeStandardLibraryVehicle) + " delete privilege for DoLibVehicle");
                    // Returning false stops the delete.
                    return false;
                }
            }
            else
            {
                // Stored rows with any other library type cannot be deleted through this manager.
                SysError.Add("Unsupported library type in DoLibVehicle manager!");
                // Returning false blocks the delete.
                return false;
            }

            // Here the delete is allowed.
            return true;
        }

        
        //------retrieve operations------------------------
        private IReadOnlyList<DoLibVehicle> RetrieveAllWhere(string sWhere)
        {
            //execute the where clause
            IReadOnlyList<AbwLibVehiclePayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(sWhere);

            //build a list
            List<DoLibVehicle> doLibVehicles = new List<DoLibVehicle>();

            //if the result is null (not same thing as empty) return empty list
            if (payloadCacheList == null)
                return doLibVehicles.AsReadOnly();

            // An empty list gives an empty result, not null.
            foreach (AbwLibVehiclePayloadCache doPayloadCache in payloadCacheList)
            {
                //get a domain object from the payload cache
                DoLibVehicle doLibVehicle = CreateDomainFromPayloadCache(doPayloadCache);
                // One payload that fails to convert makes the whole call return null, not a
                // shorter list. Callers have to handle null as well as an empty list.
                if (doLibVehicle == null)
                    return null;

                //Let us do anything needed after retrieving the object
                PostRetrieve(doLibVehicle);

                //add it to the list
                doLibVehicles.Add(doLibVehicle);
            }

            //return the read only list
            return doLibVehicles.AsReadOnly();
        }

        /// <summary>
        /// This returns only the first match. Any further rows that match the clause are ignored.
        /// </summary>
        private DoLibVehicle RetrieveWhere(string sWhere)
        {
            //execute the where clause
            IReadOnlyList<AbwLibVehiclePayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(sWhere);

            //if nothing was found return null
            if (payloadCacheList.Count == 0)
                return null;

            //get a domain object from the payload cache
            AbwLibVehiclePayloadCache doPayloadCache = payloadCacheList[0];
            // The cache list is used without a null check here. A null result from ReadAllWhere
            // would throw on Count, whereas RetrieveAllWhere guards against it.
            DoLibVehicle doLibVehicle = CreateDomainFromPayloadCache(doPayloadCache);
            // A payload that cannot be converted gives null, the same as finding no match.
            if (doLibVehicle == null)
                return null;

            //Let us do anything needed after retrieving the object
            PostRetrieve(doLibVehicle);

            // PostRetrieve runs only on the object that is returned.
            return doLibVehicle;
        }

        /// <summary>
        /// Only PreDelete uses the direct repository. Everything else goes through the cache.
        /// </summary>
        private AbwLibVehicleRepository GetRepository()
        {
            //this can be called from different threads so need locking
            lock (m_RepoCacheLock)
            {
                //make sure we have the resource we need
                if (m_AbwLibVehicleRepository != null)
                    return m_AbwLibVehicleRepository;

                // This needs m_BrContext, which PreInit sets up. If this runs before PreInit, the
                // repository gets a null context.
                m_AbwLibVehicleRepository = new AbwLibVehicleRepository(m_BrContext, OnRepositoryErrorAction);

                // Later calls return this same repository instance.
                return m_AbwLibVehicleRepository;
            }
        }

        /// <summary>
        /// A null result means that either no row exists for this id or the payload could not be
        /// turned into a domain object.
        /// </summary>
        public override DoLibVehicle Retrieve(int iVehicleId)
        {
            //Do anything needed before the retrieve
            DoLibVehicle doLibVehicle = (DoLibVehicle)PreRetrieve(iVehicleId);

            //the preretrieve may have retrieved the object.  If
            //so, we are done.
            if (doLibVehicle != null)
                return doLibVehicle;

            //do the actual retrieve and get the payload
            AbwLibVehiclePayloadCache doPayloadCache = GetRepositoryCache().Read(iVehicleId);
            // No cached row for this id gives null here, and no error is added.
            if (doPayloadCache == null)
                return null;

            //get a domain object from the payload
            doLibVehicle = CreateDomainFromPayloadCache(doPayloadCache);
            // A payload that cannot be converted also gives null, so callers cannot tell this from
            // a missing row.
            if (doLibVehicle == null)
                return null;

            //Let us do anything needed after retrieving the object
            PostRetrieve(doLibVehicle);

            //return the retrieved object
            return doLibVehicle;
        }
        
        /// <summary>
        /// PreRetrieve may already return the object by name. In that case the name is not cleaned
        /// and the database is not queried.
        /// </summary>
        public override DoLibVehicle RetrieveByName(string sName)
        {
            //Do anything needed before the retrieve
            DoLibVehicle doLibVehicle = (DoLibVehicle)PreRetrieve(sName);

            //the preretrieve may have retrieved the object.  If
            //so, we are done.
            if (doLibVehicle != null)
                return doLibVehicle;

            // The cache is fetched before the name is cleaned, so the repository cache exists even
            // when no row is found.
            AbwLibVehicleRepositoryCache repositoryCache = GetRepositoryCache();

            //handle single quotes
            sName = RemoveIllegalChars(sName);

            //build a retrieve where clause
            string sWhere = String.Format("name LIKE '{0}' ", sName);

            //do the actual retrieve and get the payload list
            IReadOnlyList<AbwLibVehiclePayloadCache> doPayloadCacheList =
            repositoryCache.ReadAllWhere(sWhere);

            //get the first and should be only one 
            if (doPayloadCacheList.Count == 0)
                return null;
            // Names are meant to be unique, so only the first row is used. LIKE treats % and _ in
            // sName as wildcards, so more than one row can match.
            AbwLibVehiclePayloadCache doPayloadCache = doPayloadCacheList[0];

            //get a domain object from the payload
            doLibVehicle = CreateDomainFromPayloadCache(doPayloadCache);
            // This matches the missing-row case above: both give null.
            if (doLibVehicle == null)
                return null;

            //Let us do anything needed after retrieving the object
            PostRetrieve(doLibVehicle);

            //return the retrieved object
            return doLibVehicle;
        }
        

        //Retrieve all
        public override IReadOnlyList<DoLibVehicle> RetrieveAll()
        {
            //do the actual retrieve and get the payload list
            IReadOnlyList<AbwLibVehiclePayloadCache> doPayloadCacheList =
                GetRepositoryCache().ReadAll();

            //create an empty list
            List<DoLibVehicle> doLibVehicleList = new List<DoLibVehicle>();

            //get a domain object from the paylod and place each one in
            //the list
            foreach (AbwLibVehiclePayloadCache doPayloadCache in doPayloadCacheList)
            {
                //get a domain object from the payload cache
                DoLibVehicle doLibVehicle = CreateDomainFromPayloadCache(doPayloadCache);
                // As in RetrieveAllWhere, one failed conversion discards the whole list and
                // returns null. Unlike that method, a null result from ReadAll is not guarded and
                // throws in the foreach.
                if (doLibVehicle == null)
                    return null;

                //Let us do anything needed after retrieving the object
                PostRetrieve(doLibVehicle);

                // Each object is added only after PostRetrieve has run on it.
                doLibVehicleList.Add(doLibVehicle);
            }

            // The read-only wrapper stops callers from changing the list that is returned.
            return doLibVehicleList.AsReadOnly();
        }
        

        //Save object
        public override bool Save(DoLibVehicle doLibVehicle)
        {
            // This stays false unless the create or update succeeds.
            bool success = false;

            //get the cache repo and do a create or update
            AbwLibVehicleRepositoryCache repositoryCache = GetRepositoryCache();

            //get the payload cache
            AbwLibVehiclePayloadCache doPayloadCache =
                (AbwLibVehiclePayloadCache)((IDoDataControlObject)doLibVehicle).GetPayloadCache();

            //get is new
            bool bIsNew = false;
            // NEW and DIRTY both count as new, so a DIRTY record is sent to Create and checked
            // against the create privilege, not write. Only other statuses reach Update and the
            // write check.
            PayloadStatus status = ((IPayloadRecord)doPayloadCache.LibVehiclePayloadRecord).Status;
            if (status == PayloadStatus.NEW ||
                status == PayloadStatus.DIRTY)
                bIsNew = true;

            //Let us do anything needed before saving the object
            if (!PreSave(doLibVehicle, bIsNew))
                return false;

            //do the appropriate action
            if (bIsNew)
                success = repositoryCache.Create(doPayloadCache);
            else
                success = repositoryCache.Update(doPayloadCache);

            //if successful, call PostSave
            if (success)
                PostSave(doLibVehicle, bIsNew);

            // When PreSave refuses, Save returns false and the reason is in SysError. PostSave
            // runs only after a successful Create or Update.
            return success;
        }
        

        //Delete object
        public override bool Delete(int iVehicleId)
        {
            //Do anything needed before we do the operation
            if (!PreDelete(iVehicleId))
                return false;

            //do the actual operation
            bool success = GetRepositoryCache().Delete(iVehicleId);

            //if successful, call postdelete
            if (success)
                PostDelete(iVehicleId);

            // PostDelete runs only when the cache delete succeeds. A refusal from PreDelete
            // returns false before anything is deleted.
            return success;
        }
        

        //Is a vehicle with the provided name already in the database?
        public override bool IsUniqueName(string sName)
        {
            // An id of 0 means no existing vehicle is excluded, so any vehicle with this name
            // makes it not unique.
            return GetRepositoryCache().IsUniqueName(sName,0);
        }
        

        //Is a vehicle with the provided name and provided id already in the database
        public override bool IsUniqueName(string sName, int iVehicleId)
        {
            // The vehicle with iVehicleId is left out of the check, so an existing vehicle can
            // keep its own name.
            return GetRepositoryCache().IsUniqueName(sName, iVehicleId);
        }
        

        //Returns the unique name that contains sName as the base name
        public override string FindUniqueName(string sName, DoLibVehicle doLibVehicle)
        {
            // The vehicle's own id is passed so that its current name does not count as taken.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLibVehicleDataControl)doLibVehicle).VehicleId);
        }
        
        //Get the repos cache
        private AbwLibVehicleRepositoryCache GetRepositoryCache()
        {
            //this can be called from different threads so need locking
            lock (m_RepoCacheLock)
            {
                // Later calls return the same cache instance.
                if (m_RepoCache != null)
                    return m_RepoCache;

                // Unlike the repository, the cache is built without m_BrContext, so it does not
                // depend on PreInit having run.
                m_RepoCache = new AbwLibVehicleRepositoryCache(OnRepositoryErrorAction);

                // The new cache is returned inside the lock, so it is fully set up before another
                // thread can see it.
                return m_RepoCache;
            }
        }
    }
}
