/*
 * Loads, saves and deletes group-user domain objects through one lazily created cache repository,
 * wrapping each payload it reads in a domain object. Each single retrieve, save and delete goes
 * through the base manager's hooks. A Pre step can short-circuit: a non-null object on retrieve,
 * or false on save or delete. A Post step runs only after the repository call produced an object
 * or reported success. Save chooses between create and update from the status of the payload
 * record, so the domain object must already carry its cache payload.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System;
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.General;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.General;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.General;

    using BELNETEC.BrDR.Repository.Cache;

    /// <summary>
    /// Manager Database for GroupUser
    /// </summary>
    internal class DoGroupUserManagerDatabase : DoGroupUserManager
    {
        /// <summary>
        /// Created on first use by GetRepositoryCache and reused by every later call on this
        /// manager instance.
        /// </summary>
        private AbwGroupUserRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the first creation of m_RepoCache so that callers arriving at the same time share
        /// one repository.
        /// </summary>
        private Object m_RepoCacheLock = new object();

        public override DoGroupUser Retrieve(int iGroupId)
        {
            //Pre Retrieve
            var preRet = (DoGroupUser)this.PreRetrieve(iGroupId);
            // A non-null result from the pre-hook is returned as is, skipping the repository and
            // PostRetrieve.
            if (preRet != null)
                return preRet;

            //Retrieve the payload
            AbwGroupUserPayloadCache payload = this.GetRepositoryCache().Read(iGroupId);
            // No payload for this id means no domain object; null is returned and PostRetrieve is
            // not called.
            if (payload == null)
                return null;
            //Create DO and assign its payload 
            var group = CreateDomainFromPayloadCache(payload);
            if (group == null)
                return null;

            //Post Retrieve
            PostRetrieve(group);

            return group;
        }

        public override DoGroupUser RetrieveByName(string sName)
        {
            //Pre Retrieve
            var preRet = (DoGroupUser)this.PreRetrieve(sName);
            if (preRet != null)
                return preRet;

            var repository = this.GetRepositoryCache();
            //Retrieve the payload
            sName = RemoveIllegalChars(sName);
            // Builds the filter text. Single quotes are doubled so the name stays one SQL literal,
            // so A'B becomes name LIKE 'A''B'. A null name becomes an empty literal.
            string sWhere = "name" + " LIKE " + "'" + (sName ?? string.Empty).Replace("'", "''") + @"' ";
            var result = repository.ReadAllWhere(sWhere);
            // Only the first matching payload is used; any further matches are ignored.
            if (result.Count == 0) return null;
            var payloadEnum = result[0];
            //Create DO and assign its payload 
            var group = CreateDomainFromPayloadCache(payloadEnum);
            if (group == null)
                return null;

            //Post Retrieve
            PostRetrieve(group);

            return group;
        }

        public override IReadOnlyList<DoGroupUser> RetrieveAll()
        {
            //Retrieve the payload
            var payload = GetRepositoryCache().ReadAll();
            List<DoGroupUser> grouplist = new List<DoGroupUser>();

            foreach (AbwGroupUserPayloadCache g in payload)
            {
                //Create DO and assign its payload 
                var group = CreateDomainFromPayloadCache(g);
                // If any one payload cannot be turned into a domain object, the whole call returns
                // null instead of a partial list.
                if (group == null)
                    return null;

                //Post Retrieve
                PostRetrieve(group);
                grouplist.Add(group);
            }
            return grouplist.AsReadOnly();
        }

        public override bool Save(DoGroupUser doGroupUser)
        {
            bool bRet = false;
            DoGroupUser objToSave = doGroupUser;
            var repository = this.GetRepositoryCache();
            //Assign updates to payload
            var payloadToSave = (AbwGroupUserPayloadCache)((IDoDataControlObject)objToSave).GetPayloadCache();
            var payloadRecordToSave = payloadToSave.GroupUserPayloadRecord;
            var bIsNew = false;
            var status = ((IPayloadRecord)payloadRecordToSave).Status;
            // Records marked New or Duplicate are inserted; any other status updates the existing
            // record.
            if (status == PayloadStatus.New || status == PayloadStatus.Duplicate) bIsNew = true;
            //Pre Save
            if (!this.PreSave(doGroupUser, bIsNew))
                return false;
            //Save the payload
            if (bIsNew)
            {
                bRet = repository.Create(payloadToSave);
            }
            else
            {
                bRet = repository.Update(payloadToSave);
            }
            // PostSave runs only when the repository reports success; a false from PreSave or from
            // the repository skips every post step.
            if (bRet)
            {
                //Post Save
                PostSave(doGroupUser, bIsNew);
            }
            return bRet;
        }

        public override bool Delete(int iGroupId)
        {
            //Pre Delete
            if (this.PreDelete(iGroupId) == false)
                return false;
            //Delete the payload
            var result = this.GetRepositoryCache().Delete(iGroupId);
            if (result)
            {
                //Post Delete
                PostDelete(iGroupId);
            }
            return result;
        }

        public override bool IsUniqueName(string sName)
        {
            // Passes 0 as the id, where the two-argument overload passes the caller's group id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iGroupId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iGroupId);
        }

        public override string FindUniqueName(string sName, DoGroupUser doGroupUser)
        {
            // The id is read through IDoGroupUserDataControl, so the object must implement that
            // interface or the cast throws.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoGroupUserDataControl)doGroupUser).GroupId);
        }

        private AbwGroupUserRepositoryCache GetRepositoryCache()
        {
            // The lock makes the null check and the creation one step; the new repository gets
            // OnRepositoryErrorAction as its error callback.
            lock (m_RepoCacheLock)
            {
                //Is repository already instantiated?
                if (m_RepoCache != null)
                {
                    return m_RepoCache;
                }
                //Create new instance of repository
                m_RepoCache = new AbwGroupUserRepositoryCache(new RepositoryErrorAction(OnRepositoryErrorAction));
                return m_RepoCache;
            }
        }
    }
}
