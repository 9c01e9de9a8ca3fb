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
   /// Database-backed manager for range-of-applicability rows. It offers lookup by id and full
   /// listing, with no name-based operations.
   /// </summary>
   internal class DoSysLrfdRangeOfApplicabilityRowManagerDatabase : DoSysLrfdRangeOfApplicabilityRowManager
   {
      #region Properties
      /// <summary>
      /// Internally accessible AbwSysLrfdRangeOfAppRowRepositoryCache that can be accessed
      /// safely across threads. Uses lazy loading.
      /// </summary>
      private AbwSysLrfdRangeOfAppRowRepositoryCache m_RepoCache;

      /// <summary>
      /// Guards the lazy creation of the shared repository cache in GetRepositoryCache.
      /// </summary>
      private object m_RepoCacheLock = new object();

      #endregion

      #region Methods

      /// <summary>
      /// Retrieves a DoSysLrfdRangeOfApplicabilityRow domain object for the specified Id
      /// </summary>
      protected override DoSysLrfdRangeOfApplicabilityRow Retrieve(int iRangeOfAppRowId)
      {
         #region Setup
         // When PreRetrieve supplies the row, it is returned at once without a repository read or
         // PostRetrieve.
         DoSysLrfdRangeOfApplicabilityRow doSysLrfdRangeOfApplicabilityRow = (DoSysLrfdRangeOfApplicabilityRow)PreRetrieve(iRangeOfAppRowId);
         if (doSysLrfdRangeOfApplicabilityRow != null)
            return doSysLrfdRangeOfApplicabilityRow;

         AbwSysLrfdRangeOfAppRowPayloadCache abwPayloadCache = GetRepositoryCache().Read(iRangeOfAppRowId);
         if (abwPayloadCache == null)
            return null;

         doSysLrfdRangeOfApplicabilityRow = CreateDomainFromPayloadCache(abwPayloadCache);
         if (doSysLrfdRangeOfApplicabilityRow == null)
            return null;
         #endregion

         // call post-retrieve
         PostRetrieve(doSysLrfdRangeOfApplicabilityRow);

         // Return the domain object
         return doSysLrfdRangeOfApplicabilityRow;
      }

      /// <summary>
      /// Retrieves a list of all DoSysLrfdRangeOfApplicabilityRow objects in the system
      /// </summary>
      public override IReadOnlyList<DoSysLrfdRangeOfApplicabilityRow> RetrieveAll()
      {
         IReadOnlyList<AbwSysLrfdRangeOfAppRowPayloadCache> abwPayloadCaches = GetRepositoryCache().ReadAll();

         List<DoSysLrfdRangeOfApplicabilityRow> doSysLrfdRangeOfApplicabilityRows = new List<DoSysLrfdRangeOfApplicabilityRow>();
         foreach (AbwSysLrfdRangeOfAppRowPayloadCache abwPayloadCache in abwPayloadCaches)
         {
            DoSysLrfdRangeOfApplicabilityRow doSysLrfdRangeOfApplicabilityRow = CreateDomainFromPayloadCache(abwPayloadCache);
            // Any conversion failure returns null for the entire list, so callers must handle null
            // as well as empty.
            if (doSysLrfdRangeOfApplicabilityRow == null)
               return null;

            PostRetrieve(doSysLrfdRangeOfApplicabilityRow);

            doSysLrfdRangeOfApplicabilityRows.Add(doSysLrfdRangeOfApplicabilityRow);
         }

         return doSysLrfdRangeOfApplicabilityRows.AsReadOnly();
      }

      /// <summary>
      /// Saves a DoSysLrfdRangeOfApplicabilityRow object.
      /// </summary>
      /// <returns>Returns false if save was not successful</returns>
      protected override bool Save(DoSysLrfdRangeOfApplicabilityRow doSysLrfdRangeOfApplicabilityRow)
      {
         bool bIsSuccess = false;

         DoSysLrfdRangeOfApplicabilityRow doDo = doSysLrfdRangeOfApplicabilityRow;
         AbwSysLrfdRangeOfAppRowRepositoryCache abwRepoCache = GetRepositoryCache();

         AbwSysLrfdRangeOfAppRowPayloadCache abwPayloadCache = (AbwSysLrfdRangeOfAppRowPayloadCache)((IDoDataControlObject)doDo).GetPayloadCache();
         AbwSysLrfdRangeOfAppRowPayloadRecord payloadRecord = abwPayloadCache.SysLrfdRangeOfAppRowPayloadRecord;

         // Determine if this is an Insert or an Update
         bool bIsInsert = false;
         // NEW and RESTORED rows have no stored counterpart, so both are created. All other
         // statuses are updated.
         PayloadStatus ePayloadStatus = ((IPayloadRecord)payloadRecord).Status;
         if (ePayloadStatus == PayloadStatus.NEW || ePayloadStatus == PayloadStatus.RESTORED)
            bIsInsert = true;

         // Check pre-conditions
         if (!PreSave(doSysLrfdRangeOfApplicabilityRow, bIsInsert))
            return false;

         // The insert flag was already given to PreSave, so the validation and this branch stay
         // consistent.
         if (bIsInsert)
            bIsSuccess = abwRepoCache.Create(abwPayloadCache);
         else
            bIsSuccess = abwRepoCache.Update(abwPayloadCache);

         // If the save was successful then perform post processing
         if (bIsSuccess)
         {
            // Post-save processing is tied to a successful repository result.
            PostSave(doSysLrfdRangeOfApplicabilityRow, bIsInsert);
         }

         return bIsSuccess;
      }

      /// <summary>
      /// Deletes the AbwSysLrfdRangeOfApplicabilityRow object for the specified ID
      /// </summary>
      protected override bool Delete(int iRangeOfAppRowId)
      {
         // check if the AbwSysLrfdRangeOfApplicabilityRow is allowed to be deleted
         if (!PreDelete(iRangeOfAppRowId))
            return false;

         // delete from repository
         bool bIsSuccess = GetRepositoryCache().Delete(iRangeOfAppRowId);

         // Post-delete cleanup happens only when the delete actually succeeded.
         if (bIsSuccess)
            PostDelete(iRangeOfAppRowId);

         return bIsSuccess;
      }

      /// <summary>
      /// Creates and/or returns the singleton lazy 
      /// initialized AbwSysLrfdRangeOfAppRowRepositoryCache
      /// </summary>
      private AbwSysLrfdRangeOfAppRowRepositoryCache GetRepositoryCache()
      {
         // Creation is serialized so that every caller sees the same repository cache instance.
         lock (m_RepoCacheLock)
         {
            if (m_RepoCache == null)
               m_RepoCache = new AbwSysLrfdRangeOfAppRowRepositoryCache(OnRepositoryErrorAction);

            return m_RepoCache;
         }
      }
      #endregion
   }
}
