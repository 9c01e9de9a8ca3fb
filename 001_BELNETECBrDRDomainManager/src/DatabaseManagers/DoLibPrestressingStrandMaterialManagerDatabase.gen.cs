/*
 * Loads, saves and deletes prestressing strand material library records through a repository cache
 * that is built on first use, and converts the payload caches it returns into domain objects.
 * Every read first asks PreRetrieve; only when that yields null is the repository read, and
 * PostRetrieve then runs on each object built. Save picks create or update from the record status,
 * and both Save and Delete run a Pre hook and a privilege check around the repository call. They
 * report a refused privilege through SysError, and run the Post hook only after success. All
 * methods share the one cache in m_RepoCache.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using Db       = BrDR.Repository;
    using Lib      = BrDR.Domain.Library;
    using LibPl    = BrDR.Payload.Library;
    using LibPlCh  = BrDR.Payload.Cache;

    internal class DoLibPrestressingStrandMaterialManagerDatabase : BaseManagers.DoLibPrestressingStrandMaterialManager
    {
        /// <summary>
        /// Held for the life of this manager once GetRepositoryCache has created it.
        /// </summary>
        private Db.Cache.AbwLibMatlPsStrandRepositoryCache m_RepoCache;
        /// <summary>
        /// Serialises the null check and construction in GetRepositoryCache.
        /// </summary>
        private object m_RepoCacheLock = new object();

        /// <summary>
        /// Null is returned when the id is unknown or when the payload cannot be converted.
        /// </summary>
        public override BrDR.Domain.Library.DoLibPrestressingStrandMaterial Retrieve(int iMatlPsStrandId)
        {
            // A non-null value from PreRetrieve is returned straight away, with no repository read
            // and no PostRetrieve.
            Lib.DoLibPrestressingStrandMaterial result = (Lib.DoLibPrestressingStrandMaterial)PreRetrieve(iMatlPsStrandId);
            if (result != null)
                return result;

            LibPlCh.AbwLibMatlPsStrandPayloadCache payloadCache = GetRepositoryCache().Read(iMatlPsStrandId);

            if (payloadCache == null)
                return null;

            Lib.DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibPrestressingStrandMaterial == null)
                return null;

            PostRetrieve(doLibPrestressingStrandMaterial);
            return doLibPrestressingStrandMaterial;
        }

        public override BrDR.Domain.Library.DoLibPrestressingStrandMaterial RetrieveByName(string sName)
        {
            Lib.DoLibPrestressingStrandMaterial result = (Lib.DoLibPrestressingStrandMaterial)PreRetrieve(sName);
            if (result != null)
                return result;

            var repoCh = GetRepositoryCache();
            // The name is cleaned by RemoveIllegalChars before it is embedded in quotes in the
            // where clause.
            sName = RemoveIllegalChars(sName);
            // The clause matches with LIKE on the cleaned name and adds no wildcards of its own.
            string sWhereClause = "name LIKE '" + sName + "' ";
            var payloadCacheList = repoCh.ReadAllWhere(sWhereClause);

            int iCount = payloadCacheList.Count;
            if (iCount == 0)
                return null;

            // If more than one row matches, the first row returned is the one converted.
            LibPlCh.AbwLibMatlPsStrandPayloadCache payloadCache = payloadCacheList[0];
            Lib.DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibPrestressingStrandMaterial == null)
                return null;

            PostRetrieve(doLibPrestressingStrandMaterial);
            return doLibPrestressingStrandMaterial;
        }

        public override IReadOnlyList<Lib.DoLibPrestressingStrandMaterial> RetrieveAll()
        {
            var payloadCacheList = GetRepositoryCache().ReadAll();

            var doLibPrestressingStrandMaterialList = new List<Lib.DoLibPrestressingStrandMaterial>();
            // Each converted object gets PostRetrieve before it is added, as in Retrieve.
            foreach (LibPlCh.AbwLibMatlPsStrandPayloadCache payloadCache in payloadCacheList)
            {
                Lib.DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial = CreateDomainFromPayloadCache(payloadCache);
                if (doLibPrestressingStrandMaterial == null)
                    return null;

                PostRetrieve(doLibPrestressingStrandMaterial);
                doLibPrestressingStrandMaterialList.Add(doLibPrestressingStrandMaterial);
            }
            return doLibPrestressingStrandMaterialList.AsReadOnly();
        }

        /// <summary>
        /// Returns true only when the create or update in the repository succeeds; a PreSave veto
        /// or a missing privilege returns false.
        /// </summary>
        public override bool Save(Lib.DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial)
        {
            bool bRetVal = false;

            Lib.DoLibPrestressingStrandMaterial lib = doLibPrestressingStrandMaterial;
            Db.Cache.AbwLibMatlPsStrandRepositoryCache repoCache   = GetRepositoryCache();
            // Takes the payload cache held by the domain object and casts it to the strand cache
            // type.
            LibPlCh.AbwLibMatlPsStrandPayloadCache payloadCache    = (LibPlCh.AbwLibMatlPsStrandPayloadCache)((IDoDataControlObject)lib).GetPayloadCache();
            LibPl.AbwLibMatlPsStrandPayloadRecord  table           = payloadCache.LibMatlPsStrandPayloadRecord;
            
            bool bIsNew = false;
            // Example: a status of Create or CreateDelete means a new record and the Create call;
            // any other status means Update.
            var status  = ((Payload.IPayloadRecord)table).Status;
            if (status == Payload.PayloadStatus.CreateDelete || status == Payload.PayloadStatus.Create)
                bIsNew = true;

            // PreSave sees bIsNew and can stop the save before the privilege is checked.
            if (!PreSave(doLibPrestressingStrandMaterial, bIsNew))
                return false;
                
            if (bIsNew)
            {
                // Privilege id 8 guards create here, and write and delete below.
                if (!BrDR.Sys.Security.SysSecurity.CanCreate(8))
                {
                    BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibPrestressingStrandMaterial");
                    return false;                                           
                }
                else
                    bRetVal = repoCache.Create(payloadCache);                                         
            }
            else
            {
                if (!BrDR.Sys.Security.SysSecurity.CanWrite(8))
                {
                    BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibPrestressingStrandMaterial");
                    return false;                                           
                }
                else
                    bRetVal = repoCache.Update(payloadCache);
            }

            // PostSave is only reached when the repository call returned true.
            if (bRetVal)
                PostSave(doLibPrestressingStrandMaterial, bIsNew);

            return bRetVal;
        }

        /// <summary>
        /// The delete privilege is checked before PreDelete, the reverse of Save's order of hook
        /// then privilege.
        /// </summary>
        public override bool Delete(int iMatlPsStrandId)
        {
            if (!BrDR.Sys.Security.SysSecurity.CanDelete(8))
            {
                BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibPrestressingStrandMaterial");
                return false;                                           
            }

            if (!PreDelete(iMatlPsStrandId))
                return false;

            // PostDelete follows only a delete the repository reports as successful.
            bool result = GetRepositoryCache().Delete(iMatlPsStrandId);
            if (result)
                PostDelete(iMatlPsStrandId);

            return result;
        }

        public override bool IsUniqueName(string sName)
        {
            // Uses 0 as the id argument, while the second overload passes the id of an existing
            // record.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iMatlPsStrandId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iMatlPsStrandId);
        }

        public override string FindUniqueName(string sName, Lib.DoLibPrestressingStrandMaterial doLibPrestressingStrandMaterial)
        {
            // The strand id is taken through the data-control interface and passed with the name
            // to the cache.
            return GetRepositoryCache().FindUniqueName(sName, ((Lib.IDoLibPrestressingStrandMaterialDataControl)doLibPrestressingStrandMaterial).MatlPsStrandId);
        }

        /// <summary>
        /// Lazily builds the cache once under the lock, passing OnRepositoryErrorAction so that
        /// repository errors reach the base manager's handler.
        /// </summary>
        private Db.Cache.AbwLibMatlPsStrandRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new Db.Cache.AbwLibMatlPsStrandRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
    }
}
