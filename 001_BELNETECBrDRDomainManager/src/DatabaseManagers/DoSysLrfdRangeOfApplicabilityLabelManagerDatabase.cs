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
   /// Database-backed manager for range-of-applicability labels. It offers lookup by id and full
   /// listing, with no name lookup or name uniqueness checks.
   /// </summary>
   internal class DoSysLrfdRangeOfApplicabilityLabelManagerDatabase : DoSysLrfdRangeOfApplicabilityLabelManager
   {
      #region Properties
      /// <summary>
      /// Internally accessible AbwSysLrfdRangeAppLabelRepositoryCache that can be accessed
      /// safely across threads. Uses lazy loading.
      /// </summary>
      private AbwSysLrfdRangeAppLabelRepositoryCache m_RepoCache;

      /// <summary>
      /// Guards the lazy creation of the shared repository cache in GetRepositoryCache.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #endregion

      #region Methods

      /// <summary>
      /// Retrieves a DoSysLrfdRangeOfApplicabilityLabel domain object for the specified Id
      /// </summary>
      protected override DoSysLrfdRangeOfApplicabilityLabel Retrieve(int iLabelId)
      {
         #region Setup
         // A non-null result from PreRetrieve short-circuits both the repository read and
         // PostRetrieve.
         DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel = (DoSysLrfdRangeOfApplicabilityLabel)PreRetrieve(iLabelId);
         if (doSysLrfdRangeOfApplicabilityLabel != null)
            return doSysLrfdRangeOfApplicabilityLabel;

         AbwSysLrfdRangeAppLabelPayloadCache abwPayloadCache = GetRepositoryCache().Read(iLabelId);
         if (abwPayloadCache == null)
            return null;

         doSysLrfdRangeOfApplicabilityLabel = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfdRangeOfApplicabilityLabel == null)
            return null;
         #endregion

         // call post-retrieve
         PostRetrieve(doSysLrfdRangeOfApplicabilityLabel);

         // Return the domain object
         return doSysLrfdRangeOfApplicabilityLabel;
      }

      /// <summary>
      /// Retrieves a list of all DoSysLrfdRangeOfApplicabilityLabel objects in the system
      /// </summary>
      public override IReadOnlyList<DoSysLrfdRangeOfApplicabilityLabel> RetrieveAll()
      {
         IReadOnlyList<AbwSysLrfdRangeAppLabelPayloadCache> abwPayloadCaches = GetRepositoryCache().ReadAll();

         List<DoSysLrfdRangeOfApplicabilityLabel> doSysLrfdRangeOfApplicabilityLabels = new List<DoSysLrfdRangeOfApplicabilityLabel>();
         foreach (AbwSysLrfdRangeAppLabelPayloadCache abwPayloadCache in abwPayloadCaches)
         {
            DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel = CreateDomainFromPayloadCache(abwPayloadCache);
            // A single failed conversion makes RetrieveAll return null rather than the labels
            // converted so far.
            if (doSysLrfdRangeOfApplicabilityLabel == null)
               return null;

            PostRetrieve(doSysLrfdRangeOfApplicabilityLabel);

            doSysLrfdRangeOfApplicabilityLabels.Add(doSysLrfdRangeOfApplicabilityLabel);
         }

         return doSysLrfdRangeOfApplicabilityLabels.AsReadOnly();
      }

      /// <summary>
      /// Saves a DoSysLrfdRangeOfApplicabilityLabel object.
      /// </summary>
      /// <returns>Returns false if save was not successful</returns>
      protected override bool Save(DoSysLrfdRangeOfApplicabilityLabel doSysLrfdRangeOfApplicabilityLabel)
      {
         bool bIsSuccess = false;

         DoSysLrfdRangeOfApplicabilityLabel doDo = doSysLrfdRangeOfApplicabilityLabel;
         AbwSysLrfdRangeAppLabelRepositoryCache abwRepoCache = GetRepositoryCache();

         AbwSysLrfdRangeAppLabelPayloadCache abwPayloadCache = (AbwSysLrfdRangeAppLabelPayloadCache)((IDoDataControlObject)doDo).GetPayloadCache();
         AbwSysLrfdRangeAppLabelPayloadRecord payloadRecord = abwPayloadCache.SysLrfdRangeAppLabelPayloadRecord;

         // Determine if this is an Insert or an Update
         bool bIsInsert = false;
         // NEW and RESTORED statuses both go to Create because neither has a stored row.
         // Everything else goes to Update.
         PayloadStatus ePayloadStatus = ((IPayloadRecord)payloadRecord).Status;
         if (ePayloadStatus == PayloadStatus.NEW || ePayloadStatus == PayloadStatus.RESTORED)
            bIsInsert = true;

         // Check pre-conditions
         if (!PreSave(doSysLrfdRangeOfApplicabilityLabel, bIsInsert))
            return false;

         // PreSave has already seen this same insert flag, so its checks match the branch chosen
         // here.
         if (bIsInsert)
            bIsSuccess = abwRepoCache.Create(abwPayloadCache);
         else
            bIsSuccess = abwRepoCache.Update(abwPayloadCache);

         // If the save was successful then perform post processing
         if (bIsSuccess)
         {
            // PostSave is reached only after the repository accepts the save.
            PostSave(doSysLrfdRangeOfApplicabilityLabel, bIsInsert);
         }

         return bIsSuccess;
      }

      /// <summary>
      /// Deletes the AbwSysLrfdRangeOfApplicabilityLabel object for the specified ID
      /// </summary>
      protected override bool Delete(int iLabelId)
      {
         // check if the AbwSysLrfdRangeOfApplicabilityLabel is allowed to be deleted
         if (!PreDelete(iLabelId))
            return false;

         // delete from repository
         bool bIsSuccess = GetRepositoryCache().Delete(iLabelId);

         // PostDelete runs only after a permitted and successful delete.
         if (bIsSuccess)
            PostDelete(iLabelId);

         return bIsSuccess;
      }

      /// <summary>
      /// Creates and/or returns the singleton lazy 
      /// initialized AbwSysLrfdRangeAppLabelRepositoryCache
      /// </summary>
      private AbwSysLrfdRangeAppLabelRepositoryCache GetRepositoryCache()
      {
         // Doing the null test and the assignment inside the lock stops two threads from creating
         // two caches.
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
               m_RepoCache = new AbwSysLrfdRangeAppLabelRepositoryCache(OnRepositoryErrorAction);

            return m_RepoCache;
         }
      }
      #endregion
   }
}
