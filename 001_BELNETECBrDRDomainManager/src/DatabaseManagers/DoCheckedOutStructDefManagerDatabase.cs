using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.LBWP;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.LBWP;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Config;
using BELNETEC.BrDR.Sys.Error;
using System.Collections.Generic;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   /// <summary>
   /// Database-backed manager for checked-out structure definition records, keyed by check-out id
   /// or by bridge and structure definition ids. It follows the same hook order as the bridge
   /// manager.
   /// </summary>
   internal class DoCheckedOutStructDefManagerDatabase : DoCheckedOutStructDefManager
   {
      private object m_RepoCacheLock = new object();
      private AbwCheckedOutStructDefRepositoryCache m_RepoCache;

      /// <summary>
      /// Retrieves the checked out structure definition by a given bridge and structure identifier.</summary>
      /// <param name="iBridgeId">The bridge identifier.</param>
      /// <param name="iStructDefId">The structure definition identifier.</param>
      /// <returns>An instance of DoCheckedOutStructDef.</returns>
      public override DoCheckedOutStructDef Retrieve(int iBridgeId, int iStructDefId)
      {
         // Both ids are ints formatted into the filter, so the where clause holds only numbers. If
         // more than one row matches, the first one returned is used.
         IReadOnlyList<AbwCheckedOutStructDefPayloadCache> payloadCacheEnumerable = GetRepositoryCache().ReadAllWhere(string.Format("bridge_id = {0} and struct_def_id = {1}", iBridgeId, iStructDefId));
         // A null list from the repository and an empty list both mean "not found" to the caller.
         if (payloadCacheEnumerable == null)
         {
            return null;
         }
         if (payloadCacheEnumerable.Count == 0)
         {
            return null;
         }
         var domain = CreateDomainFromPayloadCache(payloadCacheEnumerable[0]);
         if (domain == null)
         {
            // error added
            return null;
         }
         PostRetrieve(domain);
         return domain;
      }


      /// <summary>
      /// Retrieves the checked out structure by a given bridge identifier.</summary>
      /// <param name="iBridgeId">The bridge identifier.</param>
      /// <returns>An instance of IReadOnlyList<DoCheckedOutStructDef>.</returns>
      public override IReadOnlyList<DoCheckedOutStructDef> RetrieveByBridgeId(int iBridgeId)
      {
         IReadOnlyList<AbwCheckedOutStructDefPayloadCache> payloadCacheEnumerable = GetRepositoryCache().ReadAllWhere(string.Format("bridge_id = {0}", iBridgeId));
         // This returns null, not an empty list, when the bridge has no checked-out definitions,
         // so callers must test for null before iterating.
         if (payloadCacheEnumerable == null || payloadCacheEnumerable.Count == 0)
         {
            return null;
         }
         var allDomains = new List<DoCheckedOutStructDef>();
         foreach (AbwCheckedOutStructDefPayloadCache payloadCache in payloadCacheEnumerable)
         {
            DoCheckedOutStructDef domain = CreateDomainFromPayloadCache(payloadCache);
            // If any record fails to convert, the whole result is dropped and null is returned.
            if (domain == null)
            {
               return null;
            }
            PostRetrieve(domain);
            allDomains.Add(domain);
         }
         return allDomains.AsReadOnly();
      }

      /// <summary>
      /// Deletes the checked out structure definition by a given bridge and structure identifier.</summary>
      /// <param name="iBridgeId">The bridge identifier.</param>
      /// <param name="iStructDefId">The structure definition identifier.</param>
      /// <returns>True or false value.</returns>
      public override bool Delete(int iBridgeId, int iStructDefId)
      {
         // Looks up the check-out id first so the deletion runs through Delete(id) and its
         // PreDelete/PostDelete hooks. When no row exists, it returns false without touching the
         // store.
         var doCheckedOutStructDef = Retrieve(iBridgeId, iStructDefId);
         if (doCheckedOutStructDef == null)
         {
            // nothing to delete
            return false;
         }
         return Delete(((IDoCheckedOutStructDefDataControl)doCheckedOutStructDef).StructDefCheckOutId);
      }


      /// <summary>
      /// Retrieves a checked out Definition from the backing store by identifier, then hands it to PostRetrieve for 
      /// any post-retrieve operations like calculations and cleanup.
      /// </summary>
      /// <param name="iStructDefCheckOutId">Int Value</param>
      /// <returns>The instance of DoCheckedOutStructDef.</returns>
      public override DoCheckedOutStructDef Retrieve(int iStructDefCheckOutId)
      {
         // A cached or substituted instance from PreRetrieve is returned as is, without a
         // repository read or PostRetrieve.
         var retrieved = (DoCheckedOutStructDef)PreRetrieve(iStructDefCheckOutId);
         if (retrieved != null)
         {
            return retrieved;
         }
         AbwCheckedOutStructDefPayloadCache payloadCache = GetRepositoryCache().Read(iStructDefCheckOutId);
         if (payloadCache == null)
         {
            return null;
         }
         DoCheckedOutStructDef domain = CreateDomainFromPayloadCache(payloadCache);
         if (domain == null)
         {
            // error added
            return null;
         }
         PostRetrieve(domain);
         return domain;
      }

      /// <returns>An instance of IReadOnlyList<DoCheckedOutStructDef>.</returns>
      public override IReadOnlyList<DoCheckedOutStructDef> RetrieveAll()
      {
         // One record that cannot be converted turns the entire result into null.
         IReadOnlyList<AbwCheckedOutStructDefPayloadCache> allPayloadCache = GetRepositoryCache().ReadAll();
         var allDomains = new List<DoCheckedOutStructDef>();
         foreach (AbwCheckedOutStructDefPayloadCache payloadCache in allPayloadCache)
         {
            DoCheckedOutStructDef domain = CreateDomainFromPayloadCache(payloadCache);
            if (domain == null)
            {
               // error added
               return null;
            }
            PostRetrieve(domain);
            allDomains.Add(domain);
         }
         return allDomains.AsReadOnly();
      }

      /// <summary>
      /// Saves the checked out structure.</summary>
      /// <param name="doCheckedOutStructDef">The instance of DoCheckedOutStructDef.</param>
      /// <returns>True or false value.</returns>
      public override bool Save(DoCheckedOutStructDef doCheckedOutStructDef)
      {
         bool bResult = false;
         DoCheckedOutStructDef domainObject = doCheckedOutStructDef;
         AbwCheckedOutStructDefRepositoryCache repoCache = GetRepositoryCache();
         AbwCheckedOutStructDefPayloadCache payloadCache = (AbwCheckedOutStructDefPayloadCache)((IDoDataControlObject)domainObject).GetPayloadCache();
         AbwCheckedOutStructDefPayloadRecord payloadRecordIn = payloadCache.CheckedOutStructDefPayloadRecord;
         var created = false;
         // New and Copied records are created, and anything else is updated. A Copied record must
         // not be sent to Update, because it has no stored row yet.
         if (((IPayloadRecord)payloadRecordIn).Status == PayloadStatus.New ||
             ((IPayloadRecord)payloadRecordIn).Status == PayloadStatus.Copied)
         {
            created = true;
         }
         // PreSave may reject the save. In that case neither the repository nor PostSave is
         // called.
         if (!PreSave(doCheckedOutStructDef, created))
         {
            return false;
         }
         if (created)
         {
            bResult = repoCache.Create(payloadCache);
         }
         else
         {
            bResult = repoCache.Update(payloadCache);
         }

         if (bResult)
         {
            PostSave(doCheckedOutStructDef, created);
         }
         return bResult;
      }

      /// <summary>
      /// Deletes the do checked out structure definition.
      /// </summary>
      /// <param name="iStructDefCheckOutId">Int value</param>
      /// <returns>True or false value.</returns>
      public override bool Delete(int iStructDefCheckOutId)
      {
         if (!PreDelete(iStructDefCheckOutId))
         {
            return false;
         }
         bool bResult = GetRepositoryCache().Delete(iStructDefCheckOutId);
         if (bResult)
         {
            PostDelete(iStructDefCheckOutId);
         }

         return bResult;
      }

      /// <summary>
      /// Gets the StructDefCheckedOutRepositoryCache.</summary>
      /// <returns>An instance of AbwCheckedOutStructDefRepositoryCache.</returns>
      private AbwCheckedOutStructDefRepositoryCache GetRepositoryCache()
      {
         // Serializes the lazy creation so that only one repository cache instance exists per
         // manager.
         lock (m_RepoCacheLock) // Added for multi-threading 
         {
            if (m_RepoCache == null)
            {
               m_RepoCache = new AbwCheckedOutStructDefRepositoryCache(OnRepositoryErrorAction);
            }
            return m_RepoCache;
         }
      }
   }
}
