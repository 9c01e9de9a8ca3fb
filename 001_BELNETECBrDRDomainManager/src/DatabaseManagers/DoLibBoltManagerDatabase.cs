/*
 * Manages library bolt domain objects through a lazily created cache repository, with the same Pre
 * and Post hook flow as the group-user manager plus privilege checks on writes. Save and Delete
 * require the BRIDGEDATAOWNER privilege: create for new records, write for existing ones and
 * delete for removals. A missing privilege adds a message through SysError.Add and returns false
 * without touching the repository. Reads check no privilege.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System;
    using System.Collections.Generic;
    using BELNETEC.BrDR.Domain.Library;
    using BELNETEC.BrDR.Domain.Manager.BaseManagers;
    using BELNETEC.BrDR.Payload;
    using BELNETEC.BrDR.Payload.Library;
    using BELNETEC.BrDR.Payload.Cache;
    using BELNETEC.BrDR.Repository;
    using BELNETEC.BrDR.Repository.Library;

    using BELNETEC.BrDR.Repository.Cache;
    using BELNETEC.BrDR.Sys.Error;
    using BELNETEC.BrDR.Sys.Security;

    /// <summary>
    /// Manager Database for LibBolt
    /// </summary>
    internal class DoLibBoltManagerDatabase : DoLibBoltManager
    {
        /// <summary>
        /// Created on first use by GetRepositoryCache and shared by every method of this instance.
        /// </summary>
        private AbwLibBoltRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the lazy creation of m_RepoCache so concurrent first calls still build one
        /// repository.
        /// </summary>
        private Object m_RepoCacheLock = new object();

        public override DoLibBolt Retrieve(int iLibBoltId)
        {
            //Pre Retrieve
            var preRet = (DoLibBolt)this.PreRetrieve(iLibBoltId);
            // A non-null pre-hook result is returned directly, bypassing the repository and
            // PostRetrieve.
            if (preRet != null)
                return preRet;

            //Retrieve the payload
            AbwLibBoltPayloadCache payload = this.GetRepositoryCache().Read(iLibBoltId);
            // A missing payload returns null before any domain object is built.
            if (payload == null)
                return null;
            //Create DO and assign its payload 
            var libBolt = CreateDomainFromPayloadCache(payload);
            if (libBolt == null)
                return null;

            //Post Retrieve
            PostRetrieve(libBolt);

            return libBolt;
        }

        public override DoLibBolt RetrieveByName(string sName)
        {
            //Pre Retrieve
            var preRet = (DoLibBolt)this.PreRetrieve(sName);
            if (preRet != null)
                return preRet;

            var repository = this.GetRepositoryCache();
            //Retrieve the payload
            sName = RemoveIllegalChars(sName);
            // Doubling single quotes keeps the name inside one literal, so A'B gives name LIKE
            // 'A''B'. A null name yields an empty literal.
            string sWhere = "name" + " LIKE " + "'" + (sName ?? string.Empty).Replace("'", "''") + @"' ";
            var result = repository.ReadAllWhere(sWhere);
            // With several matches, only result[0] is wrapped and returned.
            if (result.Count == 0) return null;
            var payloadEnum = result[0];
            //Create DO and assign its payload 
            var libBolt = CreateDomainFromPayloadCache(payloadEnum);
            if (libBolt == null)
                return null;

            //Post Retrieve
            PostRetrieve(libBolt);

            return libBolt;
        }

        public override IReadOnlyList<DoLibBolt> RetrieveAll()
        {
            //Retrieve the payload
            var payload = GetRepositoryCache().ReadAll();
            List<DoLibBolt> libBoltlist = new List<DoLibBolt>();

            foreach (AbwLibBoltPayloadCache l in payload)
            {
                //Create DO and assign its payload 
                var libBolt = CreateDomainFromPayloadCache(l);
                // A single failed conversion returns null for the whole list, not the bolts
                // converted so far.
                if (libBolt == null)
                    return null;

                //Post Retrieve
                PostRetrieve(libBolt);
                libBoltlist.Add(libBolt);
            }
            return libBoltlist.AsReadOnly();
        }

        public override bool Save(DoLibBolt doLibBolt)
        {
            bool bRet = false;
            DoLibBolt objToSave = doLibBolt;
            var repository = this.GetRepositoryCache();
            //Assign updates to payload
            var payloadToSave = (AbwLibBoltPayloadCache)((IDoDataControlObject)objToSave).GetPayloadCache();
            var payloadRecordToSave = payloadToSave.LibBoltPayloadRecord;
            var bIsNew = false;
            var status = ((IPayloadRecord)payloadRecordToSave).Status;
            // New and Duplicate both take the insert path; every other status takes the update
            // path.
            if (status == PayloadStatus.New || status == PayloadStatus.Duplicate) bIsNew = true;
            //Pre Save
            if (!this.PreSave(doLibBolt, bIsNew))
                return false;
            //Save the payload
            if (bIsNew)
            {
                // This check comes after PreSave, so the pre-save hook has already run when a
                // missing create privilege rejects the save.
                if (!SysSecurity.CanCreate((int)PrivilegeType.BRIDGEDATAOWNER))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)PrivilegeType.BRIDGEDATAOWNER) + " create privilege for DoLibBolt");
                    return false;
                }

                bRet = repository.Create(payloadToSave);
            }
            else
            {
                // Existing records need the write privilege rather than create.
                if (!SysSecurity.CanWrite((int)PrivilegeType.BRIDGEDATAOWNER))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)PrivilegeType.BRIDGEDATAOWNER) + " write privilege for DoLibBolt");
                    return false;
                }

                bRet = repository.Update(payloadToSave);
            }
            // PostSave is skipped when the repository reports failure.
            if (bRet)
            {
                //Post Save
                PostSave(doLibBolt, bIsNew);
            }
            return bRet;
        }

        public override bool Delete(int iLibBoltId)
        {
            // Unlike Save, the privilege is checked before the pre-delete hook, so PreDelete never
            // runs for a user without delete privilege.
            if (!SysSecurity.CanDelete((int)PrivilegeType.BRIDGEDATAOWNER))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)PrivilegeType.BRIDGEDATAOWNER) + " delete privilege for DoLibBolt");
                return false;
            }

            //Pre Delete
            if (this.PreDelete(iLibBoltId) == false)
                return false;
            //Delete the payload
            var result = this.GetRepositoryCache().Delete(iLibBoltId);
            if (result)
            {
                //Post Delete
                PostDelete(iLibBoltId);
            }
            return result;
        }

        public override bool IsUniqueName(string sName)
        {
            // Passes 0 as the id, where the overload below passes the caller's bolt id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iLibBoltId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iLibBoltId);
        }

        public override string FindUniqueName(string sName, DoLibBolt doLibBolt)
        {
            // The bolt id is taken through IDoLibBoltDataControl, which the object must implement
            // or the cast throws.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLibBoltDataControl)doLibBolt).LibBoltId);
        }

        private AbwLibBoltRepositoryCache GetRepositoryCache()
        {
            // The lock makes the check and creation atomic; the repository reports errors through
            // OnRepositoryErrorAction.
            lock (m_RepoCacheLock)
            {
                //Is repository already instantiated?
                if (m_RepoCache != null)
                {
                    return m_RepoCache;
                }
                //Create new instance of repository
                m_RepoCache = new AbwLibBoltRepositoryCache(new RepositoryErrorAction(OnRepositoryErrorAction));
                return m_RepoCache;
            }
        }
    }
}
