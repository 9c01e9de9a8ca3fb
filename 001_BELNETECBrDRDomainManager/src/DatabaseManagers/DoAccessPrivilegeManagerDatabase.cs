using System;
using System.Collections.Generic;
using System.Linq;

using BELNETEC.BrDR.Domain.General;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.General;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    /// <summary>
    /// Database-backed manager for access privileges, including name lookups and unique-name
    /// helpers.
    /// </summary>
    class DoAccessPrivilegeManagerDatabase : BaseManagers.DoAccessPrivilegeManager
    {
        private object m_RepoCacheLock = new object();
        private AbwAccessPrivilegeRepositoryCache m_RepoCache = null;

        /// <summary>
        /// Retrieves the IDoAccessPrivilege with iAccessPrivilegeId from the Database or the IDoAccessPrivilege cache
        /// if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="iAccessPrivilegeId">The access privilege id of the object to retrieve</param>
        /// <returns>A IDoAccessPrivilege based on iAccessPrivilegeId or null if not found</returns>
        protected override DoAccessPrivilege Retrieve(int iAccessPrivilegeId)
        {
            //first try the cache
            DoAccessPrivilege doAccessPrivilege = this.PreRetrieve(iAccessPrivilegeId) as DoAccessPrivilege;

            //check if not null then return the IDomainObject IDoAccessPrivilege
            if (doAccessPrivilege != null)
            {
                return doAccessPrivilege;
            }

            AbwAccessPrivilegePayloadCache cache = this.GetRepositoryCache().Read(iAccessPrivilegeId);

            if (cache == null)
            {
                return null;
            }

            doAccessPrivilege = this.CreateDomainFromPayloadCache(cache);

            if (doAccessPrivilege == null)
            {
                return null;
            }

            this.PostRetrieve(doAccessPrivilege);
            
            return doAccessPrivilege;
        }

        /// <summary>
        /// Retrieves the IDoAccessPrivilege with given Name from the Database or 
        /// the IDoAccessPrivilege cache if it has already been retrieved by the BRIDGEWare application.
        /// </summary>
        /// <param name="sName">The name of the IDoAccessPrivilege to retrieve</param>
        /// <returns>A IDoAccessPrivilege based on name or null if not found</returns>
        protected override DoAccessPrivilege RetrieveByName(string sName)
        {
            //first try the cache
            DoAccessPrivilege doAccessPrivilege = this.PreRetrieve(sName) as DoAccessPrivilege;

            //check if not null then return the IDomainObject IDoAccessPrivilege
            if (doAccessPrivilege != null)
            {
                return doAccessPrivilege;
            }

            //get repository cache
            AbwAccessPrivilegeRepositoryCache repositoryCache = this.GetRepositoryCache();

            //strip any illegal characters
            sName = RemoveIllegalChars(sName);

            //escape quotes for the SQL literal
            if (sName != null)
            {
                sName = sName.Replace("'", "''");
            }

            //build the where
            string strWhere = "name LIKE '" + sName + "' ";

            IReadOnlyList<AbwAccessPrivilegePayloadCache> rows = repositoryCache.ReadAllWhere(strWhere);

            //if no rows were found
            if (rows.Count == 0)
            {
                return null;
            }

            //now convert to domain
            AbwAccessPrivilegePayloadCache cache = rows[0];

            doAccessPrivilege = this.CreateDomainFromPayloadCache(cache);

            if (doAccessPrivilege == null)
            {
                return null;
            }

            //post the retrieval
            this.PostRetrieve(doAccessPrivilege);

            return doAccessPrivilege;
        }

        /// <summary>
        /// Retrieves all IDoAccessPrivileges
        /// </summary>
        /// <returns>Returns a IList of IDoAccessPrivilege</returns>
        public override IReadOnlyList<DoAccessPrivilege> RetrieveAll()
        {
            // Returns null rather than a partial list if any one row fails to convert.
            IReadOnlyList<AbwAccessPrivilegePayloadCache> cache = this.GetRepositoryCache().ReadAll();

            List<DoAccessPrivilege> roles = new List<DoAccessPrivilege>();

            foreach (AbwAccessPrivilegePayloadCache roleCache in cache)
            {
                DoAccessPrivilege doRole = this.CreateDomainFromPayloadCache(roleCache);

                if (doRole == null)
                {
                    return null;
                }

                this.PostRetrieve(doRole);

                roles.Add(doRole);
            }

            return roles.AsReadOnly();
        }

        /// <summary>
        /// Save the specified IDoAccessPrivilege to the Database or cache depending
        /// on the DataControlState of the object.  If DataControlState is
        /// NotChangedExisting or ChangedExisting it is updated to the cache.
        /// If DataControlState is ChangedCreate or NotChangedCreate then
        /// it is created in the cache.
        /// </summary>
        /// <param name="doAccessPrivilege">IDoAccessPrivilege to save to the Database or cache</param>
        /// <returns>True if it was successful; false otherwise.</returns>
        protected override bool Save(DoAccessPrivilege doAccessPrivilege)
        {
            // Chooses create or update from the payload status: both create states insert, and
            // every other state updates.
            bool bResult = false;

            IDoDataControlObject doControlObject = (IDoDataControlObject)doAccessPrivilege;

            AbwAccessPrivilegeRepositoryCache repositoryCache = this.GetRepositoryCache();

            AbwAccessPrivilegePayloadCache payloadCache = (AbwAccessPrivilegePayloadCache)doControlObject.GetPayloadCache();

            AbwAccessPrivilegePayloadRecord payloadRecord = payloadCache.AccessPrivilegePayloadRecord;

            bool bCreate = false;

            if (payloadRecord.Status == PayloadStatus.ChangedCreate || payloadRecord.Status == PayloadStatus.NotChangedCreate)
            {
                bCreate = true;
            }

            if (!this.PreSave(doAccessPrivilege, bCreate))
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
                this.PostSave(doAccessPrivilege, bCreate);
            }

            return bResult;
        }

        /// <summary>
        /// Delete the IDoAccessPrivilege specified by iAccessPrivilegeId from the data  source based on
        /// the access type.
        /// </summary>
        /// <param name="iAccessPrivilegeId">Unique Id for the IDoAccessPrivilege</param>
        /// <returns>True if successful and false otherwise.</returns>
        protected override bool Delete(int iAccessPrivilegeId)
        {
            // The row is removed only when PreDelete allows it, and PostDelete runs only after the
            // repository delete succeeds.
            if (!this.PreDelete(iAccessPrivilegeId))
            {
                return false;
            }

            bool bResult = this.GetRepositoryCache().Delete(iAccessPrivilegeId);

            if (bResult)
            {
                this.PostDelete(iAccessPrivilegeId);
            }

            return bResult;
        }

        /// <summary>
        /// Checks to see if the name of the IDoAccessPrivilege is unique or not
        /// </summary>
        /// <param name="sName">IDoAccessPrivilege name</param>
        /// <returns>True if the IDoAccessPrivilege is unique; false if it is not</returns>
        public override bool IsUniqueName(string sName)
        {
            // Passes 0 as the id to exclude, so every existing record counts against the name.
            AbwAccessPrivilegeRepositoryCache repositoryCache = this.GetRepositoryCache();

            return repositoryCache.IsUniqueName(sName, 0);
        }

        /// <summary>
        /// Checks to see if the name of the IDoAccessPrivilege is unique or not, does not consider records with
        /// id equal to the id given
        /// </summary>
        /// <param name="sName">IDoAccessPrivilege name</param>
        /// <param name="iAccessPrivilegeId">IDoAccessPrivilege id</param>
        /// <returns>True if the IDoAccessPrivilege is unique; false if it is not</returns>
        public override bool IsUniqueName(string sName, int iAccessPrivilegeId)
        {
            // Skips the record with this id, so a privilege being renamed does not clash with its
            // own name.
            AbwAccessPrivilegeRepositoryCache repositoryCache = this.GetRepositoryCache();

            return repositoryCache.IsUniqueName(sName, iAccessPrivilegeId);
        }

        /// <summary>
        /// Finds a unique IDoAccessPrivilege name starting with sName
        /// </summary>
        /// <param name="sName">IDoAccessPrivilege name</param>
        /// <param name="doAccessPrivilege">IDoAccessPrivilege to be save with sName</param>
        /// <returns>sName if it is unique; otherwise a string beginning with the sName but appended to with a integer value</returns>
        public override string FindUniqueName(string sName, DoAccessPrivilege doAccessPrivilege)
        {
            // Passes this privilege's own id so that its current name does not count as taken.
            return this.GetRepositoryCache().FindUniqueName(sName, ((IDoAccessPrivilegeDataControl)doAccessPrivilege).AccessPrivilegeId);
        }


        /// <summary>
        /// Builds the repository cache on first use; the lock keeps two threads from each creating
        /// one.
        /// </summary>
        private AbwAccessPrivilegeRepositoryCache GetRepositoryCache()
        {
            lock (this.m_RepoCacheLock)
            {
                if (this.m_RepoCache == null)
                {
                    this.m_RepoCache = new AbwAccessPrivilegeRepositoryCache(this.OnRepositoryErrorAction);
                }
                return this.m_RepoCache;
            }
        }
    }
}
