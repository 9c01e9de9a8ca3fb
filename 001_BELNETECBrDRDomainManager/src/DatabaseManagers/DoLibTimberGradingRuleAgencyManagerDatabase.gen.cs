/*
 * Provides database-backed lookup, save, delete and name checks for timber grading rule agency
 * library entries, using one repository cache that is created on first use. Every read gives
 * PreRetrieve the first chance to answer. Only when PreRetrieve returns nothing does the code read
 * payload cache entries, convert them with CreateDomainFromPayloadCache and pass each result
 * through PostRetrieve. Save and Delete combine a check on privilege 8 with the PreSave/PostSave
 * or PreDelete/PostDelete hooks around the cache's Create, Update or Delete. A refusal is recorded
 * through SysError and reported to the caller as false.
 */
using System;
using System.Collections.Generic;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.ServiceLog;
using BELNETEC.BrDR.Sys.Security;
using BELNETEC.BrDR.Sys.ServiceLog.ServiceLogEvents;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Payload.Library;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Domain.Library;
using BELNETEC.BrDR.Domain.Manager.BaseManagers;

namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
   internal class DoLibTimberGradingRuleAgencyManagerDatabase : DoLibTimberGradingRuleAgencyManager
   {
      #region Fields
      /// <summary>
      /// Serialises only the first-use creation of m_RepoCache.
      /// </summary>
      private object m_RepoCacheLock = new object();
      /// <summary>
      /// Created by the first GetRepositoryCache call and shared afterwards by every method of this
      /// manager instance.
      /// </summary>
      private AbwLibTimberGradRuleAgncyRepositoryCache m_RepoCache;
      #endregion

      #region Public Methods
      public override DoLibTimberGradingRuleAgency Retrieve(int iTimberGradingRuleAgencyId)
      {
         // A non-null answer from PreRetrieve short-circuits the method: no cache read, no
         // conversion, no PostRetrieve.
         DoLibTimberGradingRuleAgency retVal = (DoLibTimberGradingRuleAgency)PreRetrieve(iTimberGradingRuleAgencyId);
         if (retVal != null)
            return retVal;

         AbwLibTimberGradRuleAgncyPayloadCache payload;
         payload = GetRepositoryCache().Read(iTimberGradingRuleAgencyId);
         // A missing id yields null, not an exception.
         if (payload == null)
            return null;

         DoLibTimberGradingRuleAgency domObj = CreateDomainFromPayloadCache(payload);
         if (domObj == null)
            return null;

         // The PostRetrieve hook sees only objects built from the cache in this call.
         PostRetrieve(domObj);            
         return domObj;
      }

      public override DoLibTimberGradingRuleAgency RetrieveByName(string sName)
      {
         DoLibTimberGradingRuleAgency retVal = (DoLibTimberGradingRuleAgency)PreRetrieve(sName);
         if (retVal != null)
            return retVal;

         AbwLibTimberGradRuleAgncyRepositoryCache repoCache = GetRepositoryCache();
         sName = RemoveIllegalChars(sName);
         // Doubling each single quote keeps the name inside one SQL literal; for example ab'c
         // becomes name LIKE 'ab''c'.
         string dbWhere = "name LIKE '" + sName?.Replace("'", "''") + "' ";
         System.Collections.Generic.IReadOnlyList<AbwLibTimberGradRuleAgncyPayloadCache> payloads = repoCache.ReadAllWhere(dbWhere);
         if (payloads.Count == 0)
            return null;
         // With more than one match, the first entry the cache returns wins and the rest are
         // ignored.
         AbwLibTimberGradRuleAgncyPayloadCache payload = payloads[0];

         DoLibTimberGradingRuleAgency domObj = CreateDomainFromPayloadCache(payload);
         if (domObj == null)
            return null;

         PostRetrieve(domObj);
         return domObj;
      }

      public override System.Collections.Generic.IReadOnlyList<DoLibTimberGradingRuleAgency> RetrieveAll()
      {
         System.Collections.Generic.IReadOnlyList<AbwLibTimberGradRuleAgncyPayloadCache> payloads = GetRepositoryCache().ReadAll();
         System.Collections.Generic.List<DoLibTimberGradingRuleAgency> domObjList = new System.Collections.Generic.List<DoLibTimberGradingRuleAgency>();

         foreach (AbwLibTimberGradRuleAgncyPayloadCache payload in payloads)
         {
            DoLibTimberGradingRuleAgency domObj = CreateDomainFromPayloadCache(payload);
            // The first payload that cannot be converted ends the loop with null, so a caller
            // cannot tell that failure apart from an unknown set by count alone and must check for
            // null.
            if (domObj == null)
               return null;
            PostRetrieve(domObj);
            domObjList.Add(domObj);
         }
         return domObjList.AsReadOnly();
      }

      public override bool Save(DoLibTimberGradingRuleAgency doLibTimberGradingRuleAgency)
      {
         bool bIsSuccess = false;
         DoLibTimberGradingRuleAgency domObj = doLibTimberGradingRuleAgency;
         AbwLibTimberGradRuleAgncyRepositoryCache repoCache = GetRepositoryCache();
         // Both casts demand that the domain object implements IDoDataControlObject and holds a
         // payload cache of this type, or InvalidCastException is thrown; a null argument throws
         // NullReferenceException.
         AbwLibTimberGradRuleAgncyPayloadCache payloadCache = (AbwLibTimberGradRuleAgncyPayloadCache)((IDoDataControlObject)domObj).GetPayloadCache();
         AbwLibTimberGradRuleAgncyPayloadRecord payloadRecord = (AbwLibTimberGradRuleAgncyPayloadRecord)payloadCache.LibTimberGradRuleAgncyPayloadRecord;
         bool isNew = false;

         PayloadStatus status = payloadRecord.Status;
         // New and NewEdit both take the create path, because neither has been stored yet; all
         // other statuses take the update path.
         if (status == PayloadStatus.New || status == PayloadStatus.NewEdit)
            isNew = true;

         // The PreSave hook is asked before privileges are checked, and a veto from it returns
         // false without a SysError entry from this method.
         if (!PreSave(doLibTimberGradingRuleAgency, isNew))
            return false;

         if (isNew)
         {
            // Creating a record needs the create right on privilege 8.
            if (!SysSecurity.CanCreate(8))
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " create privilege for DoLibTimberGradingRuleAgency", "Save");
               return false;
            }

            bIsSuccess = repoCache.Create(payloadCache);
         }
         else
         {
            // Updating an existing record needs the write right on privilege 8.
            if (!SysSecurity.CanWrite(8))
            {
               SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " write privilege for DoLibTimberGradingRuleAgency", "Save");
               return false;
            }

            bIsSuccess = repoCache.Update(payloadCache);
         }

         if (bIsSuccess)
            PostSave(doLibTimberGradingRuleAgency, isNew);

         return bIsSuccess;
      }

      public override bool Delete(int iTimberGradingRuleAgencyId)
      {
         // The delete right is tested before PreDelete, so for a user without it the hook is never
         // called.
         if (!SysSecurity.CanDelete(8))
         {
            SysError.Add("User does not have " + SysSecurity.GetPrivilegeName(8) + " delete privilege for DoLibTimberGradingRuleAgency", "Delete");
            return false;
         }

         if (!PreDelete(iTimberGradingRuleAgencyId))
            return false;

         bool bIsSuccess = GetRepositoryCache().Delete(iTimberGradingRuleAgencyId);
         if (bIsSuccess)
            PostDelete(iTimberGradingRuleAgencyId);

         return bIsSuccess;
      }

      public override bool IsUniqueName(string sName)
      {
         // Sends 0 as the id, so this is the same repository check as the two-argument overload
         // with 0.
         return GetRepositoryCache().IsUniqueName(sName, 0);
      }

      public override bool IsUniqueName(string sName, int iTimberGradingRuleAgencyId)
      {
         return GetRepositoryCache().IsUniqueName(sName, iTimberGradingRuleAgencyId);
      }

      public override string FindUniqueName(string sName, DoLibTimberGradingRuleAgency doLibTimberGradingRuleAgency)
      {
         // The id comes from the data-control interface of the object; an object that does not
         // implement it throws InvalidCastException.
         return GetRepositoryCache().FindUniqueName(sName, ((IDoLibTimberGradingRuleAgencyDataControl)doLibTimberGradingRuleAgency).TimberGradingRuleAgencyId);
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// Gets a lock safe instance of the repository cache
      /// </summary>
      private AbwLibTimberGradRuleAgncyRepositoryCache GetRepositoryCache()
      {
         lock (m_RepoCacheLock) // Lock to provide thread safe operation for LibTimberGradingRuleAgency
         {
            // Checking and assigning under the lock makes sure simultaneous first calls end up
            // with one shared cache.
            if (m_RepoCache == null)
               m_RepoCache = new AbwLibTimberGradRuleAgncyRepositoryCache(OnRepositoryErrorAction);

            return m_RepoCache;
         }
      }
      #endregion
   }
}
