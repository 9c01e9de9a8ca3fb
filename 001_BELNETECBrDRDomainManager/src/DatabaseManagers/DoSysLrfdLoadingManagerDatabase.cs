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
   /// Database-backed manager for loadings. It converts repository payload caches into domain
   /// objects and wraps each operation in the base class Pre and Post hooks.
   /// </summary>
   internal class DoSysLrfdLoadingManagerDatabase : DoSysLrfdLoadingManager
   {
      #region Properties
      /// <summary>
      /// Internally accessible AbwSysLrfdLoadingRepositoryCache that can be accessed
      /// safely across threads. Uses lazy loading.
      /// </summary>
      private AbwSysLrfdLoadingRepositoryCache m_RepoCache;

      /// <summary>
      /// Guards the lazy creation in GetRepositoryCache so that all callers share one repository
      /// cache instance.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #endregion

      #region Methods

      /// <summary>
      /// Retrieves a DoSysLrfdLoading domain object for the specified Id
      /// </summary>
      protected override DoSysLrfdLoading Retrieve(int iSysLrfdLoadingId)
      {
         #region Setup
         // An object returned by PreRetrieve is handed back without a repository read and without
         // PostRetrieve.
         DoSysLrfdLoading doSysLrfdLoading = (DoSysLrfdLoading)PreRetrieve(iSysLrfdLoadingId);
         if (doSysLrfdLoading != null)
            return doSysLrfdLoading;

         AbwSysLrfdLoadingPayloadCache abwPayloadCache = GetRepositoryCache().Read(iSysLrfdLoadingId);
         if (abwPayloadCache == null)
            return null;

         doSysLrfdLoading = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfdLoading == null)
            return null;
         #endregion

         // call post-retrieve
         PostRetrieve(doSysLrfdLoading);

         // Return the domain object
         return doSysLrfdLoading;
      }

      /// <summary>
      /// Retrieves a DoSysLrfdLoading domain object for the specified name.
      /// </summary>
      protected override DoSysLrfdLoading RetrieveByName(string sName)
      {
         #region Setup
         DoSysLrfdLoading doSysLrfdLoading = (DoSysLrfdLoading)PreRetrieve(sName);
         if (doSysLrfdLoading != null)
            return doSysLrfdLoading;

         AbwSysLrfdLoadingRepositoryCache abwRepoCache = GetRepositoryCache();

         // Assemble name conditional
         sName = RemoveIllegalChars(sName);
         // Doubling single quotes keeps the name inside the SQL literal, and null becomes an empty
         // pattern. LIKE wildcards such as % and _ still match by pattern.
         string sWhere = String.Format("name LIKE '{0}' ", (sName ?? String.Empty).Replace("'", "''"));

         IReadOnlyList<AbwSysLrfdLoadingPayloadCache> abwPayloadCacheList = abwRepoCache.ReadAllWhere(sWhere);

         // Check for none found
         if (abwPayloadCacheList.Count == 0)
            return null;

         // Only the first matching row is used, even when several names match the pattern.
         AbwSysLrfdLoadingPayloadCache abwPayloadCache = abwPayloadCacheList[0];
         doSysLrfdLoading = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfdLoading == null)
            return null;
         #endregion

         PostRetrieve(doSysLrfdLoading);

         // Return the domain object
         return doSysLrfdLoading;
      }

      /// <summary>
      /// Retrieves a list of all DoSysLrfdLoading objects in the system
      /// </summary>
      public override IReadOnlyList<DoSysLrfdLoading> RetrieveAll()
      {
         IReadOnlyList<AbwSysLrfdLoadingPayloadCache> abwPayloadCaches = GetRepositoryCache().ReadAll();

         List<DoSysLrfdLoading> doSysLrfdLoadings = new List<DoSysLrfdLoading>();
         foreach (AbwSysLrfdLoadingPayloadCache abwPayloadCache in abwPayloadCaches)
         {
            DoSysLrfdLoading doSysLrfdLoading = CreateDomainFromPayloadCache(abwPayloadCache);
            // If any payload fails to convert, the whole method returns null instead of a partial
            // list.
            if (doSysLrfdLoading == null)
               return null;

            PostRetrieve(doSysLrfdLoading);

            doSysLrfdLoadings.Add(doSysLrfdLoading);
         }

         return doSysLrfdLoadings.AsReadOnly();
      }

      /// <summary>
      /// Saves a DoSysLrfdLoading object.
      /// </summary>
      /// <returns>Returns false if save was not successful</returns>
      protected override bool Save(DoSysLrfdLoading doSysLrfdLoading)
      {
         bool bIsSuccess = false;

         DoSysLrfdLoading doDo = doSysLrfdLoading;
         AbwSysLrfdLoadingRepositoryCache abwRepoCache = GetRepositoryCache();

         AbwSysLrfdLoadingPayloadCache abwPayloadCache = (AbwSysLrfdLoadingPayloadCache)((IDoDataControlObject)doDo).GetPayloadCache();
         AbwSysLrfdLoadingPayloadRecord payloadRecord = abwPayloadCache.SysLrfdLoadingPayloadRecord;

         // Determine if this is an Insert or an Update
         bool bIsInsert = false;
         // NEW and RESTORED records have no database row yet, so both are created. Every other
         // status is updated.
         PayloadStatus ePayloadStatus = ((IPayloadRecord)payloadRecord).Status;
         if (ePayloadStatus == PayloadStatus.NEW || ePayloadStatus == PayloadStatus.RESTORED)
            bIsInsert = true;

         // Check pre-conditions
         if (!PreSave(doSysLrfdLoading, bIsInsert))
            return false;

         if (bIsInsert)
            bIsSuccess = abwRepoCache.Create(abwPayloadCache);
         else
            bIsSuccess = abwRepoCache.Update(abwPayloadCache);

         // If the save was successful then perform post processing
         if (bIsSuccess)
         {
            // Post-processing happens only after a successful create or update.
            PostSave(doSysLrfdLoading, bIsInsert);
         }

         return bIsSuccess;
      }

      /// <summary>
      /// Deletes the AbwSysLrfdLoading object for the specified ID
      /// </summary>
      protected override bool Delete(int iSysLrfdLoadingId)
      {
         // check if the AbwSysLrfdLoading is allowed to be deleted
         if (!PreDelete(iSysLrfdLoadingId))
            return false;

         // delete from repository
         bool bIsSuccess = GetRepositoryCache().Delete(iSysLrfdLoadingId);

         // PostDelete is reached only when both PreDelete and the repository delete succeed.
         if (bIsSuccess)
            PostDelete(iSysLrfdLoadingId);

         return bIsSuccess;
      }

      /// <summary>
      /// Determines if the name is unique.
      /// </summary>
      public override bool IsUniqueName(string sName)
      {
         // Passing 0 excludes no object, so any existing row with the name makes it not unique.
         return GetRepositoryCache().IsUniqueName(sName, 0);
      }

      /// <summary>
      /// Determines if the name is unique, ignoring the object with the id
      /// </summary>
      public override bool IsUniqueName(string sName, int iSysLrfdLoadingId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iSysLrfdLoadingId);
      }

      /// <summary>
      /// Finds the next unique name of the AbwSysLrfdLoading object with the given name
      /// </summary>
      public override string FindUniqueName(string sName, DoSysLrfdLoading doSysLrfdLoading)
      {
         // The object's own id is excluded so that it does not clash with its own name.
         return GetRepositoryCache().FindUniqueName(sName, ((IDoSysLrfdLoadingDataControl)doSysLrfdLoading).SysLrfdLoadingId);
      }

      /// <summary>
      /// Creates and/or returns the singleton lazy 
      /// initialized AbwSysLrfdLoadingRepositoryCache
      /// </summary>
      private AbwSysLrfdLoadingRepositoryCache GetRepositoryCache()
      {
         // The check and the creation are done under one lock, so exactly one cache is ever built.
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
               m_RepoCache = new AbwSysLrfdLoadingRepositoryCache(OnRepositoryErrorAction);

            return m_RepoCache;
         }
      }
      #endregion
   }
}
