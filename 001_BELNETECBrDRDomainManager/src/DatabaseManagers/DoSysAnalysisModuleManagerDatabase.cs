using System;
using System.Collections.Generic;
using System.Data.Common;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Database;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// This is a DBMS implementation of the manager
    /// </summary>
    /// <seealso cref="DoSysAnalysisModuleManager" />
    internal class DoSysAnalysisModuleManagerDatabase:DoSysAnalysisModuleManager
    {
        /// <summary>
        /// Guards the lazy creation in GetRepositoryCache so that concurrent callers share one
        /// repository cache.
        /// </summary>
        private readonly object m_RepoCacheLock = new object();

        /// <summary>
        /// Stays null until the first call to GetRepositoryCache, and is never reset after that.
        /// </summary>
        private AbwSysAnalysisModuleRepositoryCache m_RepoCache;

        /// <summary>
        /// This function will retrieve an instance of <see cref="DoSysAnalysisModule" />
        /// whose <see cref="DoSysAnalysisModule.ModuleGuid" /> matches the passed in sModuleGuid.
        /// If no matching record exists in this manager's data source, null is returned.
        /// </summary>
        /// <param name="sModuleGuid">The module unique identifier.</param>
        /// <returns>
        /// An instance of <see cref="DoSysAnalysisModule" /> with a 
        /// <see cref="DoSysAnalysisModule.ModuleGuid" /> matching the
        /// passed in sModuleGuid, or null if no matching record exists in this manager's data source.
        /// </returns>
        public override DoSysAnalysisModule Retrieve(string sModuleGuid)
        {
            // Check for pre-retrieve
            var domain = (DoSysAnalysisModule)PreRetrieve(sModuleGuid);
            // A non-null result from PreRetrieve skips the repository read and PostRetrieve
            // entirely.
            if (domain != null) { return domain; }

            // Read from source
            var payload = GetRepositoryCache().Read(sModuleGuid);
            // No record matched the GUID, so null is returned and PostRetrieve is not called.
            if (payload == null) { return null; }

            // Create the domain object
            var newDomain = CreateDomainFromPayloadCache(payload);
            // A payload that cannot be turned into a domain object is reported as not found.
            if (newDomain == null) { return null; }

            // Call post retrieve and return
            PostRetrieve(newDomain);
            // PostRetrieve runs only for objects built here from a payload.
            return newDomain;
        }

        /// <summary>
        /// This function will retrieve an instance of <see cref="DoSysAnalysisModule" />
        /// whose <see cref="DoSysAnalysisModule.Name" /> matches the passed in sName.
        /// If no matching record exists in this manager's data source, null is returned.
        /// </summary>
        /// <param name="sName">The module name.</param>
        /// <returns>
        /// An instance of <see cref="DoSysAnalysisModule" /> with a
        /// <see cref="DoSysAnalysisModule.Name" /> matching the
        /// passed in sName, or null if no matching record exists in this manager's data source.
        /// </returns>
        public override DoSysAnalysisModule RetrieveByName(string sName)
        {
            // Check for pre-retrieve
            var domain = (DoSysAnalysisModule)PreRetrieve(sName);
            // The raw name is passed to PreRetrieve before it is cleaned or quoted.
            if (domain != null) { return domain; }

            // Read from source
            var repoCache = GetRepositoryCache();
            // The name is cleaned first, so the quote doubling on the next line applies to the
            // cleaned text.
            sName = RemoveIllegalChars(sName);
            // Doubling each single quote keeps the name inside the SQL literal below. For example,
            // Dead 'n' Live becomes Dead ''n'' Live. A null name stays null.
            sName = sName?.Replace("'", "''");
            // The name is placed into a LIKE filter, so the match follows the database's LIKE
            // rules.
            var s = "name LIKE '" + sName + "' ";
            var payloadCaches = repoCache.ReadAllWhere(s);
            // An empty result means no name matched, so null is returned and PostRetrieve is not
            // called.
            if (payloadCaches.Count == 0) { return null; }

            // When several rows match, only the first is used, in whatever order ReadAllWhere
            // returns them.
            var payloadCache = payloadCaches[0];

            // Create the domain object
            var newDomain = CreateDomainFromPayloadCache(payloadCache);
            if (newDomain == null) { return null; }

            // Call post retrieve and return
            PostRetrieve(newDomain);
            return newDomain;
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="DoSysAnalysisModule" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>
        /// A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="DoSysAnalysisModule" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<DoSysAnalysisModule> RetrieveAll()
        {
            // Read from source
            var payloadCaches = GetRepositoryCache().ReadAll();

            // The result starts empty, so an empty repository yields an empty read-only list.
            var returnList = new List<DoSysAnalysisModule>();

            // Iterate over payloads to create domain objects
            foreach (var payloadCache in payloadCaches)
            {
                // Create the domain object
                var newDomain = CreateDomainFromPayloadCache(payloadCache);
                if (newDomain == null) { continue; }

                // Call post retrieve
                PostRetrieve(newDomain);
                // Objects are added in the order ReadAll returns them, each after its PostRetrieve
                // call.
                returnList.Add(newDomain);
            }

            // Return
            return returnList.AsReadOnly();
        }

        /// <summary>
        /// This method will save the passed in instance of <see cref="DoSysAnalysisModule" />
        /// parameter to this manger's data source. 
        /// If the instance exists in the data source then it is updated, otherwise it is created.
        /// </summary>
        /// <param name="doSysAnalysisModule">An instance of <see cref="DoSysAnalysisModule" />
        /// with data to save to this manger's data source.</param>
        /// <returns>True if the item saved successfully, false otherwise.</returns>
        public override bool Save(DoSysAnalysisModule doSysAnalysisModule)
        {
            // Stays false unless Create or Update reports success.
            var retVal = false;

            // Repo related
            var repoCache = GetRepositoryCache();

            // Create a payload cache for save
            var payloadCache = (AbwSysAnalysisModulePayloadCache)((IDoDataControlObject)doSysAnalysisModule).GetPayloadCache();
            // The payload record carries the status that decides below whether to insert or
            // update.
            var payload = payloadCache.SysAnalysisModulePayloadRecord;

            // Find out if the payload's status is Added or Deleted to determine creation or update of record
            var create = false;
            // Only Added and Deleted lead to Create. Every other status goes through Update.
            var currPayloadStatus = ((IPayloadRecord)payload).Status;
            // A Deleted record is written back through Create, so saving an object after its row
            // was removed inserts the row again.
            if (currPayloadStatus == PayloadStatus.Added || 
                currPayloadStatus == PayloadStatus.Deleted)
            { create = true; }

            // Call virtual to see if save is to proceed
            if (!PreSave(doSysAnalysisModule, create)) { return false; }

            // Save the new payload
            if (create)
            {
                // PostSave is called only when the repository call returns true, and it receives
                // the same create flag that PreSave saw.
                retVal = repoCache.Create(payloadCache);
            }
            else
            {
                // Save changes to repository
                retVal = repoCache.Update(payloadCache);
            }

            // Call virtual to let the world know
            if (retVal) { PostSave(doSysAnalysisModule, create); }

            // Return the value
            return retVal;
        }

        /// <summary>
        /// This method will delete an instance of <see cref="DoSysAnalysisModule" /> from
        /// this manger's data source that matches the passed in sModuleGuid.  
        /// </summary>
        /// <param name="sModuleGuid">The value of the unique identifier used to match the
        /// <see cref="DoSysAnalysisModule" /> to be deleted from this manger's data source.</param>
        /// <returns>
        /// True if the item deleted successfully successfully, false otherwise.
        /// </returns>
        public override bool Delete(string sModuleGuid)
        {
            // Call virtual to let world know we want to delete
            if (!PreDelete(sModuleGuid)) { return false; }

            // Call to the repository
            var retVal = GetRepositoryCache().Delete(sModuleGuid);

            // Call virtual to let the world know
            if (retVal) { PostDelete(sModuleGuid); }

            // PostDelete has already run if this is true. A veto from PreDelete returns false
            // without touching the repository.
            return retVal;
        }

        /// <summary>
        /// This method will check to ensure the passed in sName will be unique when saved.
        /// </summary>
        /// <param name="sName">The proposed name.</param>
        /// <returns>True if sName is unique, false otherwise.</returns>
        public override bool IsUniqueName(string sName)
        {
            // Passing null as the GUID means no record is excluded, so a name held by any record
            // counts as taken.
            var repoCache = GetRepositoryCache();

            // Check to see if this value is unique
            return repoCache.IsUniqueName(sName, null);
        }

        /// <summary>
        /// This method will check to ensure the passed in sName will be unique when saved, but 
        /// also lets the user pass in a ModuleGuid so we can exclude this existing record from
        /// the list of usable names.
        /// </summary>
        /// <param name="sName">The proposed name.</param>
        /// <param name="sModuleGuid">The GUID to check when ensuring uniqueness.</param>
        /// <returns>True if sName is unique, false otherwise.</returns>
        public override bool IsUniqueName(string sName, string sModuleGuid)
        {
            // The record with this GUID is left out of the check, so a module can keep its own
            // name when it is saved again.
            var repoCache = GetRepositoryCache();

            // Check to see if this value is unique
            return repoCache.IsUniqueName(sName, sModuleGuid);
        }

        /// <summary>
        /// This method will return the new name if the passed in name is not unique.
        /// </summary>
        /// <param name="sName">The name to check for uniqueness.</param>
        /// <param name="doSysAnalysisModule">The domain object to apply the new unique name to</param>
        /// <returns>The unique name.</returns>
        public override string FindUniqueName(string sName, DoSysAnalysisModule doSysAnalysisModule)
        {
            var repoCache = GetRepositoryCache();
            // The data-control interface is used to read the GUID of the module, which is excluded
            // when the repository searches for a free name.
            IDoSysAnalysisModuleDataControl dataControl = doSysAnalysisModule;

            // Find the unique name
            return repoCache.FindUniqueName(sName, dataControl.ModuleGuid);
        }

        /// <summary>
        /// Gets the repository cache.
        /// </summary>
        /// <returns></returns>
        private AbwSysAnalysisModuleRepositoryCache GetRepositoryCache()
        {
            // Creation happens inside the lock, so the null check and the assignment cannot
            // interleave between threads.
            lock (m_RepoCacheLock)
            {
                // Return this if it already exists
                if (m_RepoCache != null) { return m_RepoCache; }

                // Create
                m_RepoCache = new AbwSysAnalysisModuleRepositoryCache(OnRepositoryErrorAction);

                // Return
                return m_RepoCache;
            }
        }
    }
}
