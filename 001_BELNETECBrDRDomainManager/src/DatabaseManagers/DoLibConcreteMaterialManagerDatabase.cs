/*
 * Manages concrete material library objects through a lazily created cache repository, following
 * the same Pre and Post hook flow as the other cache-backed managers. Writes are gated by the
 * BRIDGEDATAOWNER privilege: create for new records, write for existing ones and delete for
 * removals. Each refusal adds a message naming the privilege through SysError.Add and returns
 * false before the repository is called. Retrieval and name checks need no privilege.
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
    /// Manager Database for LibConcreteMaterial
    /// </summary>
    internal class DoLibConcreteMaterialManagerDatabase : DoLibConcreteMaterialManager
    {
        /// <summary>
        /// Lazily created repository, reused by every method once GetRepositoryCache has built it.
        /// </summary>
        private AbwLibMatlConcRepositoryCache m_RepoCache;
        /// <summary>
        /// Lock object that serialises the first creation of m_RepoCache.
        /// </summary>
        private Object m_RepoCacheLock = new object();

        public override DoLibConcreteMaterial Retrieve(int iConcId)
        {
            //Pre Retrieve
            var preRet = (DoLibConcreteMaterial)this.PreRetrieve(iConcId);
            // A non-null pre-hook result ends the call at once, and neither the repository nor
            // PostRetrieve is used.
            if (preRet != null)
                return preRet;

            //Retrieve the payload
            AbwLibMatlConcPayloadCache payload = this.GetRepositoryCache().Read(iConcId);
            // If Read finds no payload for the id, null is returned before conversion.
            if (payload == null)
                return null;
            //Create DO and assign its payload 
            var libConcreteMaterial = CreateDomainFromPayloadCache(payload);
            // A null from conversion is passed on without running PostRetrieve.
            if (libConcreteMaterial == null)
                return null;

            //Post Retrieve
            PostRetrieve(libConcreteMaterial);

            return libConcreteMaterial;
        }

        public override DoLibConcreteMaterial RetrieveByName(string sName)
        {
            //Pre Retrieve
            var preRet = (DoLibConcreteMaterial)this.PreRetrieve(sName);
            if (preRet != null)
                return preRet;

            var repository = this.GetRepositoryCache();
            //Retrieve the payload
            sName = RemoveIllegalChars(sName);
            // Single quotes in the name are doubled so it stays one literal, so A'B becomes name
            // LIKE 'A''B'. A null name becomes ''.
            string sWhere = "name" + " LIKE " + "'" + (sName ?? string.Empty).Replace("'", "''") + @"' ";
            var result = repository.ReadAllWhere(sWhere);
            // No match returns null; otherwise only the first match is used.
            if (result.Count == 0) return null;
            var payloadEnum = result[0];
            //Create DO and assign its payload 
            var libConcreteMaterial = CreateDomainFromPayloadCache(payloadEnum);
            if (libConcreteMaterial == null)
                return null;

            //Post Retrieve
            PostRetrieve(libConcreteMaterial);

            return libConcreteMaterial;
        }

        public override IReadOnlyList<DoLibConcreteMaterial> RetrieveAll()
        {
            //Retrieve the payload
            var payload = GetRepositoryCache().ReadAll();
            List<DoLibConcreteMaterial> libConcreteMateriallist = new List<DoLibConcreteMaterial>();

            foreach (AbwLibMatlConcPayloadCache l in payload)
            {
                //Create DO and assign its payload 
                var libConcreteMaterial = CreateDomainFromPayloadCache(l);
                // Any payload that fails conversion makes the method return null, dropping
                // materials already converted.
                if (libConcreteMaterial == null)
                    return null;

                //Post Retrieve
                PostRetrieve(libConcreteMaterial);
                libConcreteMateriallist.Add(libConcreteMaterial);
            }
            return libConcreteMateriallist.AsReadOnly();
        }

        public override bool Save(DoLibConcreteMaterial doLibConcreteMaterial)
        {
            bool bRet = false;
            DoLibConcreteMaterial objToSave = doLibConcreteMaterial;
            var repository = this.GetRepositoryCache();
            //Assign updates to payload
            var payloadToSave = (AbwLibMatlConcPayloadCache)((IDoDataControlObject)objToSave).GetPayloadCache();
            var payloadRecordToSave = payloadToSave.LibMatlConcPayloadRecord;
            var bIsNew = false;
            var status = ((IPayloadRecord)payloadRecordToSave).Status;
            // A Duplicate record is created as new, just like a New one; any other status is
            // updated in place.
            if (status == PayloadStatus.New || status == PayloadStatus.Duplicate) bIsNew = true;
            //Pre Save
            if (!this.PreSave(doLibConcreteMaterial, bIsNew))
                return false;
            //Save the payload
            if (bIsNew)
            {
                // Runs after PreSave, so the hook has already seen the save when a missing create
                // privilege stops it.
                if (!SysSecurity.CanCreate((int)PrivilegeType.BRIDGEDATAOWNER))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)PrivilegeType.BRIDGEDATAOWNER) + " create privilege for DoLibConcreteMaterial");
                    return false;
                }
                
                bRet = repository.Create(payloadToSave);
            }
            else
            {
                // Existing records are checked against the write privilege instead.
                if (!SysSecurity.CanWrite((int)PrivilegeType.BRIDGEDATAOWNER))
                {
                    SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)PrivilegeType.BRIDGEDATAOWNER) + " write privilege for DoLibConcreteMaterial");
                    return false;
                }
                
                bRet = repository.Update(payloadToSave);
            }
            // Only a successful repository call triggers PostSave.
            if (bRet)
            {
                //Post Save
                PostSave(doLibConcreteMaterial, bIsNew);
            }
            return bRet;
        }

        public override bool Delete(int iConcId)
        {
            // Checked before PreDelete, so the pre-delete hook is never reached without delete
            // privilege.
            if (!SysSecurity.CanDelete((int)PrivilegeType.BRIDGEDATAOWNER))
            {
                SysError.Add("User does not have " + SysSecurity.GetPrivilegeName((int)PrivilegeType.BRIDGEDATAOWNER) + " delete privilege for DoLibConcreteMaterial");
                return false;
            }

            //Pre Delete
            if (this.PreDelete(iConcId) == false)
                return false;
            //Delete the payload
            var result = this.GetRepositoryCache().Delete(iConcId);
            // PostDelete runs only when the repository confirms the deletion.
            if (result)
            {
                //Post Delete
                PostDelete(iConcId);
            }
            return result;
        }

        public override bool IsUniqueName(string sName)
        {
            // Uses 0 as the id, where the overload below passes the caller's concrete id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iConcId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iConcId);
        }

        public override string FindUniqueName(string sName, DoLibConcreteMaterial doLibConcreteMaterial)
        {
            // The ConcId is read through IDoLibConcreteMaterialDataControl, so the object must
            // implement it or the cast throws.
            return GetRepositoryCache().FindUniqueName(sName, ((IDoLibConcreteMaterialDataControl)doLibConcreteMaterial).ConcId);
        }

        private AbwLibMatlConcRepositoryCache GetRepositoryCache()
        {
            // The lock makes the null check and the creation one step, and the repository's errors
            // go to OnRepositoryErrorAction.
            lock (m_RepoCacheLock)
            {
                //Is repository already instantiated?
                if (m_RepoCache != null)
                {
                    return m_RepoCache;
                }
                //Create new instance of repository
                m_RepoCache = new AbwLibMatlConcRepositoryCache(new RepositoryErrorAction(OnRepositoryErrorAction));
                return m_RepoCache;
            }
        }
    }
}
