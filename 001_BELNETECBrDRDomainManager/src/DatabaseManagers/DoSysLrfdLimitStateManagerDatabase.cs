using System;
using System.Collections.Generic;

using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Domain.Sys.User;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Payload.Cache;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   /// <summary>
   /// Database-backed manager for limit states. It turns repository payload caches into domain
   /// objects and runs the base class Pre and Post hooks around each read, save and delete.
   /// </summary>
   internal class DoSysLrfdLimitStateManagerDatabase : DoSysLrfdLimitStateManager
   {
      #region Properties
      /// <summary>
      /// Internally accessible AbwSysLrfdLsRepositoryCache that can be accessed
      /// safely across threads. Uses lazy loading.
      /// </summary>
      private AbwSysLrfdLsRepositoryCache m_RepoCache;

      /// <summary>
      /// Guards the lazy creation in GetRepositoryCache so that concurrent callers share one
      /// repository cache instance.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #endregion

      #region Methods

      /// <summary>
      /// Retrieves a DoSysLrfdLimitState domain object for the specified Id
      /// </summary>
      protected override DoSysLrfdLimitState Retrieve(int iSysLrfdLsId)
      {
         #region Setup
         // PreRetrieve may supply the object without a repository read. When it does, PostRetrieve
         // is skipped for that object.
         DoSysLrfdLimitState doSysLrfdLimitState = (DoSysLrfdLimitState)PreRetrieve(iSysLrfdLsId);
         if (doSysLrfdLimitState != null)
            return doSysLrfdLimitState;

         AbwSysLrfdLsPayloadCache abwPayloadCache = GetRepositoryCache().Read(iSysLrfdLsId);
         if (abwPayloadCache == null)
            return null;

         doSysLrfdLimitState = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfdLimitState == null)
            return null;
         #endregion

         // call post-retrieve
         PostRetrieve(doSysLrfdLimitState);

         // Return the domain object
         return doSysLrfdLimitState;
      }

      /// <summary>
      /// Retrieves a DoSysLrfdLimitState domain object for the specified name.
      /// </summary>
      protected override DoSysLrfdLimitState RetrieveByName(string sName)
      {
         #region Setup
         DoSysLrfdLimitState doSysLrfdLimitState = (DoSysLrfdLimitState)PreRetrieve(sName);
         if (doSysLrfdLimitState != null)
            return doSysLrfdLimitState;

         AbwSysLrfdLsRepositoryCache abwRepoCache = GetRepositoryCache();

         // Assemble name conditional
         sName = RemoveIllegalChars(sName);
         // Single quotes are doubled so the name stays inside the SQL string literal. A null name
         // becomes an empty pattern. LIKE wildcards in the name are not escaped, so % or _ still
         // match by pattern.
         string sWhere = String.Format("name LIKE '{0}' ", (sName ?? String.Empty).Replace("'", "''"));

         IReadOnlyList<AbwSysLrfdLsPayloadCache> abwPayloadCacheList = abwRepoCache.ReadAllWhere(sWhere);

         // Check for none found
         if (abwPayloadCacheList.Count == 0)
            return null;

         // When several rows match the pattern, the first row the repository returns is used.
         AbwSysLrfdLsPayloadCache abwPayloadCache = abwPayloadCacheList[0];
         doSysLrfdLimitState = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfdLimitState == null)
            return null;
         #endregion

         PostRetrieve(doSysLrfdLimitState);

         // Return the domain object
         return doSysLrfdLimitState;
      }

      /// <summary>
      /// Retrieves a list of all DoSysLrfdLimitState objects in the system
      /// </summary>
      public override IReadOnlyList<DoSysLrfdLimitState> RetrieveAll()
      {
         IReadOnlyList<AbwSysLrfdLsPayloadCache> abwPayloadCaches = GetRepositoryCache().ReadAll();

         List<DoSysLrfdLimitState> doSysLrfdLimitStates = new List<DoSysLrfdLimitState>();
         foreach (AbwSysLrfdLsPayloadCache abwPayloadCache in abwPayloadCaches)
         {
            DoSysLrfdLimitState doSysLrfdLimitState = CreateDomainFromPayloadCache(abwPayloadCache);
            // One conversion failure makes the whole result null, not a shorter list, so callers
            // must check for null.
            if (doSysLrfdLimitState == null)
               return null;

            PostRetrieve(doSysLrfdLimitState);

            doSysLrfdLimitStates.Add(doSysLrfdLimitState);
         }

         return doSysLrfdLimitStates.AsReadOnly();
      }

      /// <summary>
      /// Saves a DoSysLrfdLimitState object.
      /// </summary>
      /// <returns>Returns false if save was not successful</returns>
      protected override bool Save(DoSysLrfdLimitState doSysLrfdLimitState)
      {
         bool bIsSuccess = false;

         DoSysLrfdLimitState doDo = doSysLrfdLimitState;
         AbwSysLrfdLsRepositoryCache abwRepoCache = GetRepositoryCache();

         AbwSysLrfdLsPayloadCache abwPayloadCache = (AbwSysLrfdLsPayloadCache)((IDoDataControlObject)doDo).GetPayloadCache();
         AbwSysLrfdLsPayloadRecord payloadRecord = abwPayloadCache.SysLrfdLsPayloadRecord;

         // Determine if this is an Insert or an Update
         bool bIsInsert = false;
         // NEW and RESTORED records both have no current database row, so both are inserted. Every
         // other status is sent as an update.
         PayloadStatus ePayloadStatus = ((IPayloadRecord)payloadRecord).Status;
         if (ePayloadStatus == PayloadStatus.NEW || ePayloadStatus == PayloadStatus.RESTORED)
            bIsInsert = true;

         // Check pre-conditions
         if (!PreSave(doSysLrfdLimitState, bIsInsert))
            return false;

         // PreSave receives the same insert flag, so its checks and this branch always agree on
         // insert or update.
         if (bIsInsert)
            bIsSuccess = abwRepoCache.Create(abwPayloadCache);
         else
            bIsSuccess = abwRepoCache.Update(abwPayloadCache);

         // If the save was successful then perform post processing
         if (bIsSuccess)
         {
            // PostSave runs only after the repository reports success. A failed save leaves no
            // post-processing side effects.
            PostSave(doSysLrfdLimitState, bIsInsert);
         }

         return bIsSuccess;
      }

      /// <summary>
      /// Deletes the AbwSysLrfdLs object for the specified ID
      /// </summary>
      protected override bool Delete(int iSysLrfdLsId)
      {
         // check if the AbwSysLrfdLs is allowed to be deleted
         if (!PreDelete(iSysLrfdLsId))
            return false;

         // delete from repository
         bool bIsSuccess = GetRepositoryCache().Delete(iSysLrfdLsId);

         // PostDelete runs only on success. A delete refused by PreDelete or failed in the
         // repository returns false with no cleanup.
         if (bIsSuccess)
            PostDelete(iSysLrfdLsId);

         return bIsSuccess;
      }

      /// <summary>
      /// Determines if the name is unique.
      /// </summary>
      public override bool IsUniqueName(string sName)
      {
         // An id of 0 is passed as the ignored object, so every existing row counts against the
         // name.
         return GetRepositoryCache().IsUniqueName(sName, 0);
      }

      /// <summary>
      /// Determines if the name is unique, ignoring the object with the id
      /// </summary>
      public override bool IsUniqueName(string sName, int iSysLrfdLsId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iSysLrfdLsId);
      }

      /// <summary>
      /// Finds the next unique name of the AbwSysLrfdLs object with the given name
      /// </summary>
      public override string FindUniqueName(string sName, DoSysLrfdLimitState doSysLrfdLimitState)
      {
         // The object's own id is excluded, so its current name does not count as a clash with
         // itself.
         return GetRepositoryCache().FindUniqueName(sName, ((IDoSysLrfdLimitStateDataControl)doSysLrfdLimitState).SysLrfdLsId);
      }

      /// <summary>
      /// Creates and/or returns the singleton lazy 
      /// initialized AbwSysLrfdLsRepositoryCache
      /// </summary>
      private AbwSysLrfdLsRepositoryCache GetRepositoryCache()
      {
         // The null check and the assignment are both inside the lock, so two threads cannot each
         // build a cache.
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
               m_RepoCache = new AbwSysLrfdLsRepositoryCache(OnRepositoryErrorAction);

            return m_RepoCache;
         }
      }
      #endregion
   }
}
