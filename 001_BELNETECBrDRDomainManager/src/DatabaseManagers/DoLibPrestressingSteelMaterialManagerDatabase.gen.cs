/*
 * Loads, saves and deletes prestressing steel material library records through a repository cache
 * that is created on first use, and converts its payload caches into domain objects. Reads go
 * through PreRetrieve first; a non-null result there ends the read, and otherwise PostRetrieve
 * runs on each object that is built. Save and Delete combine a Pre hook, a privilege check and the
 * repository call, then run the Post hook only when that call succeeds. On a privilege refusal
 * they add a message to SysError and return false. All methods share the single cache in
 * m_RepoCache.
 */
namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
    using System.Collections.Generic;

    using Db       = BrDR.Repository;
    using Lib      = BrDR.Domain.Library;
    using LibPl    = BrDR.Payload.Library;
    using LibPlCh  = BrDR.Payload.Cache;

    internal class DoLibPrestressingSteelMaterialManagerDatabase : BaseManagers.DoLibPrestressingSteelMaterialManager
    {
        /// <summary>
        /// Created once by GetRepositoryCache and reused for every later call on this manager.
        /// </summary>
        private Db.Cache.AbwLibMatlStlPsRepositoryCache m_RepoCache;
        /// <summary>
        /// Lock object used only by GetRepositoryCache to serialise creation of the cache.
        /// </summary>
        private object m_RepoCacheLock = new object();

        /// <summary>
        /// Gives null when no record has this id or when the domain object cannot be built from the
        /// payload.
        /// </summary>
        public override BrDR.Domain.Library.DoLibPrestressingSteelMaterial Retrieve(int iStlPsId)
        {
            // An object supplied by PreRetrieve bypasses the repository read and the PostRetrieve
            // call.
            Lib.DoLibPrestressingSteelMaterial result = (Lib.DoLibPrestressingSteelMaterial)PreRetrieve(iStlPsId);
            if (result != null)
                return result;

            LibPlCh.AbwLibMatlStlPsPayloadCache payloadCache = GetRepositoryCache().Read(iStlPsId);

            if (payloadCache == null)
                return null;

            Lib.DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibPrestressingSteelMaterial == null)
                return null;

            PostRetrieve(doLibPrestressingSteelMaterial);
            return doLibPrestressingSteelMaterial;
        }

        public override BrDR.Domain.Library.DoLibPrestressingSteelMaterial RetrieveByName(string sName)
        {
            Lib.DoLibPrestressingSteelMaterial result = (Lib.DoLibPrestressingSteelMaterial)PreRetrieve(sName);
            if (result != null)
                return result;

            var repoCh = GetRepositoryCache();
            // RemoveIllegalChars runs before the name is quoted into the where clause.
            sName = RemoveIllegalChars(sName);
            // No wildcards are added, so the match is on the cleaned name as written, under LIKE's
            // rules.
            string sWhereClause = "name LIKE '" + sName + "' ";
            var payloadCacheList = repoCh.ReadAllWhere(sWhereClause);

            int iCount = payloadCacheList.Count;
            if (iCount == 0)
                return null;

            // Only the first returned row is used when more than one name matches.
            LibPlCh.AbwLibMatlStlPsPayloadCache payloadCache = payloadCacheList[0];
            Lib.DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial = CreateDomainFromPayloadCache(payloadCache);
            if (doLibPrestressingSteelMaterial == null)
                return null;

            PostRetrieve(doLibPrestressingSteelMaterial);
            return doLibPrestressingSteelMaterial;
        }

        public override IReadOnlyList<Lib.DoLibPrestressingSteelMaterial> RetrieveAll()
        {
            var payloadCacheList = GetRepositoryCache().ReadAll();

            var doLibPrestressingSteelMaterialList = new List<Lib.DoLibPrestressingSteelMaterial>();
            // Each payload becomes a domain object and is passed to PostRetrieve before it is
            // added to the list.
            foreach (LibPlCh.AbwLibMatlStlPsPayloadCache payloadCache in payloadCacheList)
            {
                Lib.DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial = CreateDomainFromPayloadCache(payloadCache);
                if (doLibPrestressingSteelMaterial == null)
                    return null;

                PostRetrieve(doLibPrestressingSteelMaterial);
                doLibPrestressingSteelMaterialList.Add(doLibPrestressingSteelMaterial);
            }
            return doLibPrestressingSteelMaterialList.AsReadOnly();
        }

        /// <summary>
        /// The payload record's status decides whether this is a create or an update; the result is
        /// the repository call's result, or false when a hook or privilege check stops it.
        /// </summary>
        public override bool Save(Lib.DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial)
        {
            bool bRetVal = false;

            Lib.DoLibPrestressingSteelMaterial lib = doLibPrestressingSteelMaterial;
            Db.Cache.AbwLibMatlStlPsRepositoryCache repoCache   = GetRepositoryCache();
            // The payload cache comes from the domain object itself and is cast to this material's
            // cache type.
            LibPlCh.AbwLibMatlStlPsPayloadCache payloadCache    = (LibPlCh.AbwLibMatlStlPsPayloadCache)((IDoDataControlObject)lib).GetPayloadCache();
            LibPl.AbwLibMatlStlPsPayloadRecord  table           = payloadCache.LibMatlStlPsPayloadRecord;
            
            bool bIsNew = false;
            // Example: a status of CreateDelete counts as new, just like Create, so the record is
            // created rather than updated.
            var status  = ((Payload.IPayloadRecord)table).Status;
            if (status == Payload.PayloadStatus.CreateDelete || status == Payload.PayloadStatus.Create)
                bIsNew = true;

            // A false result from PreSave ends the save before any privilege check or repository
            // call.
            if (!PreSave(doLibPrestressingSteelMaterial, bIsNew))
                return false;
                
            if (bIsNew)
            {
                // Privilege id 8 is used for create here, and for write and delete below.
                if (!BrDR.Sys.Security.SysSecurity.CanCreate(8))
                {
                    BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibPrestressingSteelMaterial");
                    return false;                                           
                }
                else
                    bRetVal = repoCache.Create(payloadCache);                                         
            }
            else
            {
                if (!BrDR.Sys.Security.SysSecurity.CanWrite(8))
                {
                    BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibPrestressingSteelMaterial");
                    return false;                                           
                }
                else
                    bRetVal = repoCache.Update(payloadCache);
            }

            // PostSave runs only for a successful create or update, and receives the same bIsNew
            // flag.
            if (bRetVal)
                PostSave(doLibPrestressingSteelMaterial, bIsNew);

            return bRetVal;
        }

        /// <summary>
        /// Checks the delete privilege first, then the PreDelete hook, then deletes; each step that
        /// fails returns false.
        /// </summary>
        public override bool Delete(int iStlPsId)
        {
            if (!BrDR.Sys.Security.SysSecurity.CanDelete(8))
            {
                BrDR.Sys.Error.SysError.Add("User does not have " + BrDR.Sys.Security.SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibPrestressingSteelMaterial");
                return false;                                           
            }

            if (!PreDelete(iStlPsId))
                return false;

            // PostDelete is called only when the repository reports success.
            bool result = GetRepositoryCache().Delete(iStlPsId);
            if (result)
                PostDelete(iStlPsId);

            return result;
        }

        public override bool IsUniqueName(string sName)
        {
            // Passes 0 as the record id; callers renaming an existing record use the overload that
            // takes its id.
            return GetRepositoryCache().IsUniqueName(sName, 0);
        }

        public override bool IsUniqueName(string sName, int iStlPsId)
        {
            return GetRepositoryCache().IsUniqueName(sName, iStlPsId);
        }

        public override string FindUniqueName(string sName, Lib.DoLibPrestressingSteelMaterial doLibPrestressingSteelMaterial)
        {
            // The record id is read through the data-control interface and passed with the name to
            // the repository cache.
            return GetRepositoryCache().FindUniqueName(sName, ((Lib.IDoLibPrestressingSteelMaterialDataControl)doLibPrestressingSteelMaterial).StlPsId);
        }

        /// <summary>
        /// Builds the cache lazily under the lock with the base manager's OnRepositoryErrorAction
        /// as its error handler.
        /// </summary>
        private Db.Cache.AbwLibMatlStlPsRepositoryCache GetRepositoryCache()
        {
            lock (m_RepoCacheLock)
            {
                if (m_RepoCache == null)
                    m_RepoCache = new Db.Cache.AbwLibMatlStlPsRepositoryCache(OnRepositoryErrorAction);

                return m_RepoCache;
            }
        }
    }
}
