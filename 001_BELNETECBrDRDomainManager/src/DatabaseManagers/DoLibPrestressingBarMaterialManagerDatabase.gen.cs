/*
 * Loads, saves and deletes prestressing bar material library records through a repository cache
 * that is created on first use, and turns the payload caches it returns into domain objects. Each
 * read and write runs between Pre and Post hooks from the base manager. A Pre hook can stop the
 * operation, or on a read supply the result itself. The Post hook runs only after the repository
 * step has succeeded. Save and Delete also check the user's create, write or delete privilege, and
 * on a refusal they report it through SysError and return false. Every method shares the one cache
 * held in m_RepoCache.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using Db       = BrDR.Repository;
    using Lib      = BrDR.Domain.Library;
    using LibPl    = BrDR.Payload.Library;
    using LibPlCh  = BrDR.Payload.Cache;

    internal class DoLibPrestressingBarMaterialManagerDatabase : BaseManagers.DoLibPrestressingBarMaterialManager
    {
        /// <summary>
        /// Created on first use by GetRepositoryCache and kept for the life of this manager, so
        /// every call goes to the same cache instance.
        /// </summary>
        private Db.Cache.AbwLibMatlPsBarRepositoryCache m_RepoCache;
        /// <summary>
        /// Guards the check-and-create in GetRepositoryCache so two threads cannot each build a
        /// separate cache.
        /// </summary>
        private object m_RepoCacheLock = new object();

        /// <summary>
        /// Returns null when the id has no record or when the payload cannot be turned into a
        /// domain object.
        /// </summary>
        public override BrDR.Domain.Library.DoLibPrestressingBarMaterial Retrieve(int iPsBarId)
        {
            // A non-null result from PreRetrieve is returned as it is, without reading the
            // repository or calling PostRetrieve.
            Lib.DoLibPrestressingBarMaterial result = (Lib.DoLibPrestressingBarMaterial)PreRetrieve(iPsBarId);
            if (result != null)
                return result;

            LibPlCh.AbwLibMatlPsBarPayloadCache payloadCache = GetRepositoryCache().Read(iPsBarId);

            if (payloadCache == null)
                return null;

            Lib.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibPrestressingBarMaterial == null)
                return null;

            PostRetrieve(doLibPrestressingBarMaterial);
            return doLibPrestressingBarMaterial;
        }

        public override BrDR.Domain.Library.DoLibPrestressingBarMaterial RetrieveByName(string sName)
        {
            Lib.DoLibPrestressingBarMaterial result = (Lib.DoLibPrestressingBarMaterial)PreRetrieve(sName);
            if (result != null)
                return result;

            var repoCh = GetRepositoryCache();
            // The name is passed through RemoveIllegalChars before it is placed between the quotes
            // of the where clause.
            sName = RemoveIllegalChars(sName);
            // LIKE is used with the name exactly as given and no wildcards are added, so any
            // pattern characters left in the name still act as a pattern.
            string sWhereClause = "name LIKE '" + sName + "' ";
            var payloadCacheList = repoCh.ReadAllWhere(sWhereClause);

            int iCount = payloadCacheList.Count;
            if (iCount == 0)
                return null;

            // When several rows match, only the first one in the order ReadAllWhere returns is
            // used.
            LibPlCh.AbwLibMatlPsBarPayloadCache payloadCache = payloadCacheList[0];
            Lib.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibPrestressingBarMaterial == null)
                return null;

            PostRetrieve(doLibPrestressingBarMaterial);
            return doLibPrestressingBarMaterial;
        }

        public override IReadOnlyList<Lib.DoLibPrestressingBarMaterial> RetrieveAll()
        {
            var payloadCacheList = GetRepositoryCache().ReadAll();

            var doLibPrestressingBarMaterialList = new List<Lib.DoLibPrestressingBarMaterial>();
            // PostRetrieve runs on each object before it is added, so every list item goes through
            // the same hook as a single Retrieve.
            foreach (LibPlCh.AbwLibMatlPsBarPayloadCache payloadCache in payloadCacheList)
            {
                Lib.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial = CreateDomainFromPayloadCache(payloadCache);
                if (doLibPrestressingBarMaterial == null)
                    return null;

                PostRetrieve(doLibPrestressingBarMaterial);
                doLibPrestressingBarMaterialList.Add(doLibPrestressingBarMaterial);
            }
            return doLibPrestressingBarMaterialList.AsReadOnly();
        }

        /// <summary>
        /// Chooses between create and update from the payload record's status, and returns true
        /// only when the repository call succeeded.
        /// </summary>
        public override bool Save(Lib.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial)
        {
            bool bRetVal = false;

            Lib.DoLibPrestressingBarMaterial lib = doLibPrestressingBarMaterial;
            Db.Cache.AbwLibMatlPsBarRepositoryCache repoCache   = GetRepositoryCache();
            // The domain object carries its own payload cache, and the cast expects it to be this
            // material's cache type.
            LibPlCh.AbwLibMatlPsBarPayloadCache payloadCache    = (LibPlCh.AbwLibMatlPsBarPayloadCache)((IDoDataControlObject)lib).GetPayloadCache();
            LibPl.AbwLibMatlPsBarPayloadRecord  table           = payloadCache.LibMatlPsBarPayloadRecord;
            
            bool bIsNew = false;
            // Example: a status of Create or CreateDelete sets bIsNew to true and takes the create
            // path; any other status goes to Update.
            var status  = ((Payload.IPayloadRecord)table).Status;
            if (status == Payload.PayloadStatus.CreateDelete || status == Payload.PayloadStatus.Create)
                bIsNew = true;

            // PreSave runs before the privilege check, so it can veto a save even for a user who
            // holds the privilege.
            if (!PreSave(doLibPrestressingBarMaterial, bIsNew))
                return false;
                
            if (bIsNew)
            {
                // The same privilege id, 8, is checked here for create and below for write and
                // delete.
                if (!BrDR.Sys.Security.SysSecurity.CanCreate(8))
                {
                    BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibPrestressingBarMaterial");
                    return false;                                           
                }
                else
                    bRetVal = repoCache.Create(payloadCache);                                         
            }
            else
            {
                if (!BrDR.Sys.Security.SysSecurity.CanWrite(8))
                {
                    BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibPrestressingBarMaterial");
                    return false;                                           
                }
                else
                    bRetVal = repoCache.Update(payloadCache);
            }

            // PostSave is skipped when the repository call returned false.
            if (bRetVal)
                PostSave(doLibPrestressingBarMaterial, bIsNew);

            return bRetVal;
        }

        /// <summary>
        /// Unlike Save, this method checks the privilege before the PreDelete hook runs.
        /// </summary>
        public override bool Delete(int iPsBarId)
        {
            if (!BrDR.Sys.Security.SysSecurity.CanDelete(8))
            {
                BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibPrestressingBarMaterial");
                return false;                                           
            }

            if (!PreDelete(iPsBarId))
                return false;

            // PostDelete runs only after the repository reports that the delete succeeded.
            bool result = GetRepositoryCache().Delete(iPsBarId);
            if (result)
                PostDelete(iPsBarId);

            return result;
        }

        /// <summary>
        /// Passes 0 in place of a record id, whereas the two-argument overload passes the id of the
        /// record being named.
        /// </summary>
        public override bool IsUniqueName(string sName)
        {
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iPsBarId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iPsBarId);
        }

        /// <summary>
        /// Reads the id through the data-control interface, and the repository cache builds the
        /// name.
        /// </summary>
        public override string FindUniqueName(string sName, Lib.DoLibPrestressingBarMaterial doLibPrestressingBarMaterial)
        {
            return GetRepositoryCache().FindUniqueName(sName, ((Lib.IDoLibPrestressingBarMaterialDataControl)doLibPrestressingBarMaterial).PsBarId);
        }

        /// <summary>
        /// Creates the cache on the first call and passes it the base manager's
        /// OnRepositoryErrorAction, so repository errors go to that handler.
        /// </summary>
        private Db.Cache.AbwLibMatlPsBarRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new Db.Cache.AbwLibMatlPsBarRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
    }
}
