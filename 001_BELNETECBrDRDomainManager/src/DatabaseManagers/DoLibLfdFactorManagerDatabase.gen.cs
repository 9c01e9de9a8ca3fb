using System.Collections.Generic;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Repository.Library;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   #region DoLibLfdFactorManagerDatabase
   //------------------------------------------------
   // DoLibLfdFactorManagerDatabase
   //------------------------------------------------
   /// <summary>
   /// Database implementation of the DoLibLfdFactorManager.
   /// </summary>
   internal class DoLibLfdFactorManagerDatabase : DoLibLfdFactorManager
   {
      /// <summary>
      /// Created lazily by GetRepositoryCache and then shared by every call on this manager.
      /// </summary>
      private AbwLibLfdFactorRepositoryCache m_RepoCache = null;
      /// <summary>
      /// Guards only the lazy creation of m_RepoCache.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #region public override DoLibLfdFactor Retrieve(int iLfdFactorId)
      public override DoLibLfdFactor Retrieve(int iLfdFactorId)
      {
         // A non-null result from PreRetrieve is returned as is, skipping the cache read and
         // PostRetrieve.
         DoLibLfdFactor doLibLfdFactor = (DoLibLfdFactor)PreRetrieve(iLfdFactorId);
         if (doLibLfdFactor != null)
         {
            return doLibLfdFactor;
         }

         AbwLibLfdFactorPayloadCache abwLibLfdFactorPayloadCache = GetRepositoryCache().Read(iLfdFactorId);
         if (abwLibLfdFactorPayloadCache == null)
         {
            return(null);
         }

         // A null conversion is reported as not found, the same as a missing record.
         DoLibLfdFactor doLibLfdFactor2 = CreateDomainFromPayloadCache(abwLibLfdFactorPayloadCache);
         if (doLibLfdFactor2 == null)
         {
            return(null);
         }

         PostRetrieve(doLibLfdFactor2);

         return doLibLfdFactor2;
      }
      #endregion

      #region override public DoLibLfdFactor RetrieveByName(string sName)
      /// <summary>
      /// Retrieves a lfd factors with the specified Name.
      /// </summary>
      /// <param name="sName">
      /// The Name of the lfd factors to retrieve.
      /// </param>
      /// <returns>
      /// The associated domain object if found otherwise null.
      /// </returns>
      public override DoLibLfdFactor RetrieveByName(string sName)
      {
         // A non-null result from PreRetrieve skips the name query and PostRetrieve.
         DoLibLfdFactor doLibLfdFactor = (DoLibLfdFactor)PreRetrieve(sName);
         if (doLibLfdFactor != null)
         {
            return doLibLfdFactor;
         }

         AbwLibLfdFactorRepositoryCache abwLibLfdFactorRepositoryCache = GetRepositoryCache();

         // if Name has single quotes in it, remove them
         sName = RemoveIllegalChars(sName);

         string sWhere;
         // The name is put straight into the SQL text, so quote stripping must come first; any
         // LIKE wildcards left in the name still match as patterns.
         sWhere = "name LIKE '" + sName + "' ";

            
         IReadOnlyList<AbwLibLfdFactorPayloadCache> abwLibLfdFactorPayloadCacheList = abwLibLfdFactorRepositoryCache.ReadAllWhere(sWhere);

         // No match gives null; with several matches only the first returned is used.
         if (abwLibLfdFactorPayloadCacheList.Count == 0)
         {
            return null;
         }

         AbwLibLfdFactorPayloadCache abwLibLfdFactorPayloadCache = abwLibLfdFactorPayloadCacheList[0];
         DoLibLfdFactor doLibLfdFactor2 = CreateDomainFromPayloadCache(abwLibLfdFactorPayloadCache);
         if (doLibLfdFactor2 == null)
         {
            return null;
         }

         PostRetrieve(doLibLfdFactor2);

         return doLibLfdFactor2;
      }
      #endregion
    
      #region public override IReadOnlyList<DoLibLfdFactor> RetrieveAll()
      /// <summary>
      /// Retrieves a list of all lfd factorss.
      /// </summary>
      /// <returns>
      /// A list of lfd factorss. List will be empty if no
      /// lfd factorss found.
      /// </returns>
      public override IReadOnlyList<DoLibLfdFactor> RetrieveAll()
      {
         IReadOnlyList<AbwLibLfdFactorPayloadCache> abwLibLfdFactorCacheList = GetRepositoryCache().ReadAll();

         List<DoLibLfdFactor> doLibLfdFactorList = new List<DoLibLfdFactor>();

         foreach (AbwLibLfdFactorPayloadCache abwLibLfdFactorPayloadCache in abwLibLfdFactorCacheList)
         {
            DoLibLfdFactor doLibLfdFactor = CreateDomainFromPayloadCache(abwLibLfdFactorPayloadCache);
            // One failed conversion makes the whole list null, not just shorter.
            if (doLibLfdFactor == null)
            {
               return null;
            }

            PostRetrieve(doLibLfdFactor);

            doLibLfdFactorList.Add(doLibLfdFactor);
         }

         return doLibLfdFactorList.AsReadOnly();
      }
      #endregion

      #region public override bool Save(DoLibLfdFactor doLibLfdFactor)
      /// <summary>
      /// Saves the lfd factors to the persistent store.
      /// </summary>
      /// <param name="doLibLfdFactor">
      /// The lfd factors to save.
      /// </param>
      /// <returns>
      /// True if successful otherwise false.
      /// </returns>
      public override bool Save(DoLibLfdFactor doLibLfdFactor)
      {
         bool bSaved = false;

         IDoDataControlObject iDoDataControlObject = (IDoDataControlObject)doLibLfdFactor;
         AbwLibLfdFactorRepositoryCache abwLibLfdFactorRepositoryCache = GetRepositoryCache();
         AbwLibLfdFactorPayloadCache abwLibLfdFactorPayloadCache = (AbwLibLfdFactorPayloadCache)iDoDataControlObject.GetPayloadCache();
         AbwLibLfdFactorPayloadRecord abwLibLfdFactorPayloadRecord = abwLibLfdFactorPayloadCache.LibLfdFactorPayloadRecord;

         bool bCreateNew = false;
         // Created and CreatedCheckedOut mean insert; any other status is saved as an update.
         PayloadStatus payloadStatus = ((IPayloadRecord)abwLibLfdFactorPayloadRecord).Status;
         if (payloadStatus == PayloadStatus.Created || payloadStatus == PayloadStatus.CreatedCheckedOut)
         {
            bCreateNew = true;
         }

         // PreSave runs before the privilege check and can cancel the save.
         if (PreSave(doLibLfdFactor, bCreateNew) == false)
         {
            return false;
         }


         if (bCreateNew == true)
         {
            // check privileges
            if (SysSecurity.CanCreate(SysSecurity.ePrivilege.StructureLibrary) == false)
            {
               // Factor sets use the same structure library privilege as the other library items
               // here.
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " create privilege for DoLibLfdFactor");
               return(false);
            }

            bSaved = abwLibLfdFactorRepositoryCache.Create(abwLibLfdFactorPayloadCache);
         }
         else
         {
            // check privileges
            if (SysSecurity.CanWrite(SysSecurity.ePrivilege.StructureLibrary) == false)
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " write privilege for DoLibLfdFactor");
               return(false);
            }

            bSaved = abwLibLfdFactorRepositoryCache.Update(abwLibLfdFactorPayloadCache);
         }

         if (bSaved == true)
         {
            // PostSave runs only when the repository reports success.
            PostSave(doLibLfdFactor, bCreateNew);
         }

         return bSaved;
      }
      #endregion

      #region public override bool Delete(int iLfdFactorId)
      /// <summary>
      /// Deletes a lfd factors with specified identifier from the
      /// persistent store.
      /// </summary>
      /// <param name="iLfdFactorId">
      /// The lfd factors identifier.
      /// </param>
      /// <returns>
      /// True if successful otherwise false.
      /// </returns>
      public override bool Delete(int iLfdFactorId)
      {
         // check privileges
         if (SysSecurity.CanDelete(SysSecurity.ePrivilege.StructureLibrary) == false)
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " delete privilege for DoLibLfdFactor");
            return(false);
         }

         if (PreDelete(iLfdFactorId) == false)
         {
            return false;
         }


         bool bDeleted = GetRepositoryCache().Delete(iLfdFactorId);

         if (bDeleted == true)
         {
            PostDelete(iLfdFactorId);
         }

         return bDeleted;
      }
      #endregion

      #region public override bool IsUniqueName(string sName)
      /// <summary>
      /// Tests the name for uniqueness.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <returns>
      /// True if unique otherwise false.
      /// </returns>
      public override bool IsUniqueName(string sName)
      {
         // Id 0 means no existing record is ignored in the check.
         return GetRepositoryCache().IsUniqueName(sName, 0);
      }
      #endregion
      
      #region public override bool IsUniqueName(string sName, int iLfdFactorId)
      /// <summary>
      /// Tests the name for uniqueness while ignoring the name associated with
      /// the id.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <param name="iLfdFactorId">
      /// A lfd factors identifier. The lfd factors's
      /// associated name is ignored in the uniqueness testing.
      /// </param>
      public override bool IsUniqueName(string sName, int iLfdFactorId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iLfdFactorId);
      }
      #endregion
      #region public override string FindUniqueName(string sName, DoLibLfdFactor doLibLfdFactor)
      /// <summary>
      /// Returns a variation of the name parameter that is unique in the database.
      /// If the name is unique it will be returned otherwise a similar name will
      /// be returned.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <param name="doLibLfdFactor">
      /// The domain object to test the name against. Null is OK.
      /// </param>
      /// <returns>
      /// The unique name.
      /// </returns>
      public override string FindUniqueName(string sName, DoLibLfdFactor doLibLfdFactor)
      {
         // A null object gives id 0, so the search ignores nothing; otherwise the object's own
         // current name does not count as taken.
         int iLfdFactorId = (doLibLfdFactor == null) ? 0 : ((IDoLibLfdFactorDataControl)doLibLfdFactor).LfdFactorId;
         return(GetRepositoryCache().FindUniqueName(sName, iLfdFactorId));
      }
      #endregion
      
      #region private AbwLibLfdFactorRepositoryCache GetRepositoryCache()
      /// <summary>
      /// Builds the repository cache once, under the lock, and reuses it afterwards.
      /// </summary>
      private AbwLibLfdFactorRepositoryCache GetRepositoryCache()
      {
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
            {
               m_RepoCache = new AbwLibLfdFactorRepositoryCache(OnRepositoryErrorAction);
            }

            return m_RepoCache;
         }
      }
      #endregion
   }
   #endregion
}
