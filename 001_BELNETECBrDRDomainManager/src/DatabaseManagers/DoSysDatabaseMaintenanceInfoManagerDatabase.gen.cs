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
    /// Implements <see cref="BELNETEC.BrDR.Domain.Manager.BaseManagers.DoSysDatabaseMaintenanceInfoManager"/>.
    /// This is a database manager class. It reads and writes objects from and to a database.
    /// The corresponding Domain Object is <see cref="BELNETEC.BrDR.Domain.Sys.DoSysDatabaseMaintenanceInfo"/>.
    /// The corresponding payload is <see cref="BELNETEC.BrDR.Payload.Sys.AbwSysDbMaintenancePayload"/>.
    /// The corresponding repository is <see cref="BELNETEC.BrDR.Repository.Sys.AbwSysDbMaintenanceRepository"/>.
    /// (This class provides the operations to read and write single records.)
    /// The corresponding cached repository is <see cref="BELNETEC.BrDR.Repository.Cache.AbwSysDbMaintenanceRepositoryCache"/>.
    /// </summary>
    internal class DoSysDatabaseMaintenanceInfoManagerDatabase : DoSysDatabaseMaintenanceInfoManager
    {
        #region Fields

        // The object used to lock access to the cache repository.  It needs to be locked separately
        // from any object so that the methods GetRepository() see it.
        private object m_RepoCacheLock = new object();

        // The instance used for cache repository access.  It should be accessed through method GetRepositoryCache().
        // If it is locked in that method, the isolated repository object m_Repo may not be locked or this will
        // risk a dead lock.
        private AbwSysDbMaintenanceRepositoryCache m_RepoCache;

        #endregion

        #region Public manager methods

        /// <summary>
        /// Reads a Domain Object from the database.
        /// When this method is called, Save() cannot have previously have been called on this object instance.
        /// (NOTE: Retrieve() should not call Save(). If it must do so, the methods PostRetrieve() and PostSave() will both be called,
        /// and the behaviors they contain will both be performed.)
        /// </summary>
        /// <param name="sMaintenanceKeyword">
        /// The identifier of the Domain Object to read from the database.
        /// </param>
        /// <returns>
        /// The Domain Object that was read.
        /// May return null if sMaintenanceKeyword is not found and return is null.
        /// </returns>
        public override DoSysDatabaseMaintenanceInfo Retrieve (string sMaintenanceKeyword)
        {
            // Perform any pre-retrieve behaviors.  If it returns non-null, it is the domain object to use.
            var doSysDatabaseMaintenanceInfoPrev = (DoSysDatabaseMaintenanceInfo) PreRetrieve(sMaintenanceKeyword);
            // A non-null result from PreRetrieve short-circuits the read, so neither the
            // repository nor PostRetrieve is touched for that object.
            if (doSysDatabaseMaintenanceInfoPrev != null)
            {
                // The object is returned as PreRetrieve gave it, without running PostRetrieve on
                // it again.
                return doSysDatabaseMaintenanceInfoPrev;
            }

            // Read the object from the database.
            AbwSysDbMaintenancePayloadCache abwSysDbMaintenancePayloadCache = GetRepositoryCache().Read(sMaintenanceKeyword);
            // An unknown keyword yields null rather than an error.
            if (abwSysDbMaintenancePayloadCache == null)
            {
                // The object does not exist in the database, return a null.
                return null;
            }

            // Create the Domain Object from the Payload Object.
            DoSysDatabaseMaintenanceInfo doSysDatabaseMaintenanceInfo = CreateDomainFromPayloadCache(abwSysDbMaintenancePayloadCache);
            // A null here means the payload existed but could not be converted, which the caller
            // cannot tell apart from "not found".
            if (doSysDatabaseMaintenanceInfo == null)
            {
                // There was an error creating the Domain Object, return a null.
                return null;
            }

            // Perform any post-retrieve behaviors.
            PostRetrieve(doSysDatabaseMaintenanceInfo);

            // Return the Domain Object created.
            return doSysDatabaseMaintenanceInfo;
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
        public override DoSysDatabaseMaintenanceInfo RetrieveByName (string sName)
        {
            // Perform any pre-retrieve behaviors.  If it returns non-null, it is the domain object to use.
            var doSysDatabaseMaintenanceInfoPrev = (DoSysDatabaseMaintenanceInfo) PreRetrieve(sName);
            // PreRetrieve receives the name here, not the keyword, so the same hook is used for
            // both kinds of lookup.
            if (doSysDatabaseMaintenanceInfoPrev != null)
            {
                // The object is returned as PreRetrieve gave it, without running PostRetrieve on
                // it again.
                return doSysDatabaseMaintenanceInfoPrev;
            }

            // Read the objects from the database.
            AbwSysDbMaintenanceRepositoryCache abwSysDbMaintenanceRepositoryCache = GetRepositoryCache();

            // Remove any characters that are illegal for querying the database.
            sName = RemoveIllegalChars(sName);

            // Set up the where clause.
            string sWhereClause =
                "name LIKE '" + sName + "' ";

            // Get the list of AbwSysDbMaintenancePayload, which in this case is guaranteed to be either one object or no objects.
            IReadOnlyList<AbwSysDbMaintenancePayloadCache> abwSysDbMaintenancePayloadCacheList = abwSysDbMaintenanceRepositoryCache.ReadAllWhere(sWhereClause);
            // The name is built into the where clause with LIKE, so the result depends on
            // RemoveIllegalChars and on any pattern characters left in the name.
            int iNumObjects = abwSysDbMaintenancePayloadCacheList.Count;
            // An empty result means no matching name was found, and null is returned.
            if (iNumObjects == 0)
            {
                // There were no objects returned, return null.
                return null;
            }

            // Set the first object of the return list in the payload.  Do not close the payload,
            // because the payload is a reference to the copy in the repository, and we would be
            // closing that reference.
            AbwSysDbMaintenancePayloadCache abwSysDbMaintenancePayloadCache = abwSysDbMaintenancePayloadCacheList[0];

            // Create the Domain Object from the Payload Object.
            DoSysDatabaseMaintenanceInfo doSysDatabaseMaintenanceInfo = CreateDomainFromPayloadCache(abwSysDbMaintenancePayloadCache);
            // A null here means the first match existed but could not be converted, which the
            // caller cannot tell apart from "not found".
            if (doSysDatabaseMaintenanceInfo == null)
            {
                // There was an error creating the Domain Object, return a null.
                return null;
            }

            // Perform any post-retrieve behaviors.
            PostRetrieve(doSysDatabaseMaintenanceInfo);

            // Return the Domain Object created.
            return doSysDatabaseMaintenanceInfo;
        }

        /// <summary>
        /// Reads all Domain Objects from the database.
        /// </summary>
        /// <returns>
        /// An List of Domain Objects (empty if no objects are in the database).
        /// Returns null if a Domain Object could not be created.
        /// </returns>
        public override IReadOnlyList<DoSysDatabaseMaintenanceInfo> RetrieveAll ()
        {
            // Read the objects from the database.
            IReadOnlyList<AbwSysDbMaintenancePayloadCache> abwSysDbMaintenancePayloadCacheList = GetRepositoryCache().ReadAll();

            // Create a list of the domain objects to return.
            List<DoSysDatabaseMaintenanceInfo> doSysDatabaseMaintenanceInfoList = new List<DoSysDatabaseMaintenanceInfo>();

            // Select each corresponding return object from the list.
            foreach (AbwSysDbMaintenancePayloadCache abwSysDbMaintenancePayloadCache in abwSysDbMaintenancePayloadCacheList)
            {
                // Create the Domain Object from the Payload Object.
                DoSysDatabaseMaintenanceInfo doSysDatabaseMaintenanceInfo = CreateDomainFromPayloadCache(abwSysDbMaintenancePayloadCache);
                // One failed conversion discards the whole list and returns null, not a partial
                // list; PostRetrieve may already have run on earlier items.
                if (doSysDatabaseMaintenanceInfo == null)
                {
                    // There was an error creating the Domain Object, return a null.
                    return null;
                }

                // Perform any post-retrieve behaviors.
                PostRetrieve(doSysDatabaseMaintenanceInfo);

                // Add the Domain Object to the return list.
                doSysDatabaseMaintenanceInfoList.Add(doSysDatabaseMaintenanceInfo);
            }

            // Return the Domain Object list created.
            return doSysDatabaseMaintenanceInfoList.AsReadOnly();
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
            // Passes null as the excluded keyword, so every existing record counts as a possible
            // conflict.
            return GetRepositoryCache().IsUniqueName(sName, null);
        }

        /// <summary>
        /// Returns whether a and existing unique name (to the Domain Objects) of the specified value, where the identifier
        /// to compare the name is known to not be a conflict with any that of an existing object.  It can be used, for
        /// example, to check changing other attributes of a particular domain object without the name changing.
        /// </summary>
        /// <param name="sName">
        /// The value to check whether unique.
        /// </param>
        /// <param name="sMaintenanceKeyword">
        /// The identifier of the domain object whose value is known to not conflict with uniqueness.
        /// </param>
        /// <returns>
        /// True if the value is unique, false if it is not.
        /// If there is an error in the method, it returns false.
        /// </returns>
        public override bool IsUniqueName (string sName, string sMaintenanceKeyword)
        {
            // The record with sMaintenanceKeyword is left out of the comparison, so an object
            // keeping its own name still counts as unique.
            return GetRepositoryCache().IsUniqueName(sName, sMaintenanceKeyword);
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
        /// <param name="doSysDatabaseMaintenanceInfo">
        /// If this parameter is non-null, this gives the domain object that currently has the value, so that it is known
        /// not to be a conflict with itself.
        /// </param>
        /// <returns>
        /// The value of sName if it is unique, else a version of sName that is likely unique.
        /// If there is an error, string.Empty is returned.
        /// </returns>
        public override string FindUniqueName (string sName, DoSysDatabaseMaintenanceInfo doSysDatabaseMaintenanceInfo)
        {
            // The repository cache is fetched before the null check, so it is created even when no
            // domain object is given.
            AbwSysDbMaintenanceRepositoryCache abwSysDbMaintenanceRepositoryCache = GetRepositoryCache();
            // The implicit conversion needs no cast, so the domain type must implement the
            // data-control interface to expose MaintenanceKeyword.
            IDoSysDatabaseMaintenanceInfoDataControl doSysDatabaseMaintenanceInfoDataControl = doSysDatabaseMaintenanceInfo;

            // Find the unique name, excluding the domain object's own identifier if it is given.
            string sMaintenanceKeyword = doSysDatabaseMaintenanceInfoDataControl != null ? doSysDatabaseMaintenanceInfoDataControl.MaintenanceKeyword : null;
            // A null keyword means no record is excluded, so a new object's name is checked
            // against every existing record.
            return abwSysDbMaintenanceRepositoryCache.FindUniqueName(sName, sMaintenanceKeyword);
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
        private AbwSysDbMaintenanceRepositoryCache GetRepositoryCache ()
        {
            // Lock the repository cache lock to prevent other threads from changing the repository cache field in the manager.

            lock (m_RepoCacheLock)
            {
                // Check if the object used for database access has been instantiated.
                if (m_RepoCache == null)
                {
                    // The repository object has not been instantiated, so instantiate it.
                    m_RepoCache = new AbwSysDbMaintenanceRepositoryCache(this.OnRepositoryErrorAction);
                }

                // Return the object used for database access.
                return m_RepoCache;
            }
        }

        #endregion
    }
}
