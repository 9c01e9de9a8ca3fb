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
    /// Implements <see cref="BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysDesignWaterLevelManager"/>.
    /// This is a database manager class. It reads and writes objects from and to a database.
    /// The corresponding Domain Object is <see cref="BELNETEC.BrDR.Domain.Sys.DoSysDesignWaterLevel"/>.
    /// The corresponding payload is <see cref="BELNETEC.BrDR.Payload.Sys.AbwSysDesignWaterLevelPayload"/>.
    /// The corresponding repository is <see cref="BELNETEC.BrDR.Repository.Sys.AbwSysDesignWaterLevelRepository"/>.
    /// (This class provides the operations to read and write single records.)
    /// The corresponding cached repository is <see cref="BELNETEC.BrDR.Repository.Cache.AbwSysDesignWaterLevelRepositoryCache"/>.
    /// </summary>
    internal class DoSysDesignWaterLevelManagerDatabase : DoSysDesignWaterLevelManager
    {
        #region Fields

        // The object used to lock access to the cache repository.  It needs to be locked separately
        // from any object so that the methods GetRepository() see it.
        private object m_RepoCacheLock = new object();

        // The instance used for cache repository access.  It should be accessed through method GetRepositoryCache().
        // If it is locked in that method, the isolated repository object m_Repo may not be locked or this will
        // risk a dead lock.
        private AbwSysDesignWaterLevelRepositoryCache m_RepoCache;

        #endregion

        #region Base manager methods

        /// <summary>
        /// Reads a Domain Object from the database.
        /// When this method is called, Save() cannot have previously have been called on this object instance.
        /// (NOTE: Retrieve() should not call Save(). If it must do so, the methods PostRetrieve() and PostSave() will both be called,
        /// and the behaviors they contain will both be performed.)
        /// </summary>
        /// <param name="iSysDesignWaterLevelId">
        /// The identifier of the Domain Object to read from the database.
        /// </param>
        /// <returns>
        /// The Domain Object that was read.
        /// May return null if iSysDesignWaterLevelId is not found and return is null.
        /// </returns>
        protected override DoSysDesignWaterLevel Retrieve (int iSysDesignWaterLevelId)
        {
            // Perform any pre-retrieve behaviors.  If it returns non-null, it is the domain object to use.
            var doSysDesignWaterLevelPrev = (DoSysDesignWaterLevel) PreRetrieve(iSysDesignWaterLevelId);
            // A non-null result from PreRetrieve short-circuits the read, so neither the
            // repository nor PostRetrieve is touched for that object.
            if (doSysDesignWaterLevelPrev != null)
            {
                // The object is returned as PreRetrieve gave it, without running PostRetrieve on
                // it again.
                return doSysDesignWaterLevelPrev;
            }

            // Read the object from the database.
            AbwSysDesignWaterLevelPayloadCache abwSysDesignWaterLevelPayloadCache = GetRepositoryCache().Read(iSysDesignWaterLevelId);
            // A missing identifier yields null rather than an error.
            if (abwSysDesignWaterLevelPayloadCache == null)
            {
                // The object does not exist in the database, return a null.
                return null;
            }

            // Create the Domain Object from the Payload Object.
            DoSysDesignWaterLevel doSysDesignWaterLevel = CreateDomainFromPayloadCache(abwSysDesignWaterLevelPayloadCache);
            // A null here means the payload existed but could not be converted, which the caller
            // cannot tell apart from "not found".
            if (doSysDesignWaterLevel == null)
            {
                // There was an error creating the Domain Object, return a null.
                return null;
            }

            // Perform any post-retrieve behaviors.
            PostRetrieve(doSysDesignWaterLevel);

            // Return the Domain Object created.
            return doSysDesignWaterLevel;
        }

        /// <summary>
        /// Reads a Domain Object from the database with the name.
        /// This method is different than other methods of this type, because this method finds an object by the name instead of by the
        /// identifier.  The reason why this method is different is that this record id using a sequential unique generator for identifiers,
        /// so the only way to get the identifier is to search using other attributes.
        /// </summary>
        /// <param name="sName">
        /// The name of the Domain Object to read from the database.
        /// </param>
        /// <returns>
        /// The Domain Object that was read.
        /// May return null if sName is not found and return is null.
        /// </returns>
        protected override DoSysDesignWaterLevel RetrieveByName (string sName)
        {
            // Perform any pre-retrieve behaviors.  If it returns non-null, it is the domain object to use.
            var doSysDesignWaterLevelPrev = (DoSysDesignWaterLevel) PreRetrieve(sName);
            // PreRetrieve receives the name here, not the identifier, so the same hook is used for
            // both kinds of lookup.
            if (doSysDesignWaterLevelPrev != null)
            {
                // The object is returned as PreRetrieve gave it, without running PostRetrieve on
                // it again.
                return doSysDesignWaterLevelPrev;
            }

            // Read the objects from the database.
            AbwSysDesignWaterLevelRepositoryCache abwSysDesignWaterLevelRepositoryCache = GetRepositoryCache();

            // Remove any characters that are illegal for querying the database.
            sName = RemoveIllegalChars(sName);

            // Set up the where clause.
            string sWhereClause =
                "name LIKE '" + sName + "' ";

            // Get the list of AbwSysDesignWaterLevelPayload, which in this case is guaranteed to be either one object or no objects.
            IReadOnlyList<AbwSysDesignWaterLevelPayloadCache> abwSysDesignWaterLevelPayloadCacheList = abwSysDesignWaterLevelRepositoryCache.ReadAllWhere(sWhereClause);
            // The name is built into the where clause with LIKE, so the result depends on
            // RemoveIllegalChars and on any pattern characters left in the name.
            int iNumObjects = abwSysDesignWaterLevelPayloadCacheList.Count;
            // An empty result means no matching name was found, and null is returned.
            if (iNumObjects == 0)
            {
                // There were no objects returned, return null.
                return null;
            }

            // Set the first object of the return list in the payload.  Do not close the payload,
            // because the payload is a reference to the copy in the repository, and we would be
            // closing that reference.
            AbwSysDesignWaterLevelPayloadCache abwSysDesignWaterLevelPayloadCache = abwSysDesignWaterLevelPayloadCacheList[0];

            // Create the Domain Object from the Payload Object.
            DoSysDesignWaterLevel doSysDesignWaterLevel = CreateDomainFromPayloadCache(abwSysDesignWaterLevelPayloadCache);
            // A null here means the first match existed but could not be converted, which the
            // caller cannot tell apart from "not found".
            if (doSysDesignWaterLevel == null)
            {
                // There was an error creating the Domain Object, return a null.
                return null;
            }

            // Perform any post-retrieve behaviors.
            PostRetrieve(doSysDesignWaterLevel);

            // Return the Domain Object created.
            return doSysDesignWaterLevel;
        }

        /// <summary>
        /// Reads all Domain Objects from the database.
        /// </summary>
        /// <returns>
        /// An List of Domain Objects (empty if no objects are in the database).
        /// Returns null if a Domain Object could not be created.
        /// </returns>
        public override IReadOnlyList<DoSysDesignWaterLevel> RetrieveAll ()
        {
            // Read the objects from the database.
            IReadOnlyList<AbwSysDesignWaterLevelPayloadCache> abwSysDesignWaterLevelPayloadCacheList = GetRepositoryCache().ReadAll();

            // Create a list of the domain objects to return.
            List<DoSysDesignWaterLevel> doSysDesignWaterLevelList = new List<DoSysDesignWaterLevel>();

            // Select each corresponding return object from the list.
            foreach (AbwSysDesignWaterLevelPayloadCache abwSysDesignWaterLevelPayloadCache in abwSysDesignWaterLevelPayloadCacheList)
            {
                // Create the Domain Object from the Payload Object.
                DoSysDesignWaterLevel doSysDesignWaterLevel = CreateDomainFromPayloadCache(abwSysDesignWaterLevelPayloadCache);
                // One failed conversion discards the whole list and returns null, not a partial
                // list; PostRetrieve may already have run on earlier items.
                if (doSysDesignWaterLevel == null)
                {
                    // There was an error creating the Domain Object, return a null.
                    return null;
                }

                // Perform any post-retrieve behaviors.
                PostRetrieve(doSysDesignWaterLevel);

                // Add the Domain Object to the return list.
                doSysDesignWaterLevelList.Add(doSysDesignWaterLevel);
            }

            // Return the Domain Object list created.
            return doSysDesignWaterLevelList.AsReadOnly();
        }

        /// <summary>
        /// Saves a Domain Object to the database.
        /// It is OK to call this method multiple times without the data necessarily having to have been changed in the
        /// Domain Object since the last call.
        /// </summary>
        /// <param name="doSysDesignWaterLevel">
        /// The Domain Object to save to the database.
        /// </param>
        /// <returns>
        /// True if the save to the database was successful.
        /// </returns>
        protected override bool Save (DoSysDesignWaterLevel doSysDesignWaterLevel)
        {
            // Stays false unless the repository Create or Update reports success, so every early
            // exit returns false.
            bool bSuccessfulSave = false;

            // The domain object is viewed through IDoDataControlObject to reach its payload cache,
            // which is what the repository actually writes.
            DoSysDesignWaterLevel doSysDesignWaterLevelT = doSysDesignWaterLevel;
            // Fetched before the status check so that the repository cache is created, under its
            // lock, even if PreSave refuses the save.
            AbwSysDesignWaterLevelRepositoryCache abwSysDesignWaterLevelRepositoryCache = GetRepositoryCache();
            // The cast assumes the payload cache is always this water-level payload type; any
            // other type throws InvalidCastException here.
            AbwSysDesignWaterLevelPayloadCache abwSysDesignWaterLevelPayloadCache = (AbwSysDesignWaterLevelPayloadCache) ((IDoDataControlObject) doSysDesignWaterLevelT).GetPayloadCache();

            // Determine if the payload is new.
            AbwSysDesignWaterLevelPayloadRecord abwSysDesignWaterLevelPayload = abwSysDesignWaterLevelPayloadCache.SysDesignWaterLevelPayloadRecord;
            // Only the record's status decides between insert and update; the identifier is not
            // consulted.
            bool bPayloadIsNew = false;
            // The status is read through IPayloadRecord, so this check depends on the record
            // implementing that interface.
            PayloadStatus payloadStatus = ((IPayloadRecord) abwSysDesignWaterLevelPayload).Status;
            // Added_Deleted also counts as new, so such a record takes the create path.
            if (payloadStatus == PayloadStatus.Added || payloadStatus == PayloadStatus.Added_Deleted)
            {
                // The payload is new.
                bPayloadIsNew = true;
            }

            // Perform any pre-save behaviors.
            if (!PreSave(doSysDesignWaterLevel, bPayloadIsNew))
            {
                // A false from PreSave stops the save; unlike the vehicle manager, no privilege
                // check follows, so PreSave is the only gate before the repository write.
                return false;
            }

            // See if the objects to be saved is new or not.
            if (bPayloadIsNew)
            {
                // The objects are new and need to be inserted.
                bSuccessfulSave = abwSysDesignWaterLevelRepositoryCache.Create(abwSysDesignWaterLevelPayloadCache);
            }
            else
            {
                // The objects are pre-existing and need to be updated.
                bSuccessfulSave = abwSysDesignWaterLevelRepositoryCache.Update(abwSysDesignWaterLevelPayloadCache);
            }

            // PostSave runs only after a successful repository write, so its side effects never
            // follow a failed save.
            if (bSuccessfulSave)
            {
                // Perform any post-save behaviors.
                PostSave(doSysDesignWaterLevel, bPayloadIsNew);
            }

            // Return whether the save was successful.
            return bSuccessfulSave;
        }

        /// <summary>
        /// Deletes a Domain Object from the database.
        /// It is OK to call this method on an object which has been deleted already or on an ojbect which is not in the database.
        /// </summary>
        /// <param name="iSysDesignWaterLevelId">
        /// The identifier of the Domain Object to delete from the database.
        /// </param>
        /// <returns>
        /// True if the delete was successful.
        /// </returns>
        protected override bool Delete (int iSysDesignWaterLevelId)
        {
            // Perform any pre-delete behaviors.
            bool bReturn = PreDelete(iSysDesignWaterLevelId);
            // No privilege is checked here, so a false from PreDelete is the only veto before the
            // repository delete.
            if (bReturn == false)
            {
                // Returns false, because this branch is reached only when bReturn is false.
                return bReturn;
            }

            // Delete the object.
            bool bSuccessfulDelete = GetRepositoryCache().Delete(iSysDesignWaterLevelId);
            // PostDelete runs only when the repository reports that the delete succeeded.
            if (bSuccessfulDelete)
            {
                // Perform any post-delete behaviors.
                PostDelete(iSysDesignWaterLevelId);
            }

            // Return whether the delete was successful.
            return bSuccessfulDelete;
        }

        /// <summary>
        /// Returns whether a new or existing unique name (to the Domain Objects) of the specified value.
        /// </summary>
        /// <param name="sName">
        /// The value to check whether unique.
        /// </param>
        /// <returns>
        /// True if the value is unique, false if it is not.
        /// If there is an error in the method, it returns false.
        /// </returns>
        public override bool IsUniqueName (string sName)
        {
            // Passes 0 as the excluded identifier, so no real record is excluded, provided no
            // record has identifier 0.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        /// <summary>
        /// Returns whether a and existing unique name (to the Domain Objects) of the specified value, where the identifier
        /// to compare the name is known to not be a conflict with any that of an existing object.  It can be used, for
        /// example, to check changing other attributes of a particular domain object without the name changing.
        /// </summary>
        /// <param name="sName">
        /// The value to check whether unique.
        /// </param>
        /// <param name="iSysDesignWaterLevelId">
        /// The identifier of the domain object whose value is known to not conflict with uniqueness.
        /// </param>
        /// <returns>
        /// True if the value is unique, false if it is not.
        /// If there is an error in the method, it returns false.
        /// </returns>
        public override bool IsUniqueName (string sName, int iSysDesignWaterLevelId)
        {
            // The record with iSysDesignWaterLevelId is left out of the comparison, so an object
            // keeping its own name still counts as unique.
            return GetRepositoryCache().IsUniqueName(sName, iSysDesignWaterLevelId);
        }
        /// <summary>
        /// Finds a unique version of the Name (to the current collection of Domain Objects).
        /// If sName is unique, it is returned.
        /// If it is not unique, "_N" is appended, where N is an increasing integer.  Any "_N" that may be on the desired value is removed
        /// before appending a suffix.  If there is an error, string.Empty is returned.
        /// </summary>
        /// <param name="sName">
        /// The value to convert to a unique version.
        /// </param>
        /// <param name="doSysDesignWaterLevel">
        /// If this parameter is non-null, this gives the domain object that currently has the value, so that it is known
        /// not to be a conflict with itself.
        /// </param>
        /// <returns>
        /// The value of sName if it is unique, else a version of sName that is likely unique.
        /// If there is an error, string.Empty is returned.
        /// </returns>
        public override string FindUniqueName (string sName, DoSysDesignWaterLevel doSysDesignWaterLevel)
        {
            // The repository cache is fetched before the null check, so it is created even when no
            // domain object is given.
            AbwSysDesignWaterLevelRepositoryCache abwSysDesignWaterLevelRepositoryCache = GetRepositoryCache();
            // The implicit conversion needs no cast, so the domain type must implement the
            // data-control interface to expose SysDesignWaterLevelId.
            IDoSysDesignWaterLevelDataControl doSysDesignWaterLevelDataControl = doSysDesignWaterLevel;

            // Find the unique name, excluding the domain object's own identifier if it is given.
            int iSysDesignWaterLevelId = doSysDesignWaterLevelDataControl != null ? doSysDesignWaterLevelDataControl.SysDesignWaterLevelId : 0;
            // When no domain object is given the identifier is 0, so every existing record is
            // checked for a conflict.
            return abwSysDesignWaterLevelRepositoryCache.FindUniqueName(sName, iSysDesignWaterLevelId);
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
        private AbwSysDesignWaterLevelRepositoryCache GetRepositoryCache ()
        {
            // Lock the repository cache lock to prevent other threads from changing the repository cache field in the manager.

            lock (m_RepoCacheLock)
            {
                // Check if the object used for database access has been instantiated.
                if (m_RepoCache == null)
                {
                    // The repository object has not been instantiated, so instantiate it.
                    m_RepoCache = new AbwSysDesignWaterLevelRepositoryCache(this.OnRepositoryErrorAction);
                }

                // Return the object used for database access.
                return m_RepoCache;
            }
        }

        #endregion
    }
}
