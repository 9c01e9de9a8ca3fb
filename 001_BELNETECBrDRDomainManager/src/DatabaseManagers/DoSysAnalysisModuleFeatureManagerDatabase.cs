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
    /// <seealso cref="DoSysAnalysisModuleFeatureManager" />
    internal class DoSysAnalysisModuleFeatureManagerDatabase:DoSysAnalysisModuleFeatureManager
    {
        /// <summary>
        /// Guards the lazy creation in GetRepositoryCache so that concurrent callers share one
        /// repository cache.
        /// </summary>
        private readonly object m_RepoCacheLock = new object();

        /// <summary>
        /// Stays null until the first call to GetRepositoryCache, and is never reset after that.
        /// </summary>
        private AbwSysAnalModuleFeatureRepositoryCache m_RepoCache;

        /// <summary>
        /// This function will retrieve an instance of <see cref="DoSysAnalysisModuleFeature" />
        /// whose <see cref="DoSysAnalysisModuleFeature.ModuleFeatureId" /> matches the passed in iModuleFeatureId.
        /// If no matching record exists in this manager's data source, null is returned.
        /// </summary>
        /// <param name="iModuleFeatureId">The module feature identifier.</param>
        /// <returns>
        /// An instance of <see cref="DoSysAnalysisModuleFeature" /> with a 
        /// <see cref="DoSysAnalysisModuleFeature.ModuleFeatureId" /> matching the
        /// passed in iModuleFeatureId, or null if no matching record exists in this manager's data source.
        /// </returns>
        public override DoSysAnalysisModuleFeature Retrieve(int iModuleFeatureId)
        {
            // Check for pre-retrieve
            var domain = (DoSysAnalysisModuleFeature)PreRetrieve(iModuleFeatureId);
            // Features are keyed by an integer id rather than a GUID. A non-null result from
            // PreRetrieve skips the read and PostRetrieve.
            if (domain != null) { return domain; }

            // Read from source
            var payload = GetRepositoryCache().Read(iModuleFeatureId);
            // No record matched the id, so null is returned and PostRetrieve is not called.
            if (payload == null) { return null; }

            // Create the domain object
            var newDomain = CreateDomainFromPayloadCache(payload);
            // A payload that cannot be turned into a domain object is reported as not found.
            if (newDomain == null) { return null; }

            // Call post retrieve and return
            PostRetrieve(newDomain);
            // PostRetrieve runs only for objects built here, never for objects that PreRetrieve
            // supplied.
            return newDomain;
        }

        /// <summary>
        /// This function will retrieve all instances of <see cref="DoSysAnalysisModuleFeature" />
        /// including all child instances. If no records exist in this manager's data source, then an
        /// empty read-only-list of type <see cref="IReadOnlyList{T}" /> is returned.
        /// </summary>
        /// <returns>
        /// A list of type <see cref="IReadOnlyList{T}" /> containing all records
        /// of <see cref="DoSysAnalysisModuleFeature" />, or an empty read-only-list of 
        /// type <see cref="IReadOnlyList{T}" /> if no records exist in this manager's data source.
        /// </returns>
        public override IReadOnlyList<DoSysAnalysisModuleFeature> RetrieveAll()
        {
            // Read from source
            var payloadCaches = GetRepositoryCache().ReadAll();

            // The result starts empty, so an empty repository yields an empty read-only list.
            var returnList = new List<DoSysAnalysisModuleFeature>();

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
        /// This method will save the passed in instance of <see cref="DoSysAnalysisModuleFeature" />
        /// parameter to this manger's data source. 
        /// If the instance exists in the data source then it is updated, otherwise it is created.
        /// </summary>
        /// <param name="doSysAnalysisModuleFeature">The module feature.</param>
        /// <returns>
        /// True if the item saved successfully, false otherwise.
        /// </returns>
        public override bool Save(DoSysAnalysisModuleFeature doSysAnalysisModuleFeature)
        {
            // Stays false unless Create or Update reports success.
            var retVal = false;

            // Repo related
            var repoCache = GetRepositoryCache();

            // Create a payload cache for save
            var payloadCache = (AbwSysAnalModuleFeaturePayloadCache)((IDoDataControlObject)doSysAnalysisModuleFeature).GetPayloadCache();
            // The payload record carries the status that decides below whether to insert or
            // update.
            var payload = payloadCache.SysAnalModuleFeaturePayloadRecord;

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
            if (!PreSave(doSysAnalysisModuleFeature, create)) { return false; }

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
            if (retVal) { PostSave(doSysAnalysisModuleFeature, create); }

            // Return the value
            return retVal;
        }

        /// <summary>
        /// This method will delete an instance of <see cref="DoSysAnalysisModuleFeature" /> from
        /// this manger's data source that matches the passed in iModuleFeatureId.  
        /// </summary>
        /// <param name="iModuleFeatureId">The value of the unique identifier used to match the
        /// <see cref="DoSysAnalysisModuleFeature" /> to be deleted from this manger's data source.</param>
        /// <returns>
        /// True if the item deleted successfully successfully, false otherwise.
        /// </returns>
        public override bool Delete(int iModuleFeatureId)
        {
            // Call virtual to let world know we want to delete
            if (!PreDelete(iModuleFeatureId)) { return false; }

            // Call to the repository
            var retVal = GetRepositoryCache().Delete(iModuleFeatureId);

            // Call virtual to let the world know
            if (retVal) { PostDelete(iModuleFeatureId); }

            // PostDelete has already run if this is true. A veto from PreDelete returns false
            // without touching the repository.
            return retVal;
        }

        /// <summary>
        /// Gets the repository cache.
        /// </summary>
        /// <returns></returns>
        private AbwSysAnalModuleFeatureRepositoryCache GetRepositoryCache()
        {
            // Creation happens inside the lock, so the null check and the assignment cannot
            // interleave between threads.
            lock (m_RepoCacheLock)
            {
                // Return this if it already exists
                if (m_RepoCache != null) { return m_RepoCache; }

                // Create
                m_RepoCache = new AbwSysAnalModuleFeatureRepositoryCache(OnRepositoryErrorAction);

                // Return
                return m_RepoCache;
            }
        }
    }
}
