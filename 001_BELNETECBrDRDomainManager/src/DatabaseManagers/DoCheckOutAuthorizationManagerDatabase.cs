/*
 * Maps checkout authorization records between the database-backed repository cache and
 * DoCheckOutAuthorization domain objects. Every method goes through one shared repository cache
 * that is created on first use. Reads pass a filter string built from integer ids to the cache,
 * then turn each payload cache into a domain object with CreateDomainFromPayloadCache. Save and
 * Delete check the user's privileges and run the base class Pre/Post hooks around the repository
 * call. The bridge-list methods split their ids into blocks of 500 so that each IN clause stays
 * bounded.
 */
using BELNETEC.BrDR.Domain.Bridge;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Bridge;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.LBWP;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Config;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Security;
using System.Collections.Generic;
using System.Text;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   internal class DoCheckOutAuthorizationManagerDatabase : DoCheckOutAuthorizationManager
   {
      /// <summary>
      /// Guards the lazy creation of m_RepoCache in GetRepositoryCache, so concurrent callers all
      /// get the same instance.
      /// </summary>
      private object m_RepoCacheLock = new object();
      private AbwCheckoutAuthorizationRepositoryCache m_RepoCache;

      /// <summary>
      /// Retrieves the checked out authorization by a given bridge and user identifier.</summary>
      /// <param name="iUserId">The user identifier.</param>
      /// <param name="iBridgeId">The bridge identifier.</param>
      /// <returns>An instance of DoCheckOutAuthorization.</returns>
      public override DoCheckOutAuthorization RetrieveByUserIdAndBridgeId(int iUserId, int iBridgeId)
      {
         // The filter is formatted straight from the two integers, e.g. bridge 12 and user 5 give
         // "bridge_id = 12 and person_id = 5".
         IReadOnlyList<AbwCheckoutAuthorizationPayloadCache> payloadCacheList = GetRepositoryCache().
                                                ReadAllWhere(string.Format("bridge_id = {0} and person_id = {1}", iBridgeId, iUserId));
         // A failed read (null) and no match (empty list) both return null, so callers cannot tell
         // the two apart from the result.
         if (payloadCacheList == null)
         {
            return null;
         }
         if (payloadCacheList.Count == 0)
         {
            return null;
         }
         // If several rows match, only the first one in the order the cache returns is used.
         AbwCheckoutAuthorizationPayloadCache payloadCache = payloadCacheList[0];

         DoCheckOutAuthorization domain = CreateDomainFromPayloadCache(payloadCache);
         if (domain == null)
         {
            // error added
            return null;
         }
         // PostRetrieve runs here and in Retrieve and RetrieveAll; the two list lookups by bridge
         // and by user return their domain objects without calling it.
         PostRetrieve(domain);
         return domain;
      }


      /// <summary>
      /// Retrieves the checked out authorization by a given bridge identifier.</summary>
      /// <param name="bridgeIdEnumerable">Collection of int values.</param>
      /// <returns>An instance of IReadOnlyList<DoCheckOutAuthorization>.</returns>
      public override IReadOnlyList<DoCheckOutAuthorization> RetrieveByBridgeId(IEnumerable<int> bridgeIdEnumerable)
      {
         // Copies the ids into a list so they are enumerated once and can be read by index. An
         // empty input skips the loop and returns an empty list, not null.
         List<int> list = new List<int>(bridgeIdEnumerable);

         List<AbwCheckoutAuthorizationPayloadCache> payloadCacheList = new List<AbwCheckoutAuthorizationPayloadCache>();

         AbwCheckoutAuthorizationRepositoryCache repoCache = GetRepositoryCache();
         // Each query holds at most 500 ids. For 1,203 ids the loop sends three queries of 500,
         // 500 and 203 ids.
         int iBlock = 500;
         int iLen = list.Count;
         // There is no increment here; the inner loop moves iIndex up to iEnd, which ends each
         // block and starts the next.
         for (int iIndex = 0; iIndex < iLen;)
         {
            int iEnd = System.Math.Min(iLen, iIndex + iBlock);
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("bridge_id IN ("));
            for (; iIndex < iEnd; iIndex++)
            {
               int iValue = list[iIndex];
               // Every id but the last in a block gets a trailing ", ". So ids 4, 7 and 9 give
               // "bridge_id IN (4, 7, 9)".
               if (iIndex < iEnd - 1)
               {
                  sb.Append(string.Format("{0}, ", iValue));
               }
               else
               {
                  sb.Append(string.Format("{0}", iValue));
               }
            }
            sb.Append(")");

            IReadOnlyList<AbwCheckoutAuthorizationPayloadCache> pcList = repoCache.ReadAllWhere(sb.ToString());
            // If any block's read fails, the whole call returns null and drops the rows gathered
            // from earlier blocks.
            if (pcList == null)
            {
               return null;
            }
            payloadCacheList.AddRange(pcList);
         }
         List<DoCheckOutAuthorization> allDomains = new List<DoCheckOutAuthorization>();

         foreach (AbwCheckoutAuthorizationPayloadCache payloadCache in payloadCacheList)
         {
            DoCheckOutAuthorization domain = CreateDomainFromPayloadCache(payloadCache);
            // If one record cannot be converted, the call returns null instead of a partial list.
            if (domain == null)
            {
               return null;
            }
            allDomains.Add(domain);
         }
         return allDomains.AsReadOnly();
      }

      /// <summary>
      /// Retrieves the checked out authorization by a given user identifier.</summary>
      /// <param name="iUserId">The user identifier.</param>
      /// <returns>An instance of IReadOnlyList<DoCheckOutAuthorization>.</returns>
      public override IReadOnlyList<DoCheckOutAuthorization> RetrieveByUserId(int iUserId)
      {
         IReadOnlyList<AbwCheckoutAuthorizationPayloadCache> payloadCacheList = GetRepositoryCache().ReadAllWhere(string.Format("person_id = {0}", iUserId));
         if (payloadCacheList == null)
         {
            return null;
         }
         // Unlike RetrieveByBridgeId, a user with no rows gets null rather than an empty list.
         if (payloadCacheList.Count == 0)
         {
            return null;
         }
         var allDomains = new List<DoCheckOutAuthorization>();
         foreach (AbwCheckoutAuthorizationPayloadCache payloadCache in payloadCacheList)
         {
            DoCheckOutAuthorization domain = CreateDomainFromPayloadCache(payloadCache);
            if (domain == null)
            {
               return null;
            }
            allDomains.Add(domain);
         }
         return allDomains.AsReadOnly();
      }

      /// <summary>
      /// Deletes the checked out authorization by a given user identifier and bridge identifier list.</summary>
      /// <param name="iUserId">The user identifier.</param>
      /// <param name="bridgeIdEnumerable">Collection of int values.</param>
      /// <returns>True or false value.</returns>
      public override bool DeleteByUserIdAndBridgeIdList(int iUserId, IEnumerable<int> bridgeIdEnumerable)
      {
         // The delete privilege is checked before any ids are read; a refusal is recorded through
         // SysError and returns false.
         if (!SysSecurity.CanDelete(SecurityGroup.DoCheckOutAuthorization))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityGroup.DoCheckOutAuthorization) + " delete privilege for DoCheckOutAuthorization", "DeleteByUserIdAndBridgeIdList");
            return false;
         }
         // An empty id collection deletes nothing and returns true.
         List<int> list = new List<int>(bridgeIdEnumerable);

         AbwCheckoutAuthorizationRepositoryCache repoCache = GetRepositoryCache();
         int iBlock = 500;
         int iLen = list.Count;
         for (int iIndex = 0; iIndex < iLen;)
         {
            int iEnd = System.Math.Min(iLen, iIndex + iBlock);
            StringBuilder sb = new StringBuilder();
            // Every block's filter also names the user, so only that user's rows for the listed
            // bridges are deleted.
            sb.Append(string.Format("person_id = {0} AND bridge_id IN (", iUserId));
            for (; iIndex < iEnd; iIndex++)
            {
               int iValue = list[iIndex];
               if (iIndex < iEnd - 1)
               {
                  sb.Append(string.Format("{0}, ", iValue));
               }
               else
               {
                  sb.Append(string.Format("{0}", iValue));
               }
            }
            sb.Append(")");
            // Deletion stops at the first block that fails. Blocks already deleted stay deleted,
            // and the method returns false.
            if (!repoCache.DeleteAllWhere(sb.ToString()))
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// Retrieves a checked out authorization from the backing store by identifier, then hands it to PostRetrieve for 
      /// any post-retrieve operations like calculations and cleanup.
      /// </summary>
      /// <param name="iCheckoutAuthorizationId">Int value</param>
      /// <returns>The instance of DoCheckOutAuthorization.</returns>
      public override DoCheckOutAuthorization Retrieve(int iCheckoutAuthorizationId)
      {
         // PreRetrieve may supply the object itself. Such an object is returned as-is, without the
         // repository read or PostRetrieve.
         var retrieved = (DoCheckOutAuthorization)PreRetrieve(iCheckoutAuthorizationId);
         if (retrieved != null)
         {
            return retrieved;
         }
         AbwCheckoutAuthorizationPayloadCache payloadCache = GetRepositoryCache().Read(iCheckoutAuthorizationId);
         if (payloadCache == null)
         {
            return null;
         }
         DoCheckOutAuthorization domain = CreateDomainFromPayloadCache(payloadCache);
         if (domain == null)
         {
            // error added
            return null;
         }
         PostRetrieve(domain);
         return domain;
      }

      /// <returns>An instance of IReadOnlyList<DoCheckOutAuthorization>.</returns>
      public override IReadOnlyList<DoCheckOutAuthorization> RetrieveAll()
      {
         // Every record goes through conversion and PostRetrieve. If any conversion fails, the
         // whole result is null.
         IReadOnlyList<AbwCheckoutAuthorizationPayloadCache> allPayloadCache = GetRepositoryCache().ReadAll();
         var allDomains = new List<DoCheckOutAuthorization>();
         foreach (AbwCheckoutAuthorizationPayloadCache payloadCache in allPayloadCache)
         {
            DoCheckOutAuthorization domain = CreateDomainFromPayloadCache(payloadCache);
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
      /// Saves an instance of checked out authorization.</summary>
      /// <param name="doCheckOutAuthorization">The instance of CheckOutAuthorization.</param>
      /// <returns>True or false value.</returns>
      public override bool Save(DoCheckOutAuthorization doCheckOutAuthorization)
      {
         bool bResult = false;
         DoCheckOutAuthorization domainObject = doCheckOutAuthorization;
         AbwCheckoutAuthorizationRepositoryCache repoCache = GetRepositoryCache();
         // The payload cache comes from the domain object through IDoDataControlObject. The cast
         // requires it to be the authorization payload cache type.
         AbwCheckoutAuthorizationPayloadCache payloadCache = (AbwCheckoutAuthorizationPayloadCache)((IDoDataControlObject)domainObject).GetPayloadCache();
         AbwCheckoutAuthorizationPayloadRecord payloadRecordIn = payloadCache.CheckoutAuthorizationPayloadRecord;
         bool created = false;
         // A record marked New or Copied is inserted. Any other status is saved as an update to an
         // existing row.
         if (((IPayloadRecord)payloadRecordIn).Status == PayloadStatus.New ||
             ((IPayloadRecord)payloadRecordIn).Status == PayloadStatus.Copied)
         {
            created = true;
         }
         // PreSave sees whether this is a create and can stop the save before any privilege check
         // or repository write.
         if (!PreSave(doCheckOutAuthorization, created))
         {
            return false;
         }
         if (created)
         {
            // Creating needs the create privilege, while updating needs the write privilege, so a
            // user may be allowed one but not the other.
            if (!SysSecurity.CanCreate(SecurityGroup.DoCheckOutAuthorization))
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityGroup.DoCheckOutAuthorization) + " create privilege for DoCheckOutAuthorization", "Save");
               return false;
            }
            bResult = repoCache.Create(payloadCache);
         }
         else
         {
            if (!SysSecurity.CanWrite(SecurityGroup.DoCheckOutAuthorization))
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityGroup.DoCheckOutAuthorization) + " write privilege for DoCheckOutAuthorization", "Save");
               return false;
            }
            bResult = repoCache.Update(payloadCache);
         }
         if (bResult)
         {
            // PostSave runs only after the repository reports success, and it gets the same create
            // flag as PreSave.
            PostSave(doCheckOutAuthorization, created);
         }
         return bResult;
      }

      /// <summary>
      /// Deletes the checked out authorization.</summary>
      /// <param name="iCheckoutAuthorizationId">The authorization identifier.</param>
      /// <returns>True or false value.</returns>
      public override bool Delete(int iCheckoutAuthorizationId)
      {
         // The privilege check comes before PreDelete, so the hook never runs for users without
         // delete rights.
         if (!SysSecurity.CanDelete(SecurityGroup.DoCheckOutAuthorization))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(SecurityGroup.DoCheckOutAuthorization) + " delete privilege for DoCheckOutAuthorization", "Delete");
            return false;
         }
         if (!PreDelete(iCheckoutAuthorizationId))
         {
            return false;
         }
         // PostDelete follows only a successful repository delete.
         bool bResult = GetRepositoryCache().Delete(iCheckoutAuthorizationId);
         if (bResult)
         {
            PostDelete(iCheckoutAuthorizationId);
         }

         return bResult;
      }

      /// <summary>
      /// Gets the CheckOutAuthorizationRepositoryCache.</summary>
      /// <returns>An instance of AbwCheckoutAuthorizationRepositoryCache.</returns>
      private AbwCheckoutAuthorizationRepositoryCache GetRepositoryCache()
      {
         // Creation happens inside the lock, so two threads cannot each build a cache. Repository
         // errors are sent to OnRepositoryErrorAction, passed in at construction.
         lock (m_RepoCacheLock) // Added for multi-threading 
         {
            if (m_RepoCache == null)
            {
               m_RepoCache = new AbwCheckoutAuthorizationRepositoryCache(OnRepositoryErrorAction);
            }
            return m_RepoCache;
         }
      }
   }
}
