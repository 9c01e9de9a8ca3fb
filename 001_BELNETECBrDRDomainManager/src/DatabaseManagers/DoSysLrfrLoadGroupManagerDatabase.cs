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
   /// Database-backed manager for load groups. It converts repository payload caches into domain
   /// objects and runs the base class hooks around each read, save and delete.
   /// </summary>
   internal class DoSysLrfrLoadGroupManagerDatabase : DoSysLrfrLoadGroupManager
   {
      #region Properties
      /// <summary>
      /// Internally accessible AbwSysLrfrLoadGroupRepositoryCache that can be accessed
      /// safely across threads. Uses lazy loading.
      /// </summary>
      private AbwSysLrfrLoadGroupRepositoryCache m_RepoCache;

      /// <summary>
      /// Guards the lazy creation in GetRepositoryCache so that there is one shared cache per
      /// manager.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #endregion

      #region Methods

      /// <summary>
      /// Retrieves a DoSysLrfrLoadGroup domain object for the specified Id
      /// </summary>
      protected override DoSysLrfrLoadGroup Retrieve(int iSysLrfrLoadGroupId)
      {
         #region Setup
         // An object from PreRetrieve is returned directly, with no repository read and no
         // PostRetrieve.
         DoSysLrfrLoadGroup doSysLrfrLoadGroup = (DoSysLrfrLoadGroup)PreRetrieve(iSysLrfrLoadGroupId);
         if (doSysLrfrLoadGroup != null)
            return doSysLrfrLoadGroup;

         AbwSysLrfrLoadGroupPayloadCache abwPayloadCache = GetRepositoryCache().Read(iSysLrfrLoadGroupId);
         if (abwPayloadCache == null)
            return null;

         doSysLrfrLoadGroup = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfrLoadGroup == null)
            return null;
         #endregion

         // call post-retrieve
         PostRetrieve(doSysLrfrLoadGroup);

         // Return the domain object
         return doSysLrfrLoadGroup;
      }

      /// <summary>
      /// Retrieves a DoSysLrfrLoadGroup domain object for the specified name.
      /// </summary>
      protected override DoSysLrfrLoadGroup RetrieveByName(string sName)
      {
         #region Setup
         DoSysLrfrLoadGroup doSysLrfrLoadGroup = (DoSysLrfrLoadGroup)PreRetrieve(sName);
         if (doSysLrfrLoadGroup != null)
            return doSysLrfrLoadGroup;

         AbwSysLrfrLoadGroupRepositoryCache abwRepoCache = GetRepositoryCache();

         // Assemble name conditional
         sName = RemoveIllegalChars(sName);
         // Single quotes are doubled to keep the name inside the SQL literal, and null becomes an
         // empty pattern. LIKE wildcards are left as they are and still match by pattern.
         string sWhere = String.Format("name LIKE '{0}' ", (sName ?? String.Empty).Replace("'", "''"));

         IReadOnlyList<AbwSysLrfrLoadGroupPayloadCache> abwPayloadCacheList = abwRepoCache.ReadAllWhere(sWhere);

         // Check for none found
         if (abwPayloadCacheList.Count == 0)
            return null;

         // The first row returned wins when the pattern matches more than one load group.
         AbwSysLrfrLoadGroupPayloadCache abwPayloadCache = abwPayloadCacheList[0];
         doSysLrfrLoadGroup = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfrLoadGroup == null)
            return null;
         #endregion

         PostRetrieve(doSysLrfrLoadGroup);

         // Return the domain object
         return doSysLrfrLoadGroup;
      }

      /// <summary>
      /// Retrieves a list of all DoSysLrfrLoadGroup objects in the system
      /// </summary>
      public override IReadOnlyList<DoSysLrfrLoadGroup> RetrieveAll()
      {
         IReadOnlyList<AbwSysLrfrLoadGroupPayloadCache> abwPayloadCaches = GetRepositoryCache().ReadAll();

         List<DoSysLrfrLoadGroup> doSysLrfrLoadGroups = new List<DoSysLrfrLoadGroup>();
         foreach (AbwSysLrfrLoadGroupPayloadCache abwPayloadCache in abwPayloadCaches)
         {
            DoSysLrfrLoadGroup doSysLrfrLoadGroup = CreateDomainFromPayloadCache(abwPayloadCache);
            // A single conversion failure returns null for the whole list, not a partial result.
            if (doSysLrfrLoadGroup == null)
               return null;

            PostRetrieve(doSysLrfrLoadGroup);

            doSysLrfrLoadGroups.Add(doSysLrfrLoadGroup);
         }

         return doSysLrfrLoadGroups.AsReadOnly();
      }

      /// <summary>
      /// Saves a DoSysLrfrLoadGroup object.
      /// </summary>
      /// <returns>Returns false if save was not successful</returns>
      protected override bool Save(DoSysLrfrLoadGroup doSysLrfrLoadGroup)
      {
         bool bIsSuccess = false;

         DoSysLrfrLoadGroup doDo = doSysLrfrLoadGroup;
         AbwSysLrfrLoadGroupRepositoryCache abwRepoCache = GetRepositoryCache();

         AbwSysLrfrLoadGroupPayloadCache abwPayloadCache = (AbwSysLrfrLoadGroupPayloadCache)((IDoDataControlObject)doDo).GetPayloadCache();
         AbwSysLrfrLoadGroupPayloadRecord payloadRecord = abwPayloadCache.SysLrfrLoadGroupPayloadRecord;

         // Determine if this is an Insert or an Update
         bool bIsInsert = false;
         PayloadStatus ePayloadStatus = ((IPayloadRecord)payloadRecord).Status;
         // NEW and RESTORED records are both inserted because neither exists in the table yet.
         // Other statuses are updated.
         if (ePayloadStatus == PayloadStatus.NEW || ePayloadStatus == PayloadStatus.RESTORED)
            bIsInsert = true;

         // Check pre-conditions
         if (!PreSave(doSysLrfrLoadGroup, bIsInsert))
            return false;

         if (bIsInsert)
            bIsSuccess = abwRepoCache.Create(abwPayloadCache);
         else
            bIsSuccess = abwRepoCache.Update(abwPayloadCache);

         // If the save was successful then perform post processing
         if (bIsSuccess)
         {
            // PostSave runs only when the create or update succeeded.
            PostSave(doSysLrfrLoadGroup, bIsInsert);
         }

         return bIsSuccess;
      }

      /// <summary>
      /// Deletes the AbwSysLrfrLoadGroup object for the specified ID
      /// </summary>
      protected override bool Delete(int iSysLrfrLoadGroupId)
      {
         // check if the AbwSysLrfrLoadGroup is allowed to be deleted
         if (!PreDelete(iSysLrfrLoadGroupId))
            return false;

         // delete from repository
         bool bIsSuccess = GetRepositoryCache().Delete(iSysLrfrLoadGroupId);

         // PostDelete runs only after PreDelete allowed the delete and the repository delete
         // succeeded.
         if (bIsSuccess)
            PostDelete(iSysLrfrLoadGroupId);

         return bIsSuccess;
      }

      /// <summary>
      /// Determines if the name is unique.
      /// </summary>
      public override bool IsUniqueName(string sName)
      {
         // An id of 0 ignores no object, so the name must be absent from every existing row.
         return GetRepositoryCache().IsUniqueName(sName, 0);
      }

      /// <summary>
      /// Determines if the name is unique, ignoring the object with the id
      /// </summary>
      public override bool IsUniqueName(string sName, int iSysLrfrLoadGroupId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iSysLrfrLoadGroupId);
      }

      /// <summary>
      /// Finds the next unique name of the AbwSysLrfrLoadGroup object with the given name
      /// </summary>
      public override string FindUniqueName(string sName, DoSysLrfrLoadGroup doSysLrfrLoadGroup)
      {
         // The object's own id is passed so that its current name is not treated as taken.
         return GetRepositoryCache().FindUniqueName(sName, ((IDoSysLrfrLoadGroupDataControl)doSysLrfrLoadGroup).SysLrfrLoadGroupId);
      }

      /// <summary>
      /// Creates and/or returns the singleton lazy 
      /// initialized AbwSysLrfrLoadGroupRepositoryCache
      /// </summary>
      private AbwSysLrfrLoadGroupRepositoryCache GetRepositoryCache()
      {
         // The null check and the assignment stay under one lock so that only one cache is ever
         // created.
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
               m_RepoCache = new AbwSysLrfrLoadGroupRepositoryCache(OnRepositoryErrorAction);

            return m_RepoCache;
         }
      }
      #endregion
   }
}
