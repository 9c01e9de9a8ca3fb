using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Domain.Manager.SupportClasses;
using BELNETEC.BrDR.Domain.VersionConvert;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.LBWP;
using BELNETEC.BrDR.Payload.PayloadAccess;
using BELNETEC.BrDR.Payload.PayloadAccess.Support;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Config;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   /// <summary>
   /// Database-backed manager for checked-out bridge records. All reads and writes go through one
   /// lazily created repository cache, and each operation runs the base class Pre/Post hooks around
   /// the repository call.
   /// </summary>
   internal class DoCheckedOutBridgeManagerDatabase : DoCheckedOutBridgeManager
   {
      private object m_RepoCacheLock = new object();
      private AbwCheckedOutBridgeRepositoryCache m_RepoCache;

      /// <summary>
      /// Retrieves the do checked out bridge by bridgeId.
      /// </summary>
      /// <param name="iBridgeId">Int value</param>
      /// <returns>The instance of do checked out bridge.</returns>
      public override DoCheckedOutBridge RetrieveByBridgeId(int iBridgeId)
      {
         // Only the first match is used. If several rows share the bridge id, which one is
         // returned depends on the order ReadAllWhere gives them.
         IEnumerable<AbwCheckedOutBridgePayloadCache> payloadCacheEnumerable = GetRepositoryCache().ReadAllWhere(string.Format("bridge_id = {0}", iBridgeId));
         // No row for the bridge gives null, not an exception. Callers treat null as "not checked
         // out".
         if (payloadCacheEnumerable == null || payloadCacheEnumerable.Count() == 0)
         {
            return null;
         }
         else
         {
            var domain = CreateDomainFromPayloadCache(payloadCacheEnumerable.First());
            if (domain == null)
            {
               // error added
               return null;
            }
            PostRetrieve(domain);
            return domain;
         }
      }


      /// <summary>
      /// Deletes the do checked out bridge by bridgeId.
      /// </summary>
      /// <param name="iBridgeId">Int value</param>
      /// <returns>True or false value.</returns>
      public override bool DeleteByBridgeId(int iBridgeId)
      {
         // Retrieves first so that the delete goes through Delete(id) below and its
         // PreDelete/PostDelete hooks, rather than deleting by a where clause.
         var doCheckedOutBridge = RetrieveByBridgeId(iBridgeId);
         if (doCheckedOutBridge == null)
         {
            // nothing to delete
            return false;
         }
         return Delete(((IDoCheckedOutBridgeDataControl)doCheckedOutBridge).BridgeCheckOutId);
      }


      /// <summary>
      /// Retrieves a checked out bridge from the backing store by identifier, then hands it to PostRetrieve for 
      /// any post-retrieve operations like calculations and cleanup.
      /// </summary>
      /// <param name="iBridgeCheckOutId">Int value</param>
      /// <returns>The instance of DoCheckedOutBridge.</returns>
      public override DoCheckedOutBridge Retrieve(int iBridgeCheckOutId)
      {
         // A non-null result from PreRetrieve short-circuits the repository read, and PostRetrieve
         // is not run again for it.
         var retrieved = (DoCheckedOutBridge)PreRetrieve(iBridgeCheckOutId);
         if (retrieved != null)
         {
            return retrieved;
         }
         AbwCheckedOutBridgePayloadCache payloadCache = GetRepositoryCache().Read(iBridgeCheckOutId);
         if (payloadCache == null)
         {
            return null;
         }
         DoCheckedOutBridge domain = CreateDomainFromPayloadCache(payloadCache);
         if (domain == null)
         {
            // error added
            return null;
         }
         PostRetrieve(domain);
         return domain;
      }

      /// <returns>An instance of IReadOnlyList<DoCheckedOutBridge>.</returns>
      public override IReadOnlyList<DoCheckedOutBridge> RetrieveAll()
      {
         // A single record that fails to convert makes the whole call return null, not a partial
         // list. The error is recorded by the conversion.
         IReadOnlyList<AbwCheckedOutBridgePayloadCache> allPayloadCache = GetRepositoryCache().ReadAll();
         var allDomains = new List<DoCheckedOutBridge>();
         foreach (AbwCheckedOutBridgePayloadCache payloadCache in allPayloadCache)
         {
            DoCheckedOutBridge domain = CreateDomainFromPayloadCache(payloadCache);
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
      /// Saves the do checked out bridge to the backing store.  It is determined if the instance is a new instance or updated instance and handled accordingly.
      /// </summary>
      /// <param name="doCheckedOutBridge">The instance of DoCheckedOutBridge.</param>
      /// <returns>True or false value.</returns>
      public override bool Save(DoCheckedOutBridge doCheckedOutBridge)
      {
         bool bResult = false;
         DoCheckedOutBridge domainObject = doCheckedOutBridge;
         AbwCheckedOutBridgeRepositoryCache repoCache = GetRepositoryCache();
         // The cast assumes the domain object was built by this manager, so its payload cache is
         // of the checked-out-bridge type. Any other type throws InvalidCastException.
         AbwCheckedOutBridgePayloadCache payloadCache = (AbwCheckedOutBridgePayloadCache)((IDoDataControlObject)domainObject).GetPayloadCache();
         AbwCheckedOutBridgePayloadRecord payloadRecordIn = payloadCache.CheckedOutBridgePayloadRecord;
         var created = false;
         // Copied records are inserted like new ones, because a copy has no row of its own yet.
         // Every other status is treated as an existing row and updated.
         if (((IPayloadRecord)payloadRecordIn).Status == PayloadStatus.New ||
             ((IPayloadRecord)payloadRecordIn).Status == PayloadStatus.Copied)
         {
            created = true;
         }
         // PreSave can veto the save. Returning false here skips the repository call and PostSave.
         if (!PreSave(doCheckedOutBridge, created))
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
            // PostSave runs only after the repository reports success, so its side effects never
            // happen for a failed create or update.
            PostSave(doCheckedOutBridge, created);
         }
         return bResult;
      }

      /// <summary>
      /// Deletes the bridge checked out bridge.
      /// </summary>
      /// <param name="iBridgeCheckOutId">Int value</param>
      /// <returns>True or false value.</returns>
      public override bool Delete(int iBridgeCheckOutId)
      {
         if (!PreDelete(iBridgeCheckOutId))
         {
            return false;
         }
         bool bResult = GetRepositoryCache().Delete(iBridgeCheckOutId);
         if (bResult)
         {
            PostDelete(iBridgeCheckOutId);
         }

         return bResult;
      }

      /// <summary>
      ///  Gets the CheckedOutBridgeRepositoryCache.</summary>
      /// <returns>An instance of AbwCheckedOutBridgeRepositoryCache.</returns>
      private AbwCheckedOutBridgeRepositoryCache GetRepositoryCache()
      {
         // The lock ensures that concurrent first calls create exactly one repository cache. After
         // that, the same instance is always returned.
         lock (m_RepoCacheLock) // Added for multi-threading 
         {
            if (m_RepoCache == null)
            {
               m_RepoCache = new AbwCheckedOutBridgeRepositoryCache(OnRepositoryErrorAction);
            }
            return m_RepoCache;
         }
      }
   }
}
