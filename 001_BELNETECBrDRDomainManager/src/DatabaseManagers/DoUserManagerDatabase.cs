using System.Collections.Generic;
using System.Linq;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.Error;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed user manager that adds permission checks before a person is deleted.
    /// </summary>
    class DoUserManagerDatabase : BaseManagers.DoUserManager
    {
        private object m_RepoCacheLock = new object();
        private AbwPersonRepositoryCache m_RepoCache = null;

        /// <summary>
        //  Does some post validation for the PreDelete method. 
        /// </summary>
        /// <param name="obj">User Id as an object</param>
        /// <returns>Only true if the user is allowed to delete users</returns>
        protected override bool PreDelete(object obj)
        {
            //call the base method
            if (!base.PreDelete(obj))
            {
                // Each check below adds its own message to SysError before returning false, so the
                // caller can show why the delete was refused.
                return false;
            }

            //make sure the user has access to delete users
            if (!SysSecurity.CanDelete(AccessPrivilegeList.User))
            {
                SysError.Add(@"User doesnt have privileges to delete other user!", "PreDelete");
                return false;
            }

            //explicit cast of obj to int
            int iPersonId = (int)obj;

            //make sure the person to be deleted is not the logged in user
            if (SysSecurity.UserId == iPersonId)
            {
                SysError.Add(@"Users are not allowed to remove themselves.", "PreDelete");
                return false;
            }

            //if there are any events then let them know they cant delete
            if (BRIDGEWare.GetManager<BaseManagers.DoEventManager>().UserExists(iPersonId))
            {
                SysError.Add(@"The user has events in the database", "PreDelete");
                SysError.Add(@"Suggestion: Deactivate the user instead of deleteing him/her.", "PreDelete");
                SysError.Add(@"Unable to delete the user.", "PreDelete");
                return false;
            }

            return true;

        }

        /// <summary>
        /// Retrieves the IDoUser with iPersonId from the Database or the IDoUser cache
        /// if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="iPersonId">The iPersonId of the IDoUser to retrieve</param>
        /// <returns>A IDoUser based on iPersonId or null if not found</returns>
        public override DoUser Retrieve(int iPersonId)
        {
            //first try the cache
            DoUser doUser = this.PreRetrieve(iPersonId) as DoUser;

            //check if not null then return the IDomainObject IDoUser
            if (doUser != null)
            {
                return doUser;
            }

            // Reaching this point means the user was not in the domain cache, so the row is read
            // from the repository.
            AbwPersonPayloadCache cache = this.GetRepositoryCache().Read(iPersonId);

            if (cache == null)
            {
                return null;
            }

            doUser = this.CreateDomainFromPayloadCache(cache);

            if (doUser == null)
            {
                return null;
            }

            this.PostRetrieve(doUser);

            return doUser;
        }

        /// <summary>
        /// Retrieves all IDoUsers
        /// </summary>
        /// <returns>Returns a IList of IDoUsers</returns>
        public override IReadOnlyList<DoUser> RetrieveAll()
        {
            // Returns null rather than a partial list if any one row fails to convert.
            IReadOnlyList<AbwPersonPayloadCache> cache = this.GetRepositoryCache().ReadAll();

            List<DoUser> userList = new List<DoUser>();

            foreach (AbwPersonPayloadCache personPayloadCache in cache)
            {
                DoUser doUser = this.CreateDomainFromPayloadCache(personPayloadCache);

                if (doUser == null)
                {
                    return null;
                }

                this.PostRetrieve(doUser);

                userList.Add(doUser);
            }

            return userList.AsReadOnly();
        }

        /// <summary>
        /// Save the specified IDoUser to the Database or cache depending
        /// on the DataControlState of the object.  If DataControlState is
        /// NotChangedExisting or ChangedExisting it is updated to the cache.
        /// If DataControlState is ChangedCreate or NotChangedCreate then
        /// it is created in the cache.
        /// </summary>
        /// <param name="doUser">IDoUser to save to the Database or cache</param>
        /// <returns>True if it was successful; false otherwise.</returns>
        public override bool Save(DoUser doUser)
        {
            // Chooses create or update from the payload status: both create states insert, and
            // every other state updates.
            bool bResult = false;

            IDoDataControlObject doControlObject = (IDoDataControlObject)doUser;

            AbwPersonRepositoryCache repositoryCache = this.GetRepositoryCache();

            AbwPersonPayloadCache payloadCache = (AbwPersonPayloadCache)doControlObject.GetPayloadCache();

            AbwPersonPayloadRecord payloadRecord = payloadCache.PersonPayloadRecord;

            bool bCreate = false;

            if (payloadRecord.Status == PayloadStatus.ChangedCreate || payloadRecord.Status == PayloadStatus.NotChangedCreate)
            {
                bCreate = true;
            }

            if (!this.PreSave(doUser, bCreate))
            {
                return false;
            }

            if (bCreate)
            {
                bResult = repositoryCache.Create(payloadCache);
            }
            else
            {
                bResult = repositoryCache.Update(payloadCache);
            }

            if (bResult)
            {
                this.PostSave(doUser, bCreate);
            }

            return bResult;
        }

        /// <summary>
        /// Delete the IDoUser specified by iPersonId from the data  source based on
        /// the access type.
        /// </summary>
        /// <param name="iPersonId">Unique Id for the IDoUser</param>
        /// <returns>True if successful and false otherwise.</returns>
        public override bool Delete(int iPersonId)
        {
            // PreDelete holds the privilege, self-delete and event checks. The row is removed only
            // when all of them pass.
            if (!this.PreDelete(iPersonId))
            {
                return false;
            }

            bool bResult = this.GetRepositoryCache().Delete(iPersonId);

            if (bResult)
            {
                // PostDelete runs only after the repository delete succeeds.
                this.PostDelete(iPersonId);
            }

            return bResult;
        }

        /// <summary>
        /// Builds the repository cache on first use; the lock keeps two threads from each creating
        /// one.
        /// </summary>
        private AbwPersonRepositoryCache GetRepositoryCache()
        {
            lock (this.m_RepoCacheLock)
            {
                if (this.m_RepoCache == null)
                {
                    this.m_RepoCache = new AbwPersonRepositoryCache(this.OnRepositoryErrorAction);
                }
                return this.m_RepoCache;
            }
        }
    }
}
