/*
 * Keeps the database information record. It reads all rows through a repository cache created on
 * first use and can give the first row a new GUID when that row has none. UpdateDatabaseGuid
 * writes the new value through SysDatabaseSecurity first and then saves the record with the
 * protected Save. Save chooses create or update from the payload status and is gated only by the
 * PreSave hook.
 */
using BELNETEC.BrDR.Domain.Manager.BaseManagers;
using BELNETEC.BrDR.Repository.Cache;
using BELNETEC.BrDR.Sys.Data;
using BELNETEC.BrDR.Payload;
using BELNETEC.BrDR.Payload.Cache;
using BELNETEC.BrDR.Payload.Diagnostics;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.Error;
using System;
using System.Collections.Generic;
using System.Linq;
using BELNETEC.BrDR.Domain.Sys;
using BELNETEC.BrDR.Payload.Sys;
using BELNETEC.BrDR.Repository;
using BELNETEC.BrDR.Sys.Security;


namespace BELNETEC.BrDR.Domain.Manager.DatabaseManagers
{
	internal class DoSysDatabaseInfoManagerDatabase : DoSysDatabaseInfoManager
	{


		public DoSysDatabaseInfoManagerDatabase()
		{
			
		}


		/// <summary>
		/// Created on first use by GetRepositoryCache under m_RepoCacheLock and reused afterwards.
		/// </summary>
		private AbwSysDatabaseRepositoryCache m_RepoCache;
		private object m_RepoCacheLock = new object();



        public override bool UpdateDatabaseGuid()
        {
            try
            {
                // Only the first row is used; an empty or null result makes ElementAt throw, the
                // catch below logs it, and the method then returns true.
                DoSysDatabaseInfo sysDatabaseInfo = RetrieveAll().ElementAt(0);
                if (sysDatabaseInfo == null)
                {
                    return false;
                }

                // A record that already has a GUID is left as it is, and the method returns true.
                if (((BrObject)sysDatabaseInfo.Guid).IsNull())
                {
                    Guid guid = Guid.NewGuid();
                    // Braces are added around the default hyphenated form and the text is
                    // upper-cased, giving {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX} with upper-case
                    // hex digits.
                    string strGuid = "{" + guid + "}";
                    strGuid = strGuid.ToUpper();
                    sysDatabaseInfo.Guid.SetValue(strGuid);

                    // The security layer is updated before the record is saved; if it refuses, the
                    // method returns false and the record is not saved, although its Guid field
                    // already holds the new value.
                    if (SysDatabaseSecurity.UpdateGuid(strGuid) == false)
                    {
                        return false;
                    }

                    // The method's result is whatever Save returns, which is false when nothing
                    // was written.
                    return Save(sysDatabaseInfo);
                }
            }
            catch (Exception ex)
            {
                SysError.Add("Unable to update database GUID");
                SysError.Add(ex);
            }

            return true;
        }


        public override IReadOnlyList<DoSysDatabaseInfo> RetrieveAll()
        {

            AbwSysDatabaseRepositoryCache cache = GetRepositoryCache();
            IReadOnlyList<AbwSysDatabasePayloadCache> cachedPayloadItems = cache.ReadAll();
            List<DoSysDatabaseInfo> results = new List<DoSysDatabaseInfo>();
            foreach(AbwSysDatabasePayloadCache cachedPayloadItem in cachedPayloadItems)
            {
                DoSysDatabaseInfo doSysDatabaseInfo = CreateDomainFromPayloadCache(cachedPayloadItem);
                if (doSysDatabaseInfo == null)
                {
                    // One failed conversion makes RetrieveAll return null, which
                    // UpdateDatabaseGuid's ElementAt then turns into a caught exception.
                    return null;
                }
                PostRetrieve(doSysDatabaseInfo);
                results.Add(doSysDatabaseInfo);
            }
            return results.AsReadOnly();
        }

        protected override bool Save(DoSysDatabaseInfo doSysDatabaseInfo)
        {
            bool bHasChanges = false;

            DoSysDatabaseInfo doSysDatabaseInfoTemp = (DoSysDatabaseInfo)doSysDatabaseInfo;

            AbwSysDatabaseRepositoryCache cache = GetRepositoryCache();
            AbwSysDatabasePayloadCache payloadCache = (AbwSysDatabasePayloadCache)((IDoDataControlObject)doSysDatabaseInfoTemp).GetPayloadCache();
            AbwSysDatabasePayloadRecord record = payloadCache.SysDatabasePayloadRecord;


            // test if we can save it
            bool bIsNew = false;
            PayloadStatus status = ((IPayloadRecord)record).Status;
            if (status == PayloadStatus.ForceIsNewAndIsModified || status == PayloadStatus.ForceIsNewAndIsNotModified)
            {
                // force as new
                bIsNew = true;
            }
            
            // PreSave is the only gate here, since this Save makes no SysSecurity privilege check.
            if (PreSave(doSysDatabaseInfo, bIsNew) == false)
            {
                return false;
            }               
            
            if (bIsNew)
            {
                bHasChanges = cache.Create(payloadCache);
            }
            else
            {
                bHasChanges = cache.Update(payloadCache);
            }

            if (bHasChanges)
            {           
                // PostSave runs only when the cache reports written changes.
                PostSave(doSysDatabaseInfo, bIsNew);
            }           
            return bHasChanges;
        }



		private AbwSysDatabaseRepositoryCache GetRepositoryCache()
		{
			// The lock ensures that concurrent first calls create only one cache.
			lock(m_RepoCacheLock)
			{
				if (m_RepoCache != null)
				{
					return m_RepoCache;
				}
			
				m_RepoCache = new AbwSysDatabaseRepositoryCache(OnRepositoryErrorAction);
				return m_RepoCache;
			}
		}



	}
}
