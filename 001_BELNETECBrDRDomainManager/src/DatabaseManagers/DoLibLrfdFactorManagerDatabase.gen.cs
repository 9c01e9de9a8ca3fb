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
   #region DoLibLrfdFactorManagerDatabase
   //------------------------------------------------
   // DoLibLrfdFactorManagerDatabase
   //------------------------------------------------
   /// <summary>
   /// Database implementation of the DoLibLrfdFactorManager.
   /// </summary>
   internal class DoLibLrfdFactorManagerDatabase : DoLibLrfdFactorManager
   {
      /// <summary>
      /// Created lazily by GetRepositoryCache and then shared by every call on this manager.
      /// </summary>
      private AbwLibLrfdFactorRepositoryCache m_RepoCache = null;
      /// <summary>
      /// Guards only the lazy creation of m_RepoCache.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #region public override DoLibLrfdFactor Retrieve(int iLrfdFactorId)
      public override DoLibLrfdFactor Retrieve(int iLrfdFactorId)
      {
         // A non-null result from PreRetrieve is returned as is, skipping the cache read and
         // PostRetrieve.
         DoLibLrfdFactor doLibLrfdFactor = (DoLibLrfdFactor)PreRetrieve(iLrfdFactorId);
         if (doLibLrfdFactor != null)
         {
            return doLibLrfdFactor;
         }

         AbwLibLrfdFactorPayloadCache abwLibLrfdFactorPayloadCache = GetRepositoryCache().Read(iLrfdFactorId);
         if (abwLibLrfdFactorPayloadCache == null)
         {
            return(null);
         }

         // A null conversion is reported the same way as a missing record.
         DoLibLrfdFactor doLibLrfdFactor2 = CreateDomainFromPayloadCache(abwLibLrfdFactorPayloadCache);
         if (doLibLrfdFactor2 == null)
         {
            return(null);
         }

         PostRetrieve(doLibLrfdFactor2);

         return doLibLrfdFactor2;
      }
      #endregion

      #region override public DoLibLrfdFactor RetrieveByName(string sName)
      /// <summary>
      /// Retrieves a lrfd factors with the specified Name.
      /// </summary>
      /// <param name="sName">
      /// The Name of the lrfd factors to retrieve.
      /// </param>
      /// <returns>
      /// The associated domain object if found otherwise null.
      /// </returns>
      public override DoLibLrfdFactor RetrieveByName(string sName)
      {
         // A non-null result from PreRetrieve skips the name query and PostRetrieve.
         DoLibLrfdFactor doLibLrfdFactor = (DoLibLrfdFactor)PreRetrieve(sName);
         if (doLibLrfdFactor != null)
         {
            return doLibLrfdFactor;
         }

         AbwLibLrfdFactorRepositoryCache abwLibLrfdFactorRepositoryCache = GetRepositoryCache();

         // if Name has single quotes in it, remove them
         sName = RemoveIllegalChars(sName);

         string sWhere;
         // The name goes straight into the SQL text, so quote stripping must stay before this;
         // LIKE wildcards still left in the name match as patterns.
         sWhere = "name LIKE '" + sName + "' ";

            
         IReadOnlyList<AbwLibLrfdFactorPayloadCache> abwLibLrfdFactorPayloadCacheList = abwLibLrfdFactorRepositoryCache.ReadAllWhere(sWhere);

         // No match gives null; with several matches only the first returned is used.
         if (abwLibLrfdFactorPayloadCacheList.Count == 0)
         {
            return null;
         }

         AbwLibLrfdFactorPayloadCache abwLibLrfdFactorPayloadCache = abwLibLrfdFactorPayloadCacheList[0];
         DoLibLrfdFactor doLibLrfdFactor2 = CreateDomainFromPayloadCache(abwLibLrfdFactorPayloadCache);
         if (doLibLrfdFactor2 == null)
         {
            return null;
         }

         PostRetrieve(doLibLrfdFactor2);

         return doLibLrfdFactor2;
      }
      #endregion
    
      #region public override IReadOnlyList<DoLibLrfdFactor> RetrieveAll()
      /// <summary>
      /// Retrieves a list of all lrfd factorss.
      /// </summary>
      /// <returns>
      /// A list of lrfd factorss. List will be empty if no
      /// lrfd factorss found.
      /// </returns>
      public override IReadOnlyList<DoLibLrfdFactor> RetrieveAll()
      {
         IReadOnlyList<AbwLibLrfdFactorPayloadCache> abwLibLrfdFactorCacheList = GetRepositoryCache().ReadAll();

         List<DoLibLrfdFactor> doLibLrfdFactorList = new List<DoLibLrfdFactor>();

         foreach (AbwLibLrfdFactorPayloadCache abwLibLrfdFactorPayloadCache in abwLibLrfdFactorCacheList)
         {
            DoLibLrfdFactor doLibLrfdFactor = CreateDomainFromPayloadCache(abwLibLrfdFactorPayloadCache);
            // One failed conversion makes the whole call return null and drops the items already
            // built.
            if (doLibLrfdFactor == null)
            {
               return null;
            }

            PostRetrieve(doLibLrfdFactor);

            doLibLrfdFactorList.Add(doLibLrfdFactor);
         }

         return doLibLrfdFactorList.AsReadOnly();
      }
      #endregion

      #region public override bool Save(DoLibLrfdFactor doLibLrfdFactor)
      /// <summary>
      /// Saves the lrfd factors to the persistent store.
      /// </summary>
      /// <param name="doLibLrfdFactor">
      /// The lrfd factors to save.
      /// </param>
      /// <returns>
      /// True if successful otherwise false.
      /// </returns>
      public override bool Save(DoLibLrfdFactor doLibLrfdFactor)
      {
         bool bSaved = false;

         IDoDataControlObject iDoDataControlObject = (IDoDataControlObject)doLibLrfdFactor;
         AbwLibLrfdFactorRepositoryCache abwLibLrfdFactorRepositoryCache = GetRepositoryCache();
         AbwLibLrfdFactorPayloadCache abwLibLrfdFactorPayloadCache = (AbwLibLrfdFactorPayloadCache)iDoDataControlObject.GetPayloadCache();
         AbwLibLrfdFactorPayloadRecord abwLibLrfdFactorPayloadRecord = abwLibLrfdFactorPayloadCache.LibLrfdFactorPayloadRecord;

         bool bCreateNew = false;
         // Created and CreatedCheckedOut mean insert; any other status is saved as an update.
         PayloadStatus payloadStatus = ((IPayloadRecord)abwLibLrfdFactorPayloadRecord).Status;
         if (payloadStatus == PayloadStatus.Created || payloadStatus == PayloadStatus.CreatedCheckedOut)
         {
            bCreateNew = true;
         }

         // PreSave runs before the privilege check and can cancel the save.
         if (PreSave(doLibLrfdFactor, bCreateNew) == false)
         {
            return false;
         }


         if (bCreateNew == true)
         {
            // check privileges
            if (SysSecurity.CanCreate(SysSecurity.ePrivilege.StructureLibrary) == false)
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " create privilege for DoLibLrfdFactor");
               return(false);
            }

            bSaved = abwLibLrfdFactorRepositoryCache.Create(abwLibLrfdFactorPayloadCache);
         }
         else
         {
            // check privileges
            if (SysSecurity.CanWrite(SysSecurity.ePrivilege.StructureLibrary) == false)
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " write privilege for DoLibLrfdFactor");
               return(false);
            }

            bSaved = abwLibLrfdFactorRepositoryCache.Update(abwLibLrfdFactorPayloadCache);
         }

         if (bSaved == true)
         {
            // PostSave runs only when the repository reports success.
            PostSave(doLibLrfdFactor, bCreateNew);
         }

         return bSaved;
      }
      #endregion

      #region public override bool Delete(int iLrfdFactorId)
      /// <summary>
      /// Deletes a lrfd factors with specified identifier from the
      /// persistent store.
      /// </summary>
      /// <param name="iLrfdFactorId">
      /// The lrfd factors identifier.
      /// </param>
      /// <returns>
      /// True if successful otherwise false.
      /// </returns>
      public override bool Delete(int iLrfdFactorId)
      {
         // check privileges
         if (SysSecurity.CanDelete(SysSecurity.ePrivilege.StructureLibrary) == false)
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SysSecurity.ePrivilege.StructureLibrary) + " delete privilege for DoLibLrfdFactor");
            return(false);
         }

         if (PreDelete(iLrfdFactorId) == false)
         {
            return false;
         }


         bool bDeleted = GetRepositoryCache().Delete(iLrfdFactorId);

         if (bDeleted == true)
         {
            PostDelete(iLrfdFactorId);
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
      
      #region public override bool IsUniqueName(string sName, int iLrfdFactorId)
      /// <summary>
      /// Tests the name for uniqueness while ignoring the name associated with
      /// the id.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <param name="iLrfdFactorId">
      /// A lrfd factors identifier. The lrfd factors's
      /// associated name is ignored in the uniqueness testing.
      /// </param>
      public override bool IsUniqueName(string sName, int iLrfdFactorId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iLrfdFactorId);
      }
      #endregion
      #region public override string FindUniqueName(string sName, DoLibLrfdFactor doLibLrfdFactor)
      /// <summary>
      /// Returns a variation of the name parameter that is unique in the database.
      /// If the name is unique it will be returned otherwise a similar name will
      /// be returned.
      /// </summary>
      /// <param name="sName">
      /// The name to test for uniqueness.
      /// </param>
      /// <param name="doLibLrfdFactor">
      /// The domain object to test the name against. Null is OK.
      /// </param>
      /// <returns>
      /// The unique name.
      /// </returns>
      public override string FindUniqueName(string sName, DoLibLrfdFactor doLibLrfdFactor)
      {
         // A null object gives id 0, so the search ignores nothing; otherwise the object's own
         // current name does not count as taken.
         int iLrfdFactorId = (doLibLrfdFactor == null) ? 0 : ((IDoLibLrfdFactorDataControl)doLibLrfdFactor).LrfdFactorId;
         return(GetRepositoryCache().FindUniqueName(sName, iLrfdFactorId));
      }
      #endregion
      
      #region private AbwLibLrfdFactorRepositoryCache GetRepositoryCache()
      /// <summary>
      /// Builds the repository cache once, under the lock, and reuses it afterwards.
      /// </summary>
      private AbwLibLrfdFactorRepositoryCache GetRepositoryCache()
      {
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
            {
               m_RepoCache = new AbwLibLrfdFactorRepositoryCache(OnRepositoryErrorAction);
            }

            return m_RepoCache;
         }
      }
      #endregion
   }
   #endregion
}
