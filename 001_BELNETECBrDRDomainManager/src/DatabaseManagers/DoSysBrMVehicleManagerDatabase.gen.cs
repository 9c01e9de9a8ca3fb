using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Sys;
using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.Manager;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.ImportExport;
using BELNETEC.BrDR.Domain.VersionConvert.Sys;
using BELNETEC.BrDR.Domain.VersionConvert.Cache;
using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Implements <see cref="BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysBrMVehicleManager"/>.
    /// This is a database manager class. It reads and writes objects from and to a database.
    /// The corresponding Domain Object is <see cref="BELNETEC.BrDR.Domain.Sys.DoSysBrMVehicle"/>.
    /// The corresponding payload is <see cref="BELNETEC.BrDR.Payload.Sys.AbwSysPontisVehiclePayload"/>.
    /// The corresponding repository is <see cref="BELNETEC.BrDR.Repository.Sys.AbwSysPontisVehicleRepository"/>.
    /// (This class provides the operations to read and write single records.)
    /// The corresponding cached repository is <see cref="BELNETEC.BrDR.Repository.Cache.AbwSysPontisVehicleRepositoryCache"/>.
    /// </summary>
    internal class DoSysBrMVehicleManagerDatabase : DoSysBrMVehicleManager
    {
        #region Fields

        // The object used to lock access to the cache repository.  It needs to be locked separately
        // from any object so that the methods GetRepository() see it.
        private object m_RepoCacheLock = new object();

        // The instance used for cache repository access.  It should be accessed through method GetRepositoryCache().
        // If it is locked in that method, the isolated repository object m_Repo may not be locked or this will
        // risk a dead lock.
        private AbwSysPontisVehicleRepositoryCache m_RepoCache;

        #endregion

        #region Public manager methods

        /// <summary>
        /// Reads a Domain Object from the database.
        /// When this method is called, Save() cannot have previously have been called on this object instance.
        /// (NOTE: Retrieve() should not call Save(). If it must do so, the methods PostRetrieve() and PostSave() will both be called,
        /// and the behaviors they contain will both be performed.)
        /// </summary>
        /// <param name="iPontisVehicleId">
        /// The identifier of the Domain Object to read from the database.
        /// </param>
        /// <returns>
        /// The Domain Object that was read.
        /// May return null if iPontisVehicleId is not found and return is null.
        /// </returns>
        public override DoSysBrMVehicle Retrieve (int iPontisVehicleId)
        {
            // Perform any pre-retrieve behaviors.  If it returns non-null, it is the domain object to use.
            var doSysBrMVehiclePrev = (DoSysBrMVehicle) PreRetrieve(iPontisVehicleId);
            // A non-null result from PreRetrieve short-circuits the read entirely, so neither the
            // repository nor PostRetrieve is touched for that object.
            if (doSysBrMVehiclePrev != null)
            {
                // The object is returned as PreRetrieve gave it, without running PostRetrieve on
                // it again.
                return doSysBrMVehiclePrev;
            }

            // Read the object from the database.
            AbwSysPontisVehiclePayloadCache abwSysPontisVehiclePayloadCache = GetRepositoryCache().Read(iPontisVehicleId);
            // A missing record yields null rather than an error, so callers must check for null
            // before use.
            if (abwSysPontisVehiclePayloadCache == null)
            {
                // The object does not exist in the database, return a null.
                return null;
            }

            // Create the Domain Object from the Payload Object.
            DoSysBrMVehicle doSysBrMVehicle = CreateDomainFromPayloadCache(abwSysPontisVehiclePayloadCache);
            // A null here means the payload existed but could not be turned into a domain object,
            // so it is indistinguishable from "not found" to the caller.
            if (doSysBrMVehicle == null)
            {
                // There was an error creating the Domain Object, return a null.
                return null;
            }

            // Perform any post-retrieve behaviors.
            PostRetrieve(doSysBrMVehicle);

            // Return the Domain Object created.
            return doSysBrMVehicle;
        }

        /// <summary>
        /// Reads all Domain Objects from the database.
        /// </summary>
        /// <returns>
        /// An List of Domain Objects (empty if no objects are in the database).
        /// Returns null if a Domain Object could not be created.
        /// </returns>
        public override IReadOnlyList<DoSysBrMVehicle> RetrieveAll ()
        {
            // Read the objects from the database.
            IReadOnlyList<AbwSysPontisVehiclePayloadCache> abwSysPontisVehiclePayloadCacheList = GetRepositoryCache().ReadAll();

            // Create a list of the domain objects to return.
            List<DoSysBrMVehicle> doSysBrMVehicleList = new List<DoSysBrMVehicle>();

            // Select each corresponding return object from the list.
            foreach (AbwSysPontisVehiclePayloadCache abwSysPontisVehiclePayloadCache in abwSysPontisVehiclePayloadCacheList)
            {
                // Create the Domain Object from the Payload Object.
                DoSysBrMVehicle doSysBrMVehicle = CreateDomainFromPayloadCache(abwSysPontisVehiclePayloadCache);
                // One failed conversion discards the whole list and returns null, not a partial
                // list; PostRetrieve may already have run on earlier items.
                if (doSysBrMVehicle == null)
                {
                    // There was an error creating the Domain Object, return a null.
                    return null;
                }

                // Perform any post-retrieve behaviors.
                PostRetrieve(doSysBrMVehicle);

                // Add the Domain Object to the return list.
                doSysBrMVehicleList.Add(doSysBrMVehicle);
            }

            // Return the Domain Object list created.
            return doSysBrMVehicleList.AsReadOnly();
        }

        /// <summary>
        /// Saves a Domain Object to the database.
        /// It is OK to call this method multiple times without the data necessarily having to have been changed in the
        /// Domain Object since the last call.
        /// </summary>
        /// <param name="doSysBrMVehicle">
        /// The Domain Object to save to the database.
        /// </param>
        /// <returns>
        /// True if the save to the database was successful.
        /// </returns>
        public override bool Save (DoSysBrMVehicle doSysBrMVehicle)
        {
            // Stays false unless the repository Create or Update reports success, so every early
            // exit returns false.
            bool bSuccessfulSave = false;

            // The domain object is viewed through IDoDataControlObject to reach its payload cache,
            // which is what the repository actually writes.
            DoSysBrMVehicle doSysBrMVehicleT = doSysBrMVehicle;
            // Fetched before the status check so that the repository cache is created, under its
            // lock, even if the save is later refused.
            AbwSysPontisVehicleRepositoryCache abwSysPontisVehicleRepositoryCache = GetRepositoryCache();
            // The cast assumes the domain object's payload cache is always this vehicle payload
            // type; any other type throws InvalidCastException here.
            AbwSysPontisVehiclePayloadCache abwSysPontisVehiclePayloadCache = (AbwSysPontisVehiclePayloadCache) ((IDoDataControlObject) doSysBrMVehicleT).GetPayloadCache();

            // Determine if the payload is new.
            AbwSysPontisVehiclePayloadRecord abwSysPontisVehiclePayload = abwSysPontisVehiclePayloadCache.SysPontisVehiclePayloadRecord;
            // Only the record's status decides between insert and update; the identifier is not
            // consulted.
            bool bPayloadIsNew = false;
            // The status is read through IPayloadRecord, so this check depends on the record
            // implementing that interface.
            PayloadStatus payloadStatus = ((IPayloadRecord) abwSysPontisVehiclePayload).Status;
            // Added_Deleted also counts as new, so such a record takes the create path and needs
            // create privilege rather than write privilege.
            if (payloadStatus == PayloadStatus.Added || payloadStatus == PayloadStatus.Added_Deleted)
            {
                // The payload is new.
                bPayloadIsNew = true;
            }

            // Perform any pre-save behaviors.
            if (!PreSave(doSysBrMVehicle, bPayloadIsNew))
            {
                // A false from PreSave stops the save before any privilege check or repository
                // call, and PostSave is not run.
                return false;
            }

            // See if the objects to be saved is new or not.
            if (bPayloadIsNew)
            {
                // The objects are new and need to be inserted.
                // Check if the user has permission to create the objects.
                if (!SysSecurity.CanCreate(PrivilegeEnum.SysPontisVehicle))
                {
                    // The refusal is reported through SysError and the method returns false;
                    // nothing is thrown.
                    SysError.Add ("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeEnum.SysPontisVehicle) + " create privilege for DoSysBrMVehicle");
                    // Returning here skips Create and PostSave, so a refused insert leaves the
                    // database unchanged.
                    return false;
                }
                // Create is reached only after both PreSave and the create-privilege check pass.
                bSuccessfulSave = abwSysPontisVehicleRepositoryCache.Create(abwSysPontisVehiclePayloadCache);
            }
            else
            {
                // The objects are pre-existing and need to be updated.
                // Check if the user has permission to write the objects.
                if (!SysSecurity.CanWrite(PrivilegeEnum.SysPontisVehicle))
                {
                    // Updates are guarded by write privilege, which is separate from the create
                    // privilege checked for new records.
                    SysError.Add ("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeEnum.SysPontisVehicle) + " write privilege for DoSysBrMVehicle");
                    // Returning here skips Update and PostSave, so a refused update leaves the
                    // database unchanged.
                    return false;
                }
                // Update is reached only for records whose status is not Added or Added_Deleted.
                bSuccessfulSave = abwSysPontisVehicleRepositoryCache.Update(abwSysPontisVehiclePayloadCache);
            }

            // PostSave runs only after a successful repository write, so its side effects never
            // follow a failed save.
            if (bSuccessfulSave)
            {
                // Perform any post-save behaviors.
                PostSave(doSysBrMVehicle, bPayloadIsNew);
            }

            // Return whether the save was successful.
            return bSuccessfulSave;
        }

        /// <summary>
        /// Deletes a Domain Object from the database.
        /// It is OK to call this method on an object which has been deleted already or on an ojbect which is not in the database.
        /// </summary>
        /// <param name="iPontisVehicleId">
        /// The identifier of the Domain Object to delete from the database.
        /// </param>
        /// <returns>
        /// True if the delete was successful.
        /// </returns>
        public override bool Delete (int iPontisVehicleId)
        {
            // Check if the user has permission to delete the objects.
            if (!SysSecurity.CanDelete(PrivilegeEnum.SysPontisVehicle))
            {
                // Privilege is checked before PreDelete, so PreDelete never runs for a user who
                // lacks delete privilege.
                SysError.Add ("User does not have " + SysSecurity.GetPrivilegeName(PrivilegeEnum.SysPontisVehicle) + " delete privilege for DoSysBrMVehicle");
                // Returning here leaves the record untouched and skips PreDelete and PostDelete.
                return false;
            }

            // Perform any pre-delete behaviors.
            bool bReturn = PreDelete(iPontisVehicleId);
            // A false from PreDelete vetoes the delete before the repository is called.
            if (bReturn == false)
            {
                // Returns false, because this branch is reached only when bReturn is false.
                return bReturn;
            }

            // Delete the object.
            bool bSuccessfulDelete = GetRepositoryCache().Delete(iPontisVehicleId);
            // PostDelete runs only when the repository reports that the delete succeeded.
            if (bSuccessfulDelete)
            {
                // Perform any post-delete behaviors.
                PostDelete(iPontisVehicleId);
            }

            // Return whether the delete was successful.
            return bSuccessfulDelete;
        }
        #endregion

        #region Private manager methods

        /// <summary>
        /// Returns the repository cache object for this manager.
        /// This should always be called before trying to access the repository cache.
        /// </summary>
        /// <returns>
        /// The repository cache for acessing the database.
        /// </returns>
        private AbwSysPontisVehicleRepositoryCache GetRepositoryCache ()
        {
            // Lock the repository cache lock to prevent other threads from changing the repository cache field in the manager.

            lock (m_RepoCacheLock)
            {
                // Check if the object used for database access has been instantiated.
                if (m_RepoCache == null)
                {
                    // The repository object has not been instantiated, so instantiate it.
                    m_RepoCache = new AbwSysPontisVehicleRepositoryCache(this.OnRepositoryErrorAction);
                }

                // Return the object used for database access.
                return m_RepoCache;
            }
        }

        #endregion
    }
}
